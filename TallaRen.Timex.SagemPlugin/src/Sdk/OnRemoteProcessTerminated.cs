/*
 * Intercepts exceptions from the methods it decorates, turning a terminated remote process during
 * a public SagemSdkProxy call into a fresh inner SDK and a ConnectionException.
 */
using System;
using TallaRen.Timex.Shared.CommonClasses;
using PostSharp.Aspects;
using PostSharp.Serialization;

using WebSupergoo.TaskGarden;

namespace TallaRen.Timex.SagemPlugin.Sdk
{
	[PSerializable]
	internal sealed class OnRemoteProcessTerminated : OnMethodBoundaryAspect
	{
		#region Public Members

		public override void OnException(MethodExecutionArgs args)
		{
			args.FlowBehavior = FlowBehavior.RethrowException;

			// The type check is exact, so subclasses of RemoteProcessTerminatedException, and
			// exceptions from non-public methods such as RecreateSdk, are rethrown unchanged.
			if (args.Method.IsPublic && args.Exception.GetType() == typeof(RemoteProcessTerminatedException))
			{
				(args.Instance as SagemSdkProxy)?.RecreateSdk();
				args.Exception.Log();
				args.Exception = new TallaRen.Timex.SDK.ExternalSystem.ConnectionException();
				args.FlowBehavior = FlowBehavior.ThrowException;
			}
			else
			{
				base.OnException(args);
			}
		}

		#endregion
	}
}

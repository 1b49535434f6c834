/*
 * Lets a reader hold only registration points, up to the device's FTochekRegistracii count. Any
 * type may be added further below a reader.
 */
using TallaRen.Timex.SDK.ExternalSystem;

using System;
using System.Linq;

namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder.Rules
{
    internal class ReaderRule : IRule
    {
        public EType NodeType => EType.Reader;

        public bool CanAddToChild(EType type, PullZKComposite currentComposite)
        {
            return true;
        }

        public bool CanAddToSelf(EType type, PullZKComposite currentComposite, ElementsPool pool)
        {
            return type == EType.RegistrationPoint && currentComposite.Children.Count(item => item.Type == type) < pool.DeviceInfo.FTochekRegistracii;
        }
    }
}

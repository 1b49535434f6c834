/*
 * Models the DVR as a composite element whose children are its cameras. ReadConfiguration rebuilds
 * the camera list from the DVR and carries over saved camera settings. UpdateStatus refreshes
 * every camera's status over one shared connection. The DVR raises no realtime events and keeps no
 * settings of its own.
 */
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Events;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using System;
using System.Collections.Generic;
using System.Linq;


namespace TallaRen.SmartStationPlugin.Elements
{
    internal partial class DvrElement : BaseElement, IComposite, IStatusWithChildren, IRealtime
	{
		/// <summary>
		/// Replaced wholesale by ReadConfiguration; GetChildren hands out this list itself.
		/// </summary>
		private List<CameraElement> children = new List<CameraElement>();

		public DvrElement(string id, string name, Common.IDvrProxy proxy) : base(id, name, proxy)
		{
		}

		public override EType Type => EType.ExternalVideoSystem;

		public IEnumerable<IElement> GetChildren()
		{			
			return children;
		}

		public IEnumerable<Event> GetRealtimeEvents(IElementContainer elementContainer, TimeZoneInfo pluginTimeZone, ICanceler canceler)
		{
			yield break;
		}

		public virtual void UpdateStatus(IElementContainer elementContainer, ICanceler canceler)
		{
			try
			{
				using (DvrProxy.CreateConnection())
				{
                    // The cast throws if any child is not a camera. Each camera catches its own
                    // query failures, so the outer catch mainly sees connection and cast failures.
                    elementContainer.Children.Select(item => item.Element).Cast<CameraElement>().ForEach(item => item.UpdateStatus(DvrProxy));                   
                }
				elementContainer.Element.Status = EStatus.Ok;				                
			}
			catch
			{
				// On failure the DVR and all its children are marked Error.
				EnumerableEx.Return(elementContainer).Concat(elementContainer.Children).ForEach(item => item.Element.Status = EStatus.Error);
			}
		}
		/// <summary>
		/// Change children's properties for new value
		/// </summary>
		/// <param name="elementContainer">Contains info about element children</param>
		public void ReadConfiguration(IElementContainer elementContainer)
		{
			using (DvrProxy.CreateConnection())
			{
				// Each camera tuple gives the id first and then the name.
				children = DvrProxy.GetCameras().Select(tuple => new CameraElement(tuple.Item1, tuple.Item2, DvrProxy)).ToList();
                			
			}
			// Saved settings of existing children are reapplied to the new camera with the same
			// id. Children without settings or without a matching camera are skipped.
			elementContainer.Children.ForEach(oldChild => oldChild.Settings.IfNotNull(oldSettings =>
			                                                                          children
				                                                                          .FirstOrDefault(newChild => newChild.Id == oldChild.ElementId)
				                                                                          .IfNotNull(newChild => newChild.SetSettings(oldSettings))));
            // Runs after settings are restored so each camera resolves its record channel from
            // them; each camera opens its own connection here.
            children.ForEach(camera => camera.ReadConfiguration());
		}

		public override void SetSettings(string settings)
		{
		}

		public override string GetSettings()
		{
			return null;
		}
    }
}

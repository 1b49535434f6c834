/*
 * Ties one event to one activation identity. Create is the only way to build one, storing the
 * Guid's hyphenated string without setting Event.
 */
using System;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events
{
  public sealed class GlobalLinkActivationXPO : XPObject
  {
    private Event1XPO ev;

    private GlobalLinkActivationXPO(Session session)
      : base(session)
    {
    }

    /// <summary>
    /// Other end of Event1XPO.GlobalLinkActivations; setting Event adds this object to that
    /// collection.
    /// </summary>
    [Association("Event-GlobalLinkActivations")]
    public Event1XPO Event
    {
      get => this.ev;
      set => this.SetPropertyValue<Event1XPO>("Event", ref this.ev, value);
    }

    public string ActivationIdentity { get; set; }

    public static GlobalLinkActivationXPO Create(Session session, Guid activationIdentity)
    {
      return new GlobalLinkActivationXPO(session)
      {
        ActivationIdentity = activationIdentity.ToString()
      };
    }
  }
}

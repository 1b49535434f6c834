using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupZapreshen
{
    /// <summary>
    /// Access denied: the identifier is not known.
    /// </summary>
    public sealed class NeizvestniyIdentificatorEvent1XPO : AccessControlEvent1XPO
    {
        public NeizvestniyIdentificatorEvent1XPO(Session session) : base(session) { }

        public override string TypeV => "NeizvestniyIdentificator";
    }

    /// <summary>
    /// Access denied: the access level does not allow this source.
    /// </summary>
    public sealed class NeverniyUrovenDoostupaEvent1XPO : AccessControlEvent1XPO
    {
        public NeverniyUrovenDoostupaEvent1XPO(Session session) : base(session) { }

        public override string TypeV => "NeverniyUrovenDoostupa";
    }

    /// <summary>
    /// Access denied: the identifier is no longer valid.
    /// </summary>
    public sealed class IstekSrokDeystviyaEventXPO : AccessControlEvent1XPO
    {
        public IstekSrokDeystviyaEventXPO(Session session) : base(session) { }

        public override string TypeV => "IstekSrokDeystviya";
    }

    /// <summary>
    /// Access denied: outside the allowed time zone.
    /// </summary>
    public sealed class NevernayaVremennayaZonaEvent1XPO : AccessControlEvent1XPO
    {
        public NevernayaVremennayaZonaEvent1XPO(Session session) : base(session) { }

        public override string TypeV => "NevernayaVremennayaZona";
    }
}

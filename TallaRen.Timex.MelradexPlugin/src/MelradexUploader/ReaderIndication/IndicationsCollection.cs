using System.Xml.Serialization;
using static TallaRen.GalvoLor.Data.Event;

namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.ReaderIndication
{
    /// <summary>
    /// ReaderIndication.xml: per system number (-1: every system without its own entry), how readers
    /// signal events.
    /// </summary>
    [XmlRoot("IndicationsCollection")]
    public sealed class IndicationsCollection
    {
        [XmlElement("Indications")]
        public SystemIndications[] Indications { get; set; }
    }

    public sealed class SystemIndications
    {
        [XmlAttribute]
        public int SystemId { get; set; }

        [XmlElement("Indication")]
        public Indication[] Indication { get; set; }
    }

    /// <summary>
    /// The signals for the listed events: a Config per indicator, or one Config of type "default"
    /// (the built-in signals) or "empty" (none).
    /// </summary>
    public sealed class Indication
    {
        [XmlAttribute]
        public EEventType[] Events { get; set; }

        [XmlElement("Config")]
        public Config[] Config { get; set; }
    }

    /// <summary>
    /// One indicator's signal: green, red or buzzer, its on/off pattern as binary digits, the period
    /// of a pattern step and the number of repeats.
    /// </summary>
    public sealed class Config
    {
        [XmlAttribute]
        public string IndicatorType { get; set; }

        [XmlAttribute]
        public string Mask { get; set; }

        [XmlAttribute]
        public byte Period { get; set; }

        [XmlAttribute]
        public sbyte Count { get; set; }
    }
}

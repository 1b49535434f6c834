/*
 * Describes a shift: its name, a short code of at most 100 characters, a display colour and a time
 * stamp. Each setter goes through SetPropertyValue, so the session saves every change.
 */
using System;
using System.Drawing;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.Convertors;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A shift.
    /// </summary>
    public sealed class SmenaXPO : XPObject
    {
        private string name;
        private string code;
        private Color cvet;
        private DateTime timeForUpdate;

        public SmenaXPO(Session session) : base(session) { }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        /// <summary>
        /// The short mark of the shift in schedules.
        /// </summary>
        [Size(100)]
        public string Code
        {
            get { return code; }
            set { SetPropertyValue(nameof(Code), ref code, value); }
        }

        /// <summary>
        /// XPO cannot store a Color on its own, so ColorValueConverter turns the colour into a
        /// storable value when saving and back into a colour when loading.
        /// </summary>
        [ValueConverter(typeof(ColorValueConverter))]
        public Color Cvet
        {
            get { return cvet; }
            set { SetPropertyValue(nameof(Cvet), ref cvet, value); }
        }

        /// <summary>
        /// Nothing in this class sets it; the value changes only when a caller assigns it.
        /// </summary>
        public DateTime TimeForUpdate
        {
            get { return timeForUpdate; }
            set { SetPropertyValue(nameof(TimeForUpdate), ref timeForUpdate, value); }
        }
    }
}

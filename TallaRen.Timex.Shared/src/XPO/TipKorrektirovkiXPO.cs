/*
 * Holds a named kind of worktime adjustment and the colour it is shown in; both setters report
 * changes through SetPropertyValue, and the colour goes to and from the database through
 * ColorValueConverter.
 */
using System.Drawing;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.Convertors;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A kind of worktime adjustment, with the colour it is shown in.
    /// </summary>
    public sealed class TipKorrektirovkiXPO : XPObject
    {
        private string name;
        private Color cvet;

        public TipKorrektirovkiXPO(Session session) : base(session) { }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        /// <summary>
        /// Changing this converter changes how colours already stored are read back.
        /// </summary>
        [ValueConverter(typeof(ColorValueConverter))]
        public Color Cvet
        {
            get { return cvet; }
            set { SetPropertyValue(nameof(Cvet), ref cvet, value); }
        }
    }
}

/*
 * Stores an area: its name, comment and colour, the external system objects placed in it, and two
 * obsolete collections of working areas for exit and entry. Each collection is one side of a named
 * association, which XPO pairs with the other class's side by that name. ToString returns the
 * name, and VhodVOblastEvent1XPO uses it as its detail text.
 */
using System;
using System.Drawing;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An area that employees enter and external system objects are placed in.
    /// </summary>
    public sealed class OblastXPO : XPObject
    {
        private string comment;
        private Color cvet;
        private string name;

        public OblastXPO(Session session) : base(session) { }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        /// <summary>
        /// Unlimited size maps the comment to an unbounded text column instead of the default size
        /// limit.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
        }

        /// <summary>
        /// The colour the area is drawn in.
        /// </summary>
        public Color Cvet
        {
            get { return cvet; }
            set { SetPropertyValue(nameof(Cvet), ref cvet, value); }
        }

        [Association("Area-SystemObjects")]
        public XPCollection<ExternalSystemObjectXPO> SystemObjects
        {
            get { return GetCollection<ExternalSystemObjectXPO>(nameof(SystemObjects)); }
        }

        /// <summary>
        /// [Obsolete] only raises a compiler warning where this is used; XPO still maps the
        /// association by its name.
        /// </summary>
        [Association("RabochayaOblast-OblastiVixoda")]
        [Obsolete]
        public XPCollection<RabochayaOblastXPO> RabochieOblastiVixoda
        {
            get { return GetCollection<RabochayaOblastXPO>(nameof(RabochieOblastiVixoda)); }
        }

        [Association("RabochayaOblast-OblastiVxoda")]
        [Obsolete]
        public XPCollection<RabochayaOblastXPO> RabochieOblastiVxoda
        {
            get { return GetCollection<RabochayaOblastXPO>(nameof(RabochieOblastiVxoda)); }
        }

        /// <summary>
        /// Returns an empty string when Name is null, so callers such as
        /// VhodVOblastEvent1XPO.DetailV never receive null from here.
        /// </summary>
        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}

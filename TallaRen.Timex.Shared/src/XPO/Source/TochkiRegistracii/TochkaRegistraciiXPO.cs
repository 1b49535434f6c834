/*
 * Describes a registration point as an event source, with the ids it was imported under and two
 * obsolete links to a RabochayaOblastXPO. Because the class derives from SourceXPO, each setter
 * here reaches SourceXPO.OnChanged, which passes the property name on to AfterChangeProperty
 * unless the object is loading.
 */
using System;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii
{
    /// <summary>
    /// A registration point: a reader where employees register entering or leaving.
    /// </summary>
    public class TochkaRegistraciiXPO : SourceXPO
    {
        /// <summary>
        /// Each field belongs to its own association, so the same RabochayaOblastXPO can hold this
        /// point in both of its collections at once.
        /// </summary>
        private RabochayaOblastXPO rabochayaOblastVixoda;
        private RabochayaOblastXPO rabochayaOblastVxoda;

        private string externalSystemID;
        private string integrationID;

        public TochkaRegistraciiXPO(Session session) : base(session) { }

        /// <summary>
        /// The system the registration point was imported from, and its id there.
        /// </summary>
        public string ExternalSystemID
        {
            get { return externalSystemID; }
            set { SetPropertyValue(nameof(ExternalSystemID), ref externalSystemID, value); }
        }

        public string IntegrationID
        {
            get { return integrationID; }
            set { SetPropertyValue(nameof(IntegrationID), ref integrationID, value); }
        }

        /// <summary>
        /// Marked Obsolete, so every use draws a warning. The association still stores the link and
        /// mirrors it in the work area's collection.
        /// </summary>
        [Association("RabochayaOblast-Vixod")]
        [Obsolete]
        public RabochayaOblastXPO RabochayaOblastVixoda
        {
            get { return rabochayaOblastVixoda; }
            set { SetPropertyValue(nameof(RabochayaOblastVixoda), ref rabochayaOblastVixoda, value); }
        }

        /// <summary>
        /// Same as the field above, but through the RabochayaOblast-Vxod association; changing one
        /// of the two links leaves the other as it was.
        /// </summary>
        [Association("RabochayaOblast-Vxod")]
        [Obsolete]
        public RabochayaOblastXPO RabochayaOblastVxoda
        {
            get { return rabochayaOblastVxoda; }
            set { SetPropertyValue(nameof(RabochayaOblastVxoda), ref rabochayaOblastVxoda, value); }
        }
    }
}

/*
 * Copies Lenel's readers into TochkaRegistraciiXPO records whose IntegrationID is the key GetKey
 * builds. This is the same "PANELID_READERID" form that LinqReader's event query matches against
 * MACHINE and DEVID. Import only creates or renames points and never deletes one for a reader no
 * longer read.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.LenelPlugin.Lenel.Managers
{
    /// <summary>
    /// Lenel's readers as this system's registration points, keyed "PANELID_READERID".
    /// </summary>
    internal sealed class RegPointsManager : CommonManager
    {
        public RegPointsManager(TimexUnitOfWork unitOfWork, LinqReader lenelReader, string systemId)
            : base(unitOfWork, lenelReader, systemId)
        {
        }

        protected override int CalcLenelObjectsCount() => LenelReader.GetDoorsCount();

        /// <summary>
        /// Panel 3 and reader 1 give "3_1".
        /// </summary>
        public static string GetKey(short panelId, int readerId) => panelId + "_" + readerId;

        /// <summary>
        /// InTransaction also finds points created but not yet committed, so two doors with one key
        /// in a batch share one point.
        /// </summary>
        public TochkaRegistraciiXPO Find(string key) => Uow.FindObject<TochkaRegistraciiXPO>(PersistentCriteriaEvaluationBehavior.InTransaction,
            CriteriaOperator.And(new BinaryOperator(nameof(TochkaRegistraciiXPO.ExternalSystemID), SystemId), new BinaryOperator(nameof(TochkaRegistraciiXPO.IntegrationID), key)));

        /// <summary>
        /// The keys of the points stored in this system, not of the readers Lenel has now.
        /// </summary>
        public IEnumerable<string> GetAllRegPointIds() => GetAreaRegistrationPoints().Select(item => item.Key).ToList();

        /// <summary>
        /// This system's registration points by key.
        /// </summary>
        public IEnumerable<KeyValuePair<string, TochkaRegistraciiXPO>> GetAreaRegistrationPoints()
            => new XPCollection<TochkaRegistraciiXPO>(Uow, new BinaryOperator(nameof(TochkaRegistraciiXPO.ExternalSystemID), SystemId))
                .Select(item => new KeyValuePair<string, TochkaRegistraciiXPO>(item.IntegrationID, item)).ToList();

        /// <summary>
        /// The readers with these keys (null: all).
        /// </summary>
        public IEnumerable<DoorL> GetRegPointsForUpdate(List<string> ids = null)
            => ids != null && !ids.Any() ? Enumerable.Empty<DoorL>() : LenelReader.GetDoors(ids);

        /// <summary>
        /// Only the name of an existing point is changed.
        /// </summary>
        public void Import(IEnumerable<DoorL> doors)
        {
            foreach (var door in doors)
            {
                var key = GetKey(door.PanelID, door.ReaderID);
                var point = Find(key) ?? new TochkaRegistraciiXPO(Uow) { ExternalSystemID = SystemId, IntegrationID = key };
                point.Name = door.Name;
            }

            // The whole batch is committed once, after the loop.
            Uow.CommitChangesWithConstraint();
        }
    }
}

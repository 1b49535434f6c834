namespace TallaRen.Timex.SDKInternal.ZKSofware
{
    using System.Collections.Generic;
    using System.Linq;

    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.Shared.CommonClasses;
    using TallaRen.Timex.Shared.XPO;

    using DevExpress.Xpo;
    using DevExpress.Xpo.Helpers;

    using MoreLinq;

    using ZKFPEngXControl;

    /// <summary>
    /// Provide functionality for check fingerprint for duplicates in database
    /// </summary>
    public sealed class FingerPrintDuplicateChecking
    {
        #region Members

        /// <summary>
        /// The ctrl.
        /// </summary>
        private readonly IZKFPEngX ctrl;
        /// <summary>
        /// The uow.
        /// </summary>
        private readonly TimexUnitOfWork uow;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FingerPrintDuplicateChecking"/> class.
        /// </summary>
        /// <param name="ctrl">
        /// The ctrl.
        /// </param>
        /// <param name="unitOfWork">
        /// The unit of work.
        /// </param>
        public FingerPrintDuplicateChecking(IZKFPEngX ctrl, TimexUnitOfWork unitOfWork)
        {
            this.ctrl = ctrl;
            this.uow = unitOfWork;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The check finger print on duplicate.
        /// </summary>
        /// <param name="dictOfFingersPrints">
        /// The dict of fingers prints.
        /// </param>
        /// <param name="fingerPrint">
        /// The finger print.
        /// </param>
        /// <returns>
        /// The <see cref="EmployerXPO"/>. Return null if it isn't duplicate
        /// </returns>
        private EmployerXPO CheckFingerPrintOnDuplicate(
            Dictionary<FingerPrintXPO, string> dictOfFingersPrints,
            string fingerPrint)
        {
            // The cache handle is used only inside this call and freed after the identification,
            // so each batch gets its own cache.
            int fpCahce = this.ctrl.CreateFPCacheDB();
            // Cache ids start at 1 (index + 1), so id N maps to the Nth dictionary entry; Do
            // registers each template as the sequence is enumerated by ToDictionary.
            Dictionary<int, EmployerXPO> dictOfFpAndIndex =
                dictOfFingersPrints.Select((dicItem, index) => new { dicItem, index = index + 1 })
                    .Do(item => this.ctrl.AddRegTemplateStrToFPCacheDB(fpCahce, item.index, item.dicItem.Value))
                    .ToDictionary(item => item.index, item => item.dicItem.Key.Employer);

            int fpid = 0;
            int tpid = 0;
            // The returned value is looked up as a cache id below, with -1 meaning no template
            // matched.
            int numOfValidatedFP = this.ctrl.IdentificationFromStrInFPCacheDB(fpCahce, fingerPrint, ref tpid, ref fpid);

            // Freed before the result is checked so the cache is released on both the match and
            // no-match paths.
            this.ctrl.FreeFPCacheDB(fpCahce);

            if (numOfValidatedFP == -1)
            {
                return null;
            }

            // A match at cache id 3 returns the employer of the third entry passed in.
            return dictOfFpAndIndex[numOfValidatedFP];
        }

        /// <summary>
        /// Find duplicate fingerprint in database.
        /// </summary>
        /// <returns>
        /// The <see cref="EmployerXPO"/>. Null if it isn't duplicate
        /// </returns>
        public EmployerXPO ScannerDuplicateFingerprints(string fingerPrintStr)
        {
            TimexLog.Application.LogMessage("FingerPrintDuplicateChecking\\ScannerDuplicateFingerprints");

            // The engine is started only when not already active, so repeated calls reuse it.
            if (!this.ctrl.Active)
            {
                this.ctrl.InitEngine();
            }

            TimexLog.Application.LogMessage(
                "FingerPrintDuplicateChecking\\ScannerDuplicateFingerprints after InitEngine");

            // Unsaved fingerprints in the unit of work are checked first, because the stored query
            // below cannot see them.
            List<FingerPrintXPO> changedData =
                this.uow.GetObjectsToSave().OfType<FingerPrintXPO>().ToList();

            EmployerXPO duplicate = this.CheckFingerPrintOnDuplicate(
                                        changedData.Where(item => item.IsFingerPrint).ToDictionary(item => item, item => item.FingerWablon), 
                                        fingerPrintStr);
            if (duplicate == null)
            {
                // Stored prints are checked only if no unsaved one matched; unsaved ones are
                // excluded so the same print is not compared twice.
                duplicate = this.uow.ControllerEmployees.Collection.SelectMany(
                            emp => emp.FingerPrints.Where(item => item.IsFingerPrint))
                            .Except(changedData)
                            .Batch(100)
                            .Select(
                                prints =>
                                ( 
                                 this.uow.LoadDelayedProperty(
                                    prints.ToList(), 
                                    typeof(FingerPrintXPO), 
                                    "FingerWablon")).ToDictionary(
                                        item => (FingerPrintXPO)item.Key, 
                                        item => (string)item.Value))
                            .Select(dictOfFingersPrints => this.CheckFingerPrintOnDuplicate(dictOfFingersPrints, fingerPrintStr))
                            .SkipWhile(item => item == null)
                            .FirstOrDefault();
            }

            return duplicate;
        }       

        #endregion       
    }
}

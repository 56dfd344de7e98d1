/*
 * Reads and saves one set of BAS reporting options through the supplied unit of work.
 * UpdateBASLinkOptions first looks up the existing row through GetBASLinkOptions. If a row exists,
 * every option field is copied onto it; otherwise the passed object itself is queued for
 * insertion. GetNewBASLinkOptions gives a blank object that a caller can fill and pass to
 * UpdateBASLinkOptions. No method here submits the changes.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    using System.Linq;

    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.DataAccessLayer.Data;

    public class BaslinkOptionsManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaslinkOptionsManager"/> class. 
        /// </summary>
        /// <param name="uow">
        /// The UnitOfWork.
        /// </param>
        public BaslinkOptionsManager(IUnitOfWork uow)
        {
            this._unitOfWork = uow;
        }

        internal IUnitOfWork UnitOfWork => this._unitOfWork;

        private readonly IUnitOfWork _unitOfWork;

        public BaslinkOptions GetBASLinkOptions()
        {
            // Yields null when the table has no row, and UpdateBASLinkOptions turns that case into
            // an insert.
            return ((IDataContext)this.UnitOfWork).GetTable<BaslinkOptions>(false).Select(t => t).FirstOrDefault();
        }

        public BaslinkOptions GetNewBASLinkOptions()
        {
            // The returned object is not added to any table; it is stored only when passed to
            // UpdateBASLinkOptions while no row exists yet.
            return new BaslinkOptions();
        }

        public void UpdateBASLinkOptions(BaslinkOptions options)
        {
            var existingConfig = this.GetBASLinkOptions();
            // A null options argument throws on the first copy when a row exists. Any property
            // added to BaslinkOptions needs its own copy line below, or its value is saved only by
            // the first insert.
            if (existingConfig != null)
            {
                existingConfig.FBTInstalmentAmount = options.FBTInstalmentAmount;
                existingConfig.GSTAccountingBasis = options.GSTAccountingBasis;
                existingConfig.GSTCalcMethod = options.GSTCalcMethod;
                existingConfig.GSTFreePurchasesRate = options.GSTFreePurchasesRate;
                existingConfig.GSTFreeSalesRate = options.GSTFreeSalesRate;
                existingConfig.GSTInstalmentAmount = options.GSTInstalmentAmount;
                existingConfig.GSTOption = options.GSTOption;
                existingConfig.GSTReportingFreq = options.GSTReportingFreq;
                existingConfig.HasFBTObligations = options.HasFBTObligations;
                existingConfig.Is13PeriodUsed = options.Is13PeriodUsed;
                existingConfig.IsClaimFuelTaxCredits = options.IsClaimFuelTaxCredits;
                existingConfig.IsSimplifiedAccMethod = options.IsSimplifiedAccMethod;
                existingConfig.PAYGInstallmentRepFreq = options.PAYGInstallmentRepFreq;
                existingConfig.PAYGInstalmentAcctBasis = options.PAYGInstalmentAcctBasis;
                existingConfig.PAYGInstalmentAmount = options.PAYGInstalmentAmount;
                existingConfig.PAYGInstalmentOption = options.PAYGInstalmentOption;
                existingConfig.PAYGInstalmentRate = options.PAYGInstalmentRate;
                existingConfig.PAYGWithholdingFreq = options.PAYGWithholdingFreq;
                existingConfig.ReportingFY = options.ReportingFY;
                existingConfig.ReportingPeriod = options.ReportingPeriod;
                existingConfig.ShowWarningDialogBox = options.ShowWarningDialogBox;
            }
            else
            {
                // The caller's own instance is handed to the table here, not a copy of it.
                this.UnitOfWork.GetTable<BaslinkOptions>().InsertOnSubmit(options);
            }
        }
    }
}

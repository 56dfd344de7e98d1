/*
 * Reads and writes the NZ GST return options, treating the table as holding at most one row. Reads
 * take the first row. Updates insert the given options when no row exists, or else copy six fields
 * onto the existing row. Changes go only to the unit of work's tables; nothing here submits them.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public class NZGSTReturnOptionsManager
    {
        private readonly IUnitOfWork _unitOfWork;

        public NZGSTReturnOptionsManager(IUnitOfWork uow)
            : base()
        {
            _unitOfWork = uow;
        }

        internal IUnitOfWork UnitOfWork
        {
            get
            {
                return _unitOfWork;
            }
        }

        public NZGSTReturnOptions GetNZGSTReturnOptions()
        {
            return UnitOfWork.GetTable<NZGSTReturnOptions>(false)
                .Select(t => t)
                .FirstOrDefault();
        }

        public NZGSTReturnOptions GetNewNZGSTReturnOptions()
        {
            // Returns an object not added to any table; pass it to UpdateNZGSTReturnOptions to
            // store it.
            return new NZGSTReturnOptions();
        }

        public void UpdateNZGSTReturnOptions(NZGSTReturnOptions options)
        {
            NZGSTReturnOptions currentOptions = GetNZGSTReturnOptions();

            if (currentOptions == null)
            {
                UnitOfWork.GetTable<NZGSTReturnOptions>(false)
                    .InsertOnSubmit(options);
            }
            else
            {
                // The loaded row is edited in place rather than replaced, so a null options
                // argument throws here.
                currentOptions.LastReportingDate = options.LastReportingDate;
                currentOptions.Is13PeriodIncluded = options.Is13PeriodIncluded;
                currentOptions.ReportingFrequency = options.ReportingFrequency;
                currentOptions.ReportingBasis = options.ReportingBasis;
                currentOptions.GSTInputTaxAdjustmentAccountId = options.GSTInputTaxAdjustmentAccountId;
                currentOptions.GSTOutputTaxAdjustmentAccountId = options.GSTOutputTaxAdjustmentAccountId;
            }
        }
    }
}

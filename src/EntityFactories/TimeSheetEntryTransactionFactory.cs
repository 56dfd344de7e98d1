/*
 * Creates timesheet entry transactions and their lines. The static constructor registers both the
 * transaction and line interfaces against their concrete classes. GetNewItem is overridden to
 * construct the transaction directly, and a separate method hands out new line objects.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TimeSheetEntryTransactionFactory : AggregateFactory<ISAPITimeSheetEntryTransaction, 
        TimeSheetEntryTransaction>, ITimeSheetEntryTransactionFactory
    {
        static TimeSheetEntryTransactionFactory()
        {
            RegisterType(typeof(ITimeSheetEntryTransaction), typeof(TimeSheetEntryTransaction));
            // The line interface is registered as well, so it maps to its concrete line class like
            // the transaction does.
            RegisterType(typeof(ITimeSheetEntryTransactionLine), typeof(TimeSheetEntryTransactionLine));
        }
        
        public TimeSheetEntryTransactionFactory(IProductProfile profile)
            : base (profile)
        {
        }

        public override ISAPITimeSheetEntryTransaction GetNewItem()
        {
            return new TimeSheetEntryTransaction();
        }

        #region ITimeSheetEntryTransactionFactory Members

        /// <summary>
        /// The line is returned unattached; this method does not add it to any transaction.
        /// </summary>
        public ITimeSheetEntryTransactionLine GetNewTimeSheetEntryTransactionLine()
        {
            return new TimeSheetEntryTransactionLine();
        }

        #endregion
    }
}

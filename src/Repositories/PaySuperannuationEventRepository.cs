using System;
using System.Linq;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.API.Configuration;


namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Repository for superannuation payment events; line creation is delegated to the event
    /// factory taken from the base repository.
    /// </summary>
    public class PaySuperannuationEventRepository : Repository<ISAPIPaySuperannuationEvent>, IPaySuperannuationEventRepository
    {
        private readonly IPaySuperannuationEventFactory _factory;
        internal PaySuperannuationEventRepository(
            IProductProfile productProfile)
            : base(productProfile)
        {
            // The cast assumes the base factory for this entity implements
            // IPaySuperannuationEventFactory; otherwise construction throws InvalidCastException.
            _factory = (IPaySuperannuationEventFactory)GetFactory();
        }

        public ISAPIPaySuperannuationEventLine GetNewLine(IEmployeePaymentEvent employeePaymentEvent, ISAPIEmployeePaymentEventFinancialLine employeePaymentEventFinancialLine,
            int superannuationFundId)
        {
            return _factory.GetNewLine(employeePaymentEvent, employeePaymentEventFinancialLine, superannuationFundId);
        }

        /// <summary>
        /// Matches on EmployeePaymentEventId only, so lines without a fund reference are still
        /// counted.
        /// </summary>
        public bool HasEventsReferenceEmployeePaymentEventId(IUnitOfWork uow, int employeePaymentEventId)
        {
            //The event line may have a null SuperFundRecordId reference, this is because of the custom superannuation fund function.
            //In that case, there will have no reference to the superannuation in setup.
            return uow.GetTable<BusinessEventLine>().OfType<PaySuperannuationEventLine>().Any(c => c.EmployeePaymentEventId == employeePaymentEventId);
        }

        /// <summary>
        /// Check if any super event line has reference to a given Super Fund.
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="superFundId">SuperFund RecordId</param>
        /// <returns>Boolean indicating reference exists</returns>
        public bool HasReferenceToSuperFund(IUnitOfWork uow, int superFundId)
        {
            // The scalar query returns an int that Convert.ToBoolean maps as zero to false and any
            // non-zero value to true.
            var result = Convert.ToBoolean((uow as IDynamicQueryContext).ExecuteScalar<int>(SqlQueries.Init(uow.Connection).PaySuperEventLine_HasReferenceSuperFund, new { superFundId }));

            return result;
        }
    }
}

/*
 * Declares creation of pay superannuation events and their lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    
    
    public interface IPaySuperannuationEventFactory : IAggregateFactory<ISAPIPaySuperannuationEvent>, IAggregateFactoryBase {
        
        /// <summary>
        /// A line is built from one employee payment event, one financial line of a payment event
        /// and a superannuation fund id.
        /// </summary>
        ISAPIPaySuperannuationEventLine GetNewLine(VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent employeePaymentEvent, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentEventFinancialLine employeePaymentEventFinancialLine, int superannuationFundId);
    }
}

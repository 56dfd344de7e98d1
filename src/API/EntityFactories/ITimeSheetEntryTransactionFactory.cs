/*
 * Declares creation of timesheet entry transactions and of new transaction lines, which are typed
 * by the core payroll entity interface.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    
    
    public interface ITimeSheetEntryTransactionFactory : IAggregateFactory<ISAPITimeSheetEntryTransaction>, IAggregateFactoryBase {
        
        VALNEVIK.Huxley.API.Entities.PayrollAU.ITimeSheetEntryTransactionLine GetNewTimeSheetEntryTransactionLine();
    }
}

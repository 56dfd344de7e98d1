/*
 * Declares the factory contract for pay liability events. Besides the aggregate creation inherited
 * from IAggregateFactory, it has one method per kind of liability line. Each method builds its
 * line from a set of employee payment events and a payroll category id.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using System.Collections.Generic;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    
    public interface IPayLiabilityEventFactory : IAggregateFactory<ISAPIPayLiabilityEvent>, IAggregateFactoryBase {
        /// <summary>
        /// Callers pass the payment events that the line should cover. The interface sets no rule
        /// for an empty sequence, so its handling depends on the implementation.
        /// </summary>
        ISAPIPayLiabilityEventDeductionLine GetNewDeductionLine(System.Collections.Generic.IEnumerable<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent> employeePaymentEvents, int deductionPayrollCategoryId);
        ISAPIPayLiabilityEventExpenseLine GetNewExpenseLine(System.Collections.Generic.IEnumerable<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent> employeePaymentEvents, int expensePayrollCategoryId);
        /// <summary>
        /// The superannuation variants take a cardId as well as the category id, while the
        /// deduction, expense and tax variants take only the category id.
        /// </summary>
        ISAPIPayLiabilityEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine(System.Collections.Generic.IEnumerable<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId);
        ISAPIPayLiabilityEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine(System.Collections.Generic.IEnumerable<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId);
        ISAPIPayLiabilityEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine(System.Collections.Generic.IEnumerable<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent> employeePaymentEvents, int superannuationPayrollCategoryId, int cardId);
        ISAPIPayLiabilityEventTaxLine GetNewTaxLine(System.Collections.Generic.IEnumerable<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent> employeePaymentEvents, int taxPayrollCategoryId);
    }
}

/*
 * Declares a generic factory for superannuation payroll categories, where T must be an
 * IAggregateRoot and is the type the inherited factory creates. It adds builders for calculation
 * basis, limit and exemption payroll category references.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.ValueObjects;
    
    public interface ISuperannuationPayrollCategoryFactory<T> : IAggregateFactory<T>, IAggregateFactoryBase where T : VALNEVIK.Huxley.API.Core.IAggregateRoot {
        ISuperannuationCalculationBasisPayrollCategoryRef GetNewSuperannuationCalculationBasisPayrollCategoryRef();
        ISuperannuationLimitPayrollCategoryRef GetNewSuperannuationLimitPayrollCategoryRef();
        ISuperannuationExemptPayrollCategoryRef GetNewSuperannuationExemptPayrollCategoryRef();
    }
}

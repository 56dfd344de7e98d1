/*
 * Generic factory for superannuation payroll categories. TEntity must be a BusinessObject that
 * implements TInterface and has a parameterless constructor, and TInterface must be an
 * IAggregateRoot. Beyond the base, it hands out new, blank references of three kinds: calculation
 * basis, limit and exempt payroll category. It registers no mappings of its own.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class SuperannuationPayrollCategoryFactory<TInterface, TEntity> : AggregateFactory<TInterface, TEntity> 
        where TEntity : BusinessObject, TInterface, new()
        where TInterface : IAggregateRoot
    {
        public SuperannuationPayrollCategoryFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Each of the three methods constructs a new value object on every call, so filling in one
        /// reference does not affect another.
        /// </summary>
        public ISuperannuationCalculationBasisPayrollCategoryRef GetNewSuperannuationCalculationBasisPayrollCategoryRef()
        {
            return new SuperannuationCalculationBasisPayrollCategoryRefVO();
        }

        public ISuperannuationLimitPayrollCategoryRef GetNewSuperannuationLimitPayrollCategoryRef()
        {
            return new SuperannuationLimitPayrollCategoryRefVO();
        }

        public ISuperannuationExemptPayrollCategoryRef GetNewSuperannuationExemptPayrollCategoryRef()
        {
            return new SuperannuationExemptPayrollCategoryRefVO();
        }
    }
}

/*
 * Creates tax code entities, extending the inherited creation so that each new tax code gets its
 * own collected and paid account objects.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TaxCodeFactory : AggregateFactory<ISAPITaxCode, TaxCode>,
        ITaxCodeFactory
    {
        public TaxCodeFactory(IProductProfile profile)
            : base(profile)
        { }

        /// <summary>
        /// The base result is cast to TaxCode, so the base must produce that class. Two new account
        /// objects are attached before the entity is returned.
        /// </summary>
        public override ISAPITaxCode GetNewItem()
        {
            var entity = (TaxCode)base.GetNewItem();
            entity.TaxCodeCollectedAccount = new TaxCodeCollectedAccount();
            entity.TaxCodePaidAccount = new TaxCodePaidAccount();
            return entity;
        }
    }
}

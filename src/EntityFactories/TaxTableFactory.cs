/*
 * Creates tax tables through the AggregateFactory base and hands out blank TaxTableLine objects
 * from GetNewLine. It has no static constructor, so it registers no interface mappings of its own.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class TaxTableFactory : AggregateFactory<ISAPITaxTable, TaxTable>,ITaxTableFactory
    {
        public TaxTableFactory(IProductProfile prof) : base(prof)
        {
        }

        /// <summary>
        /// Returns a new line that is not attached to any table.
        /// </summary>
        public ISAPITaxTableLine GetNewLine()
        {
            return new TaxTableLine();
        }
    }
}

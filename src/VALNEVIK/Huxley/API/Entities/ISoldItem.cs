/*
 * An item's selling settings: what sales tax is calculated on, a nullable tax basis price level,
 * and a replaceable price matrix list.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISoldItem : IBusinessObject
    {
        CalculateSalesTaxOn CalcSalesTaxOn { get; set; }
        int? TaxBasisPriceLevelId { get; set; }
        IList<ISoldItemPriceMatrixLine> PriceMatrix { get; set; }
    }
}

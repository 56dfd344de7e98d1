/*
 * Plain settable holder for a superannuation product's fund identifier, product id, name and ABN,
 * all kept as strings.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
  public class SuperannuationProduct : ISuperannuationProduct
  {
    public string SuperFundIdentifier { get; set; }

    public string SuperannuationProductId { get; set; }

    public string SuperannuationProductName { get; set; }

    public string SuperannuationProductAbn { get; set; }
  }
}

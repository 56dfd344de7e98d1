/*
 * Exposes BillingRate and CreditLimit to ICustomerSellingDetails callers as the mutable amount
 * wrappers built in InitializeAmounts, not as raw decimals.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  partial class CustomerSellingDetails
  {
    IMutableAmount ICustomerSellingDetails.BillingRate
    {
      get { return _billingRateAmount; }
    }

    IMutableAmount ICustomerSellingDetails.CreditLimit
    {
      get { return _creditLimitAmount; }
    }
  }
}

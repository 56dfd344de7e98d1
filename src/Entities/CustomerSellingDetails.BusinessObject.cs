/*
 * Holds the hand-written side of the selling-details entity: the credit-term and ABN value
 * objects, amount wrappers over BillingRate and CreditLimit, and cloning. The wrappers are not
 * serialized, so they are rebuilt on creation and again after deserialization.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Data.SqlTypes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  partial class CustomerSellingDetails
  : ISAPICustomerSellingDetails
	, IIntCustomerSellingDetails
	, IBuyingSellingDetails
  {
    private readonly TermVO _creditTerms = new TermVO();
    private ABNVO _abn;

    [NonSerialized]
    private IMutableAmount _creditLimitAmount;

    [NonSerialized]
    private IMutableAmount _billingRateAmount;

    /// <summary>
    /// Rebuilds the non-serialized amount wrappers, which would otherwise be null after
    /// deserialization.
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized]
    private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
    {
      InitializeAmounts();
    }

    /// <summary>
    /// Used internally/testing only
    /// </summary>
    internal CustomerSellingDetails(ABNVO abn) : this()
    {
      _abn = abn;
    }

    public override int Id
    {
      get { return RecordID; }
    }

    private void InitializeAmounts()
    {
      // The setter lambdas assign the public properties, so values written through a wrapper still
      // get the decimal(19,6) check and change events.
      _billingRateAmount = new MutableAmount(
        () => BillingRate,
        _v => BillingRate = _v);

      _creditLimitAmount = new MutableAmount(
        () => CreditLimit,
        _v => CreditLimit = _v);
    }

    public ISAPICustomerSellingDetails Clone()
    {
        return new CustomerSellingDetails(this);
    }

    protected CustomerSellingDetails(CustomerSellingDetails other)
      : this()
    {
      CopyEntity(other);

      // Replaces the empty TermVO from the field initializer; a readonly field can still be
      // assigned in a constructor.
      _creditTerms = ((TermVO)other.CreditTerms).Clone();
      if (other.Term != null)
      {
          // Going through the Term setter links the copy into the cloned term's collection and
          // sets TermsId from it.
          Term = other.Term.Clone();
      }
      if (other.ABN != null)
      {
        _abn = ((ABNVO)other.ABN).Clone();
      }
    }
  }
}

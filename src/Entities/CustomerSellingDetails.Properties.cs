/*
 * Adds typed views over stored columns: enum properties cast to and from int columns, renamed
 * wrappers for the volume discount and comment id, and access to the credit-term and ABN value
 * objects.
 */
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  partial class CustomerSellingDetails
  {
    #region Mapped properties
    // ReSharper disable once UnusedMember.Global

    [MapPropertyFrom("InvoiceLayoutType")]
    public InvoiceLayoutType InvoiceLayout
    {
      // The cast is unchecked, so an int column holding a number with no named member comes back
      // as that raw number.
      get { return (InvoiceLayoutType)InvoiceLayoutType; }
      set { InvoiceLayoutType = (int)value; }
    }

    [MapPropertyFrom("InvoiceDeliveryType")]
    public DocumentAction InvoiceDelivery
    {
      get { return (DocumentAction)InvoiceDeliveryType; }
      set { InvoiceDeliveryType = (int)value; }
    }

    [MapPropertyFrom("VolumeDiscount")]
    public double VolumeDiscountRate
    {
      get { return VolumeDiscount; }
      set { VolumeDiscount = value; }
    }

    public ITerm CreditTerms
    {
      get { return _creditTerms; }
    }

    public IABN ABN
    {
      get { return _abn; }
      // Any IABN that is not an ABNVO makes the cast throw InvalidCastException; null passes
      // through.
      internal set { _abn = (ABNVO)value; }
    }

    [MapPropertyFrom("CommentId")]
    public int? SaleCommentId
    {
      // Writes the CommentId key only, so _Comment and the comment's collection stay as they were.
      get { return CommentId; }
      set { CommentId = value; }
    }
    #endregion
  }
}

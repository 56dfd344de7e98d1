/*
 * Maps one CustomerSellingDetails row to an object whose scalar setters share one pattern: return
 * when the value is unchanged, raise PropertyChanging, store, raise PropertyChanged, then ask the
 * change-detection service to run. Association properties lazy-load their target on every read.
 * When set, they copy the target's RealId into the matching key field, and Card, Comment,
 * SalesPerson and Term also keep the target's back-collection in step. Loader and change-detection
 * services arrive through a constructor or SetServices and can be cleared again. CreateFromDynamic
 * builds an instance from a flat dynamic record by writing fields directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  #pragma warning disable 1591

  [Table("CustomerSellingDetails")]
  [System.Serializable]
  public partial class CustomerSellingDetails : 
    BusinessObject,
    IBusinessEntity,
    INotifyPropertyChanging,
    INotifyPropertyChanged,
    IEntityServices
  {
    #region Static

    /// <summary>
    /// One shared instance is raised for every PropertyChanging, so handlers get an empty string
    /// rather than the name of the property about to change.
    /// </summary>
    private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    #endregion

    #region Private

    private int _RecordID;

    private byte[] _ChangeCtr;

    private int _CustomerId;

    private int _InvoiceLayoutType;

    private int _InvoiceDeliveryType;

    private string _Memo;

    private decimal _BillingRate;

    private string _ABNNumber;

    private string _ABNBranch;

    private string _TaxIdNumber;

    private bool _UseCustomerTaxCode;

    private decimal _CreditLimit;

    private decimal _CreditLimitForeign;

    private bool _IsOnHold;

    private double _VolumeDiscount;

    private int _TermsId;

    private int? _PriceLevelId;

    private int? _IncomeAccountId;

    private int? _SalesPersonId;

    private int? _CommentId;

    private int? _ShippingMethodId;

    private int _TaxCodeId;

    private int _FreightTaxCodeId;

    private string _PrintedForm;

    private string _NZBNNumber;

    private bool _SendEInvoices;

    /// <summary>
    /// Account, Comment, PriceLevel, ShippingMethod and both tax-code navigations are marked
    /// NonSerialized and come back null after a serialization round trip, while their key fields
    /// survive. Card, SalesPerson and Term are serialized with the object.
    /// </summary>
    [NonSerialized]
    private Account _Account;

    private Card _Card;

    [NonSerialized]
    private Comment _Comment;

    private Card _SalesPerson;

    [NonSerialized]
    private PriceLevel _PriceLevel;

    [NonSerialized]
    private ShippingMethod _ShippingMethod;

    [NonSerialized]
    private TaxCode _TaxCode;

    [NonSerialized]
    private TaxCode _FreightTaxCode;

    private Term _Term;

    /// <summary>
    /// These services stay null until a constructor or SetServices supplies them; each use is
    /// null-checked, so an object without them just works on its fields.
    /// </summary>
    [NonSerialized]
    protected ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;

    #endregion

    /// <summary>
    /// Called after the constructor by partial class
    /// </summary>
    private void OnCreated()
    {
      // Every shown constructor chains to the parameterless one, so each constructed instance gets
      // this subscription and the amount wrappers.
      PropertyChanged += OnPropertyChangedEvent;
      InitializeAmounts();
    }

    #region Constructors

    public CustomerSellingDetails()
        : base()
    {
      // Navigations start empty, so the first read of each association goes through the lazy
      // loader when one is set.
      _Account = null;
      _Card = null;
      _Comment = null;
      _SalesPerson = null;
      _PriceLevel = null;
      _ShippingMethod = null;
      _TaxCode = null;
      _FreightTaxCode = null;
      _Term = null;
      OnCreated();
    }

    public CustomerSellingDetails(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      // Only the loader and invoker are set here; _ForceDetectChanges stays null until
      // SetServices, so setters skip forced change detection until then.
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Pattern shared by the scalar setters: an equal value returns with no events. Otherwise
    /// PropertyChanging fires before the store, PropertyChanged with the property name fires after
    /// it, and then change detection is forced.
    /// </summary>
    [MappedAttribute]
    [Key]
    [Column("RecordID")]
    public int RecordID
    {
      get { return _RecordID; }
      set
      {
        if (_RecordID != value)
        {
          SendPropertyChanging();
          _RecordID = value;
          SendPropertyChanged("RecordID");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// EF Core treats a [Timestamp] column as a row-version concurrency token. The setter compares
    /// array references, so a new array with the same bytes still counts as a change.
    /// </summary>
    [MappedAttribute]
    [Timestamp]
    [Column("ChangeCtr")]
    public byte[] ChangeCtr
    {
      get { return _ChangeCtr; }
      set
      {
        if (_ChangeCtr != value)
        {
          SendPropertyChanging();
          _ChangeCtr = value;
          SendPropertyChanged("ChangeCtr");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("CustomerId")]
    public int CustomerId
    {
      get { return _CustomerId; }
      set
      {
        if (_CustomerId != value)
        {
          SendPropertyChanging();
          _CustomerId = value;
          SendPropertyChanged("CustomerId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// Raw value behind the InvoiceLayout enum property; setting either one raises events named
    /// InvoiceLayoutType.
    /// </summary>
    [MappedAttribute]
    [Column("InvoiceLayoutType")]
    public int InvoiceLayoutType
    {
      get { return _InvoiceLayoutType; }
      set
      {
        if (_InvoiceLayoutType != value)
        {
          SendPropertyChanging();
          _InvoiceLayoutType = value;
          SendPropertyChanged("InvoiceLayoutType");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("InvoiceDeliveryType")]
    public int InvoiceDeliveryType
    {
      get { return _InvoiceDeliveryType; }
      set
      {
        if (_InvoiceDeliveryType != value)
        {
          SendPropertyChanging();
          _InvoiceDeliveryType = value;
          SendPropertyChanged("InvoiceDeliveryType");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// String != compares contents, so assigning an equal string does nothing; the setter does not
    /// enforce the 4000 length itself.
    /// </summary>
    [MappedAttribute]
    [StringLength(4000)]
    [Column("Memo")]
    public string Memo
    {
      get { return _Memo; }
      set
      {
        if (_Memo != value)
        {
          SendPropertyChanging();
          _Memo = value;
          SendPropertyChanged("Memo");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("BillingRate")]
    public decimal BillingRate
    {
      get { return _BillingRate; }
      set
      {
        // Before anything changes, the value is checked against SQL decimal(19,6), which leaves 13
        // integer digits. For example, 12345678901234m has 14 and throws HuxleyDataException with
        // SQLOverflow before any event fires. 1.1234567m passes because only the discarded
        // converted copy is cut to six decimals, so the field keeps all seven.
        if (_BillingRate != value)
        {
          try
          {
            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
          }
          catch (Exception ex)
          {
            throw new HuxleyDataException(ExceptionCodes.SQLOverflow, ex);
          }

          SendPropertyChanging();
          _BillingRate = value;
          SendPropertyChanged("BillingRate");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [StringLength(255)]
    [Column("ABNNumber")]
    public string ABNNumber
    {
      get { return _ABNNumber; }
      set
      {
        if (_ABNNumber != value)
        {
          SendPropertyChanging();
          _ABNNumber = value;
          SendPropertyChanged("ABNNumber");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [StringLength(255)]
    [Column("ABNBranch")]
    public string ABNBranch
    {
      get { return _ABNBranch; }
      set
      {
        if (_ABNBranch != value)
        {
          SendPropertyChanging();
          _ABNBranch = value;
          SendPropertyChanged("ABNBranch");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [StringLength(255)]
    [Column("TaxIdNumber")]
    public string TaxIdNumber
    {
      get { return _TaxIdNumber; }
      set
      {
        if (_TaxIdNumber != value)
        {
          SendPropertyChanging();
          _TaxIdNumber = value;
          SendPropertyChanged("TaxIdNumber");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("UseCustomerTaxCode")]
    public bool UseCustomerTaxCode
    {
      get { return _UseCustomerTaxCode; }
      set
      {
        if (_UseCustomerTaxCode != value)
        {
          SendPropertyChanging();
          _UseCustomerTaxCode = value;
          SendPropertyChanged("UseCustomerTaxCode");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("CreditLimit")]
    public decimal CreditLimit
    {
      get { return _CreditLimit; }
      set
      {
        // Same decimal(19,6) guard as BillingRate. CreditLimit also backs the IMutableAmount
        // wrapper, so writes through that wrapper can raise the same HuxleyDataException.
        if (_CreditLimit != value)
        {
          try
          {
            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
          }
          catch (Exception ex)
          {
            throw new HuxleyDataException(ExceptionCodes.SQLOverflow, ex);
          }

          SendPropertyChanging();
          _CreditLimit = value;
          SendPropertyChanged("CreditLimit");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("CreditLimitForeign")]
    public decimal CreditLimitForeign
    {
      get { return _CreditLimitForeign; }
      set
      {
        // Same guard again, but no amount wrapper is built over this field.
        if (_CreditLimitForeign != value)
        {
          try
          {
            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
          }
          catch (Exception ex)
          {
            throw new HuxleyDataException(ExceptionCodes.SQLOverflow, ex);
          }

          SendPropertyChanging();
          _CreditLimitForeign = value;
          SendPropertyChanged("CreditLimitForeign");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("IsOnHold")]
    public bool IsOnHold
    {
      get { return _IsOnHold; }
      set
      {
        if (_IsOnHold != value)
        {
          SendPropertyChanging();
          _IsOnHold = value;
          SendPropertyChanged("IsOnHold");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("VolumeDiscount")]
    public double VolumeDiscount
    {
      get { return _VolumeDiscount; }
      set
      {
        // Double comparison: NaN never equals itself, so assigning NaN raises events and forces
        // detection every time, even when NaN is already stored.
        if (_VolumeDiscount != value)
        {
          SendPropertyChanging();
          _VolumeDiscount = value;
          SendPropertyChanged("VolumeDiscount");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("TermsId")]
    public int TermsId
    {
      get { return _TermsId; }
      set
      {
        // Changing the key here leaves _Term and the term's collection untouched; only the Term
        // setter updates both together.
        if (_TermsId != value)
        {
          SendPropertyChanging();
          _TermsId = value;
          SendPropertyChanged("TermsId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("PriceLevelId")]
    public int? PriceLevelId
    {
      get { return _PriceLevelId; }
      set
      {
        // The lifted int? comparison treats null and 0 as different, so switching between them
        // counts as a change.
        if (_PriceLevelId != value)
        {
          SendPropertyChanging();
          _PriceLevelId = value;
          SendPropertyChanged("PriceLevelId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("IncomeAccountId")]
    public int? IncomeAccountId
    {
      get { return _IncomeAccountId; }
      set
      {
        if (_IncomeAccountId != value)
        {
          SendPropertyChanging();
          _IncomeAccountId = value;
          SendPropertyChanged("IncomeAccountId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("SalesPersonId")]
    public int? SalesPersonId
    {
      get { return _SalesPersonId; }
      set
      {
        if (_SalesPersonId != value)
        {
          SendPropertyChanging();
          _SalesPersonId = value;
          SendPropertyChanged("SalesPersonId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("CommentId")]
    public int? CommentId
    {
      get { return _CommentId; }
      set
      {
        if (_CommentId != value)
        {
          SendPropertyChanging();
          _CommentId = value;
          SendPropertyChanged("CommentId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("ShippingMethodId")]
    public int? ShippingMethodId
    {
      get { return _ShippingMethodId; }
      set
      {
        if (_ShippingMethodId != value)
        {
          SendPropertyChanging();
          _ShippingMethodId = value;
          SendPropertyChanged("ShippingMethodId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("TaxCodeId")]
    public int TaxCodeId
    {
      get { return _TaxCodeId; }
      set
      {
        if (_TaxCodeId != value)
        {
          SendPropertyChanging();
          _TaxCodeId = value;
          SendPropertyChanged("TaxCodeId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("FreightTaxCodeId")]
    public int FreightTaxCodeId
    {
      get { return _FreightTaxCodeId; }
      set
      {
        if (_FreightTaxCodeId != value)
        {
          SendPropertyChanging();
          _FreightTaxCodeId = value;
          SendPropertyChanged("FreightTaxCodeId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [StringLength(255)]
    [Column("PrintedForm")]
    public string PrintedForm
    {
      get { return _PrintedForm; }
      set
      {
        if (_PrintedForm != value)
        {
          SendPropertyChanging();
          _PrintedForm = value;
          SendPropertyChanged("PrintedForm");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [StringLength(256)]
    [Column("NZBNNumber")]
    public string NZBNNumber
    {
      get { return _NZBNNumber; }
      set
      {
        if (_NZBNNumber != value)
        {
          SendPropertyChanging();
          _NZBNNumber = value;
          SendPropertyChanged("NZBNNumber");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    [Column("SendEInvoices")]
    public bool SendEInvoices
    {
      get { return _SendEInvoices; }
      set
      {
        if (_SendEInvoices != value)
        {
          SendPropertyChanging();
          _SendEInvoices = value;
          SendPropertyChanged("SendEInvoices");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    #endregion

    #region Associations

    [MappedAttribute]
    private Account Account
    {
      get
      {
        // Each read asks the lazy loader for the Account navigation, then passes the field,
        // possibly null, to the load invoker before returning it.
        _LazyLoader?.Load(this, "Account");
        _LoadInvoker?.Invoke(_Account);
        return _Account;
      }
      set
      {
        // The key goes straight into _IncomeAccountId, so no IncomeAccountId events fire. It is
        // also written after PropertyChanged("Account"), so handlers of that event still see the
        // old key. A null target sets the key to null.
        if (!ReferenceEquals(_Account, value))
        {
          SendPropertyChanging();
          _Account = value;
          SendPropertyChanged("Account");
          if (value != null)
          {
            _IncomeAccountId = ((IEntityServices)value).RealId;
          }
          else
            _IncomeAccountId = default(int?);
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    public Card Card
    {
      get
      {
				_LazyLoader?.Load(this, "Card");
        _LoadInvoker?.Invoke(_Card);
				return _Card;
      }
      set
      {
				// Keeps both sides in step: the old card loses this object from its
				// CustomerSellingDetails collection, the new card gains it, and _CustomerId takes
				// the new card's RealId, or 0 when cleared.
				Card previousValue = _Card;

        if (!ReferenceEquals(previousValue, value))
          {
            SendPropertyChanging();

            if (previousValue != null)
            {
            // The field is cleared before Remove runs, so while the old card updates its
            // collection this object no longer points at it.
            _Card = null;
              previousValue.CustomerSellingDetails.Remove(this);
            }

            _Card = value;

            if (value != null)
            {
              value.CustomerSellingDetails.Add(this);
              // Unlike Account, the key is set before PropertyChanged fires, so handlers of the
              // Card event see the new CustomerId.
              _CustomerId = ((IEntityServices)value).RealId;
            }
            else
              _CustomerId = default(int);

            SendPropertyChanged("Card");
            ((IEntityServices)this).ForceDetectChanges();
          }
      }
    }

    [MappedAttribute]
    private Comment Comment
    {
      get
      {
        _LazyLoader?.Load(this, "Comment");
        _LoadInvoker?.Invoke(_Comment);
        return _Comment;
      }
      set
      {
				// Same two-sided update as Card against the comment's collection; clearing sets
				// _CommentId to null rather than 0.
				Comment previousValue = _Comment;

        if (!ReferenceEquals(previousValue, value))
          {
          SendPropertyChanging();

          if (previousValue != null)
          {
            _Comment = null;
            previousValue.CustomerSellingDetails.Remove(this);
          }

          _Comment = value;

          if (value != null)
          {
              value.CustomerSellingDetails.Add(this);
            _CommentId = ((IEntityServices)value).RealId;
          }
          else
            _CommentId = default(int?);

          SendPropertyChanged("Comment");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    public Card SalesPerson
    {
      get
      {
        _LazyLoader?.Load(this, "SalesPerson");
        _LoadInvoker?.Invoke(_SalesPerson);
        return _SalesPerson;
      }
      set
      {
        // Also a Card, but linked through the card's CustomerSellingDetails_Employee collection,
        // which is kept apart from the collection used by the Card link.
        Card previousValue = _SalesPerson;

        if (!ReferenceEquals(previousValue, value))
        {
          SendPropertyChanging();

          if (previousValue != null)
          {
            _SalesPerson = null;
            previousValue.CustomerSellingDetails_Employee.Remove(this);
          }

          _SalesPerson = value;

          if (value != null)
          {
            value.CustomerSellingDetails_Employee.Add(this);
            _SalesPersonId = ((IEntityServices)value).RealId;
          }
          else
            _SalesPersonId = default(int?);

          SendPropertyChanged("SalesPerson");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    private PriceLevel PriceLevel
    {
      get
      {
        _LazyLoader?.Load(this, "PriceLevel");
        _LoadInvoker?.Invoke(_PriceLevel);
        return _PriceLevel;
      }
      set
      {
        // One-sided link: no collection on the price level is updated, only _PriceLevelId, which
        // becomes null when cleared.
        if (!ReferenceEquals(_PriceLevel, value))
        {
          SendPropertyChanging();
          _PriceLevel = value;
          SendPropertyChanged("PriceLevel");
          if (value != null)
          {
            _PriceLevelId = ((IEntityServices)value).RealId;
          }
          else
            _PriceLevelId = default(int?);
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    private ShippingMethod ShippingMethod
    {
      get
      {
        _LazyLoader?.Load(this, "ShippingMethod");
        _LoadInvoker?.Invoke(_ShippingMethod);
        return _ShippingMethod;
      }
      set
      {
        // Same one-sided pattern as PriceLevel, writing _ShippingMethodId.
        if (!ReferenceEquals(_ShippingMethod, value))
        {
          SendPropertyChanging();
          _ShippingMethod = value;
          SendPropertyChanged("ShippingMethod");
          if (value != null)
          {
            _ShippingMethodId = ((IEntityServices)value).RealId;
          }
          else
            _ShippingMethodId = default(int?);
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    private TaxCode TaxCode
    {
      get
      {
        _LazyLoader?.Load(this, "TaxCode");
        _LoadInvoker?.Invoke(_TaxCode);
        return _TaxCode;
      }
      set
      {
        // Clearing the tax code sets _TaxCodeId to 0, since that key is a non-nullable int.
        if (!ReferenceEquals(_TaxCode, value))
        {
          SendPropertyChanging();
          _TaxCode = value;
          SendPropertyChanged("TaxCode");
          if (value != null)
          {
            _TaxCodeId = ((IEntityServices)value).RealId;
          }
          else
            _TaxCodeId = default(int);
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    private TaxCode FreightTaxCode
    {
      get
      {
        _LazyLoader?.Load(this, "FreightTaxCode");
        _LoadInvoker?.Invoke(_FreightTaxCode);
        return _FreightTaxCode;
      }
      set
      {
        // Uses the same TaxCode type as TaxCode but writes only _FreightTaxCodeId, so the two
        // codes are set independently.
        if (!ReferenceEquals(_FreightTaxCode, value))
        {
          SendPropertyChanging();
          _FreightTaxCode = value;
          SendPropertyChanged("FreightTaxCode");
          if (value != null)
          {
            _FreightTaxCodeId = ((IEntityServices)value).RealId;
          }
          else
            _FreightTaxCodeId = default(int);
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [MappedAttribute]
    public Term Term
    {
      get
      {
				_LazyLoader?.Load(this, "Term");
        _LoadInvoker?.Invoke(_Term);
				return _Term;
      }
      set
      {
				// Two-sided like Card. The copy constructor relies on this setter so that a clone
				// joins the cloned term's collection and takes its TermsId.
				Term previousValue = _Term;

        if (!ReferenceEquals(previousValue, value))
          {
          SendPropertyChanging();

          if (previousValue != null)
          {
            _Term = null;
            previousValue.CustomerSellingDetails.Remove(this);
          }

          _Term = value;

          if (value != null)
          {
              value.CustomerSellingDetails.Add(this);
            _TermsId = ((IEntityServices)value).RealId;
          }
          else
            _TermsId = default(int);

          SendPropertyChanged("Term");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    #endregion

    #region IEntityServices

    /// <summary>
    /// Association setters read RealId from their targets; this returns the stored key without
    /// notification, and it is 0 until assigned.
    /// </summary>
    int IEntityServices.RealId
    {
      get { return _RecordID; }
    }

    #endregion

    #region INotifyPropertyChanging, INotifyPropertyChanged

    /// <summary>
    /// Subscriptions, including the one OnCreated adds, are not serialized, and OnDeserialized only
    /// rebuilds the amount wrappers, so a deserialized instance starts with no handlers.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void SendPropertyChanging()
    {
      // Runs before the store in each setter; being virtual, a subclass can change or suppress the
      // notification.
      if (PropertyChanging != null)
      {
        PropertyChanging(this, emptyChangingEventArgs);
      }
    }

    protected virtual void SendPropertyChanged(String propertyName)
    {
      // Allocates a new args object per change carrying the property name; with no subscribers
      // nothing is allocated.
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    void IEntityServices.SetServices(
      Func<ILazyLoader> lazyLoader,
      Func<ILoadInvoker> loadInvoker,
      Func<IForceDetectChanges> forceDetectChanges)
    {
      // Only empty slots are filled, and each factory is called only for its empty slot. Services
      // from the constructor therefore survive, and repeated calls leave existing ones in place.
      if (_LazyLoader == null)
      {
        _LazyLoader = lazyLoader();
      }
      if (_LoadInvoker == null)
      {
        _LoadInvoker = loadInvoker();
      }
      if (_ForceDetectChanges == null)
      {
        _ForceDetectChanges = forceDetectChanges();
      }
    }

    void IEntityServices.ClearServices()
    {
      // After this, getters return fields without loading and setters stop forcing change
      // detection, until SetServices runs again.
      _LazyLoader = null;
      _LoadInvoker = null;
      _ForceDetectChanges = null;
    }

    void IEntityServices.ForceDetectChanges()
    {
      // Every setter calls this after its change; without a service it does nothing.
      if (_ForceDetectChanges != null)
      {
        _ForceDetectChanges.ForceDetectChanges();
      }
    }

    void IEntityServices.ResetEntityId()
    {
      // Writes the field directly, so the key returns to 0 with no change events or forced
      // detection.
      _RecordID = default(int);
    }

    #endregion

	  #pragma warning restore 1591

    /// <summary>
    /// Each dynObj member is bound at run time, so a member that is missing or cannot convert to
    /// its field's type throws then. Fields are written directly after the parameterless
    /// constructor has run. As a result no events fire, the decimal(19,6) guard is skipped, and
    /// neither card's collection nor the created term's collection is updated. _CustomerId comes
    /// from the record, not from card.
    /// </summary>
    internal static CustomerSellingDetails CreateFromDynamic(dynamic dynObj, Card card)
    {
      // Factory by dynamic object mapping.
      var renameThisLink = new CustomerSellingDetails()
      {
        _RecordID = dynObj.CustomerSellingDetailsRecordID,

        _ChangeCtr = dynObj.CustomerSellingDetailsChangeCtr,

        _CustomerId = dynObj.CustomerSellingDetailsCustomerId,

        _InvoiceLayoutType = dynObj.CustomerSellingDetailsInvoiceLayoutType,

        _InvoiceDeliveryType = dynObj.CustomerSellingDetailsInvoiceDeliveryType,

        _Memo = dynObj.CustomerSellingDetailsMemo,

        _BillingRate = dynObj.CustomerSellingDetailsBillingRate,

        _ABNNumber = dynObj.CustomerSellingDetailsABNNumber,

        _ABNBranch = dynObj.CustomerSellingDetailsABNBranch,

        _TaxIdNumber = dynObj.CustomerSellingDetailsTaxIdNumber,

        _UseCustomerTaxCode = dynObj.CustomerSellingDetailsUseCustomerTaxCode,

        _CreditLimit = dynObj.CustomerSellingDetailsCreditLimit,

        _CreditLimitForeign = dynObj.CustomerSellingDetailsCreditLimitForeign,

        _IsOnHold = dynObj.CustomerSellingDetailsIsOnHold,

        _VolumeDiscount = dynObj.CustomerSellingDetailsVolumeDiscount,

        _TermsId = dynObj.CustomerSellingDetailsTermsId,

        _PriceLevelId = dynObj.CustomerSellingDetailsPriceLevelId,

        _IncomeAccountId = dynObj.CustomerSellingDetailsIncomeAccountId,

        _SalesPersonId = dynObj.CustomerSellingDetailsSalesPersonId,

        _CommentId = dynObj.CustomerSellingDetailsCommentId,

        _ShippingMethodId = dynObj.CustomerSellingDetailsShippingMethodId,

        _TaxCodeId = dynObj.CustomerSellingDetailsTaxCodeId,

        _FreightTaxCodeId = dynObj.CustomerSellingDetailsFreightTaxCodeId,

        _PrintedForm = dynObj.CustomerSellingDetailsPrintedForm,

        _NZBNNumber = dynObj.CustomerSellingDetailsNZBNNumber,

        _SendEInvoices = dynObj.CustomerSellingDetailsSendEInvoices,

        _Term = Term.CreateFromDynamic(dynObj),
        _Card = card
      };
      // The result has no loader or change-detection service, so its navigation getters only
      // return fields until SetServices is called.
      return renameThisLink;
    }
  }
}

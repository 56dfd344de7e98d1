/*
 * Holds one supplier's buying settings as a table-mapped entity. Each plain column (layout and
 * delivery codes, memo, money amounts, tax and account keys, tax identifiers, reporting flags)
 * sits behind a setter that ignores unchanged values, raises PropertyChanging and PropertyChanged,
 * and then asks the attached change-detection service to re-scan. Navigation setters keep the
 * matching foreign-key field in step, and the Card, Comment and Term setters also move this entity
 * between the related objects' SupplierBuyingDetails collections. Navigation reads first run the
 * lazy loader and load invoker, which come from the constructor or from
 * IEntityServices.SetServices and are dropped by ClearServices. Copies come from Clone, and rows
 * from a dynamic query result come from CreateFromDynamic, which fills fields directly with no
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Service references, events and amount wrappers are marked NonSerialized and left out of
	/// serialization; OnDeserialized rebuilds the wrappers.
	/// </summary>
	[Serializable]
	[Table("SupplierBuyingDetails")]
	public class SupplierBuyingDetails : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPISupplierBuyingDetails, ICloneable<ISAPISupplierBuyingDetails>, IBuyingSellingDetails
	{
		private int _RecordID;
		/// <summary>
		/// Primary key. The setter follows the pattern every column setter here uses: do nothing if
		/// the value is equal, otherwise raise PropertyChanging, store, raise PropertyChanged with
		/// the column name, then call ForceDetectChanges, which does nothing until services are
		/// attached.
		/// </summary>
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				 return this._RecordID; 
			}
			set
			{
				if( this._RecordID != value )
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged( "RecordID" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Lets other entities read the key through the interface; navigation setters in this class
		/// read it from related objects to fill foreign-key fields, e.g. assigning a Card whose
		/// RealId is 42 sets SupplierId to 42.
		/// </summary>
		int IEntityServices.RealId
        {
            get { return _RecordID; }
        }
		
		private byte[] _ChangeCtr;

		/// <summary>
		/// Timestamp marks this as the Entity Framework Core row-version concurrency token, so the
		/// database supplies the value and updates compare against it.
		/// </summary>
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				 return this._ChangeCtr; 
			}
			set
			{
				// Arrays are compared by reference, so assigning a new array with the same bytes
				// still counts as a change and raises both events.
				if( this._ChangeCtr != value )
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged( "ChangeCtr" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Foreign key for Card; the Card setter writes _SupplierId directly, so assigning Card
		/// raises no separate SupplierId notification.
		/// </summary>
		private int _SupplierId;
		[MappedAttribute]
		[Column("SupplierId")]
		public int SupplierId
		{
			get
			{
				 return this._SupplierId; 
			}
			set
			{
				if( this._SupplierId != value )
				{
					this.SendPropertyChanging();
					this._SupplierId = value;
					this.SendPropertyChanged( "SupplierId" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Stored as int; PurchaseLayout below reads and writes it as the PurchaseLayoutType enum.
		/// </summary>
		private int _PurchaseLayoutType;

		[MappedAttribute]
		[Column("PurchaseLayoutType")]
		public int PurchaseLayoutType
		{
			get
			{
				 return this._PurchaseLayoutType; 
			}
			set
			{
				if( this._PurchaseLayoutType != value )
				{
					this.SendPropertyChanging();
					this._PurchaseLayoutType = value;
					this.SendPropertyChanged( "PurchaseLayoutType" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
				
		/// <summary>
		/// Stored as int; PurchaseDelivery below reads and writes it as DocumentAction.
		/// </summary>
		private int _DeliveryType;

		[MappedAttribute]
		[Column("DeliveryType")]
		public int DeliveryType
		{
			get
			{
				 return this._DeliveryType; 
			}
			set
			{
				if( this._DeliveryType != value )
				{
					this.SendPropertyChanging();
					this._DeliveryType = value;
					this.SendPropertyChanged( "DeliveryType" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private string _Memo;

		/// <summary>
		/// StringLength is metadata for validation and mapping; the setter itself accepts a string
		/// of any length.
		/// </summary>
		[MappedAttribute]
		[StringLength(4000)]
		[Column("Memo")]
		public string Memo
		{
			get
			{
				 return this._Memo; 
			}
			set
			{
				if( this._Memo != value )
				{
					this.SendPropertyChanging();
					this._Memo = value;
					this.SendPropertyChanged( "Memo" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private decimal _BillingRate;

		[MappedAttribute]
		[Column("BillingRate")]
		public decimal BillingRate
		{
			get
			{
				 return this._BillingRate; 
			}
			set
			{
				// The range check runs only when the value actually changes, so reassigning the
				// current value never throws.
				if( this._BillingRate != value )
				{
                    try
                    {
                        // ConvertToPrecScale serves only as a range test: it throws when the value
                        // cannot be held as decimal(19,6), which leaves 13 digits before the
                        // point. Its result is discarded and the original value is stored. For
                        // example 1234567890123.5 passes, while 12345678901234 has 14 integer
                        // digits and fails.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
						// A failure of any exception type is reported as HuxleyDataException with
						// AmountOutOfRange and the original as inner exception; the field is left
						// unchanged and no events are raised.
						throw new HuxleyDataException(ExceptionCodes.AmountOutOfRange, ex);
                    }
					this.SendPropertyChanging();
					this._BillingRate = value;
					this.SendPropertyChanged( "BillingRate" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		
        /// <summary>
        /// Built on first use and skipped by serialization; OnDeserialized rebuilds it.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _billingRateAmount = null;

        IMutableAmount ISupplierBuyingDetails.BillingRate
        {
            get
            {
                if (_billingRateAmount == null)
                {
                    InitializeBillingRateAmount();
                }

                return _billingRateAmount;
            }
        }

        private void InitializeBillingRateAmount()
        {
            // The wrapper's delegates go through the public BillingRate property rather than the
            // field, so writes made through the interface get the same range check, events and
            // change detection.
            _billingRateAmount = new MutableAmount(()=>this.BillingRate, (_v)=>this.BillingRate = _v);
        }

		private decimal _CreditLimit;

		[MappedAttribute]
		[Column("CreditLimit")]
		public decimal CreditLimit
		{
			get
			{
				 return this._CreditLimit; 
			}
			set
			{
				if( this._CreditLimit != value )
				{
                    try
                    {
                        // Same decimal(19,6) range check as BillingRate.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
						throw new HuxleyDataException(ExceptionCodes.AmountOutOfRange, ex);
                    }
					this.SendPropertyChanging();
					this._CreditLimit = value;
					this.SendPropertyChanged( "CreditLimit" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		
        [NonSerialized]
        private IMutableAmount _creditLimitAmount = null;

        IMutableAmount ISupplierBuyingDetails.CreditLimit
        {
            get
            {
                if (_creditLimitAmount == null)
                {
                    InitializeCreditLimitAmount();
                }

                return _creditLimitAmount;
            }
        }

        private void InitializeCreditLimitAmount()
        {
            // Reads and writes go through CreditLimit, so its range check applies to writes made
            // through the wrapper.
            _creditLimitAmount = new MutableAmount(()=>this.CreditLimit, (_v)=>this.CreditLimit = _v);
        }

		/// <summary>
		/// Range-checked like CreditLimit but has no IMutableAmount wrapper in this class.
		/// </summary>
		private decimal _CreditLimitForeign;

		[MappedAttribute]
		[Column("CreditLimitForeign")]
		public decimal CreditLimitForeign
		{
			get
			{
				 return this._CreditLimitForeign; 
			}
			set
			{
				if( this._CreditLimitForeign != value )
				{
                    try
                    {
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
						throw new HuxleyDataException(ExceptionCodes.AmountOutOfRange, ex);
                    }
					this.SendPropertyChanging();
					this._CreditLimitForeign = value;
					this.SendPropertyChanged( "CreditLimitForeign" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// The Term setter writes this field directly, keeping it equal to the assigned term's
		/// RealId.
		/// </summary>
		private int _TermsId;

		[MappedAttribute]
		[Column("TermsId")]
		public int TermsId
		{
			get
			{
				 return this._TermsId; 
			}
			set
			{
				if( this._TermsId != value )
				{
					this.SendPropertyChanging();
					this._TermsId = value;
					this.SendPropertyChanged( "TermsId" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Nullable key; the private Account setter writes the account's RealId here, or null when
		/// the account is cleared. The lifted != in the setter treats null and null as equal, and
		/// null and a number as different.
		/// </summary>
		private int? _ExpenseAccountId = null;

		[MappedAttribute]
		[Column("ExpenseAccountId")]
		public int? ExpenseAccountId
		{
			get
			{
				 return this._ExpenseAccountId; 
			}
			set
			{
				if( this._ExpenseAccountId != value )
				{
					this.SendPropertyChanging();
					this._ExpenseAccountId = value;
					this.SendPropertyChanged( "ExpenseAccountId" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// PurchaseCommentId reads and writes this same column; the Comment setter also writes it
		/// directly.
		/// </summary>
		private int? _CommentId = null;

		[MappedAttribute]
		[Column("CommentId")]
		public int? CommentId
		{
			get
			{
				 return this._CommentId; 
			}
			set
			{
				if( this._CommentId != value )
				{
					this.SendPropertyChanging();
					this._CommentId = value;
					this.SendPropertyChanged( "CommentId" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// The private ShippingMethod setter keeps this in step, and sets it to null when that
		/// navigation is cleared.
		/// </summary>
		private int? _ShippingMethodId = null;

		[MappedAttribute]
		[Column("ShippingMethodId")]
		public int? ShippingMethodId
		{
			get
			{
				 return this._ShippingMethodId; 
			}
			set
			{
				if( this._ShippingMethodId != value )
				{
					this.SendPropertyChanging();
					this._ShippingMethodId = value;
					this.SendPropertyChanged( "ShippingMethodId" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Non-nullable key; clearing the TaxCode navigation sets it to 0.
		/// </summary>
		private int _TaxCodeId;

		[MappedAttribute]
		[Column("TaxCodeId")]
		public int TaxCodeId
		{
			get
			{
				 return this._TaxCodeId; 
			}
			set
			{
				if( this._TaxCodeId != value )
				{
					this.SendPropertyChanging();
					this._TaxCodeId = value;
					this.SendPropertyChanged( "TaxCodeId" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Points at a TaxCode like TaxCodeId but is kept in step by its own FreightTaxCode
		/// navigation.
		/// </summary>
		private int _FreightTaxCodeId;

		[MappedAttribute]
		[Column("FreightTaxCodeId")]
		public int FreightTaxCodeId
		{
			get
			{
				 return this._FreightTaxCodeId; 
			}
			set
			{
				if( this._FreightTaxCodeId != value )
				{
					this.SendPropertyChanging();
					this._FreightTaxCodeId = value;
					this.SendPropertyChanged( "FreightTaxCodeId" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Null means no value; VolumeDiscountRate reads null as 0.
		/// </summary>
		private double? _VolumeDiscount = null;

		[MappedAttribute]
		[Column("VolumeDiscount")]
		public double? VolumeDiscount
		{
			get
			{
				 return this._VolumeDiscount; 
			}
			set
			{
				if( this._VolumeDiscount != value )
				{
					this.SendPropertyChanging();
					this._VolumeDiscount = value;
					this.SendPropertyChanged( "VolumeDiscount" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Same decimal(19,6) range check as BillingRate.
		/// </summary>
		private decimal _CostPerHour;

		[MappedAttribute]
		[Column("CostPerHour")]
		public decimal CostPerHour
		{
			get
			{
				 return this._CostPerHour; 
			}
			set
			{
				if( this._CostPerHour != value )
				{
                    try
                    {
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
						throw new HuxleyDataException(ExceptionCodes.AmountOutOfRange, ex);
                    }
					this.SendPropertyChanging();
					this._CostPerHour = value;
					this.SendPropertyChanged( "CostPerHour" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		
        /// <summary>
        /// Wrapper for CostPerHour, built lazily and rebuilt in OnDeserialized.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _costPerHour = null;

        IMutableAmount ISupplierBuyingDetails.CostPerHour
        {
            get
            {
                if (_costPerHour == null)
                {
                    InitializeCostPerHourAmount();
                }

                return _costPerHour;
            }
        }

        private void InitializeCostPerHourAmount()
        {
            _costPerHour = new MutableAmount(()=>this.CostPerHour, (_v)=>this.CostPerHour = _v);
        }

		/// <summary>
		/// Not a mapped column; holds the ABN value object set by the internal constructor, the ABN
		/// setter or cloning, and nothing here links it to the ABNNumber and ABNBranch columns.
		/// </summary>
		private ABNVO _abn = null;

		private string _ABNNumber;

		[MappedAttribute]
		[StringLength(255)]
		[Column("ABNNumber")]
		public string ABNNumber
		{
			get
			{
				 return this._ABNNumber; 
			}
			set
			{
				if( this._ABNNumber != value )
				{
					this.SendPropertyChanging();
					this._ABNNumber = value;
					this.SendPropertyChanged( "ABNNumber" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private string _ABNBranch;

		[MappedAttribute]
		[StringLength(255)]
		[Column("ABNBranch")]
		public string ABNBranch
		{
			get
			{
				 return this._ABNBranch; 
			}
			set
			{
				if( this._ABNBranch != value )
				{
					this.SendPropertyChanging();
					this._ABNBranch = value;
					this.SendPropertyChanged( "ABNBranch" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private string _TaxIdNumber;

		[MappedAttribute]
		[StringLength(255)]
		[Column("TaxIdNumber")]
		public string TaxIdNumber
		{
			get
			{
				 return this._TaxIdNumber; 
			}
			set
			{
				if( this._TaxIdNumber != value )
				{
					this.SendPropertyChanging();
					this._TaxIdNumber = value;
					this.SendPropertyChanged( "TaxIdNumber" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private bool _UseSupplierTaxCode;

		[MappedAttribute]
		[Column("UseSupplierTaxCode")]
		public bool UseSupplierTaxCode
		{
			get
			{
				 return this._UseSupplierTaxCode; 
			}
			set
			{
				if( this._UseSupplierTaxCode != value )
				{
					this.SendPropertyChanging();
					this._UseSupplierTaxCode = value;
					this.SendPropertyChanged( "UseSupplierTaxCode" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private string _PrintedForm;

		[MappedAttribute]
		[StringLength(255)]
		[Column("PrintedForm")]
		public string PrintedForm
		{
			get
			{
				 return this._PrintedForm; 
			}
			set
			{
				if( this._PrintedForm != value )
				{
					this.SendPropertyChanging();
					this._PrintedForm = value;
					this.SendPropertyChanged( "PrintedForm" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		private bool _IsReportable;

		[MappedAttribute]
		[Column("IsReportable")]
		public bool IsReportable
		{
			get
			{
				 return this._IsReportable; 
			}
			set
			{
				if( this._IsReportable != value )
				{
					this.SendPropertyChanging();
					this._IsReportable = value;
					this.SendPropertyChanged( "IsReportable" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Nullable bool, so the column holds three states: null, true and false.
		/// </summary>
		private bool? _TaxablePaymentsReporting = null;

		[MappedAttribute]
		[Column("TaxablePaymentsReporting")]
		public bool? TaxablePaymentsReporting
		{
			get
			{
				 return this._TaxablePaymentsReporting; 
			}
			set
			{
				if( this._TaxablePaymentsReporting != value )
				{
					this.SendPropertyChanging();
					this._TaxablePaymentsReporting = value;
					this.SendPropertyChanged( "TaxablePaymentsReporting" );
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#region Navigation Properties

		/// <summary>
		/// Per-instance services, not serialized. Any of them may be null, and then loading or
		/// change detection is simply skipped.
		/// </summary>
		[NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        [NonSerialized]
        private Account _Account = null;

		[MappedAttribute]
		private Account Account
        {
            get
            {
                // Asks the lazy loader to load the navigation by name, then passes the current
                // field to the load invoker; with no services attached it just returns the field.
                _LazyLoader?.Load( this, "Account" );
                _LoadInvoker?.Invoke( this._Account );

                return _Account;
            }
            set
            {
                // Reference comparison, so a different object with the same key still counts as a
                // change.
                if (!ReferenceEquals(_Account, value))
                {
                    SendPropertyChanging();
                    _Account = value;
                    // PropertyChanged for Account is raised before _ExpenseAccountId is updated,
                    // and the key change raises no notification of its own.
                    SendPropertyChanged("Account");

					if (value != null)
					{
						_ExpenseAccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ExpenseAccountId = default(Nullable<int>);
					}

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        } 

		/// <summary>
		/// Unlike the private navigations, this field is not marked NonSerialized.
		/// </summary>
		private Card _Card = null;

		[MappedAttribute]
		public Card Card
        {
            get
            {
                _LazyLoader?.Load( this, "Card" );
                _LoadInvoker?.Invoke( this._Card );

                return _Card;
            }
            set
            {
                var prevValue = _Card;
                // Changes only when a different object is assigned; assigning the same card again
                // leaves the collections untouched.
                if (!ReferenceEquals(_Card, value))
                {
                    SendPropertyChanging();
                    if ( prevValue != null )
                    {
                        // The old card is detached first: _Card is cleared, then this entity is
                        // removed from the old card's collection before being added to the new
                        // one's. Moving from card A to card B removes it from
                        // A.SupplierBuyingDetails, adds it to B.SupplierBuyingDetails and sets
                        // SupplierId to B's RealId.
                        _Card = null;
                        prevValue.SupplierBuyingDetails.Remove(this);
                    }
                    _Card = value;
                    if (value != null)
                    {
                        value.SupplierBuyingDetails.Add(this);

						_SupplierId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // SupplierId is non-nullable, so clearing Card sets it to 0.
                        _SupplierId = default(int);
                    }
                    // Unlike Account, PropertyChanged here is raised after both collections and
                    // the key have been updated.
                    SendPropertyChanged("Card");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        } 

		private Comment _Comment = null;

		[MappedAttribute]
		public Comment Comment
        {
            get
            {
                _LazyLoader?.Load( this, "Comment" );
                _LoadInvoker?.Invoke( this._Comment );

                return _Comment;
            }
            set
            {
                // Same detach-then-attach sequence as Card; clearing sets CommentId to null
                // because that key is nullable.
                var prevValue = _Comment;
                if (!ReferenceEquals(_Comment, value))
                {
                    SendPropertyChanging();
                    if ( prevValue != null )
                    {
                        _Comment = null;
                        prevValue.SupplierBuyingDetails.Remove(this);
                    }
                    _Comment = value;
                    if (value != null)
                    {
                        value.SupplierBuyingDetails.Add(this);

						_CommentId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CommentId = default(Nullable<int>);
                    }
                    SendPropertyChanged("Comment");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        } 

        [NonSerialized]
		private ShippingMethod _ShippingMethod = null;

		/// <summary>
		/// Private navigation handled like Account: no collection upkeep, and only the key field
		/// follows the assigned object.
		/// </summary>
		[MappedAttribute]
		private ShippingMethod ShippingMethod
        {
            get
            {
                _LazyLoader?.Load( this, "ShippingMethod" );
                _LoadInvoker?.Invoke( this._ShippingMethod );

                return _ShippingMethod;
            }
            set
            {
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
					{
						_ShippingMethodId = default(Nullable<int>);
					}

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        } 

        [NonSerialized]
		private TaxCode _TaxCode = null;

		/// <summary>
		/// Private navigation for TaxCodeId; clearing it sets the key to 0.
		/// </summary>
		[MappedAttribute]
		private TaxCode TaxCode
        {
            get
            {
                _LazyLoader?.Load( this, "TaxCode" );
                _LoadInvoker?.Invoke( this._TaxCode );

                return _TaxCode;
            }
            set
            {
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
					{
						_TaxCodeId = default(int);
					}

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        } 

        [NonSerialized]
		private TaxCode _FreightTaxCode = null;

		/// <summary>
		/// Second TaxCode navigation, with its own key field separate from TaxCode.
		/// </summary>
		[MappedAttribute]
		private TaxCode FreightTaxCode
        {
            get
            {
                _LazyLoader?.Load( this, "FreightTaxCode" );
                _LoadInvoker?.Invoke( this._FreightTaxCode );

                return _FreightTaxCode;
            }
            set
            {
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
					{
						_FreightTaxCodeId = default(int);
					}

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        } 

		private Term _Term = null;

		[MappedAttribute]
		public Term Term
        {
            get
            {
                _LazyLoader?.Load( this, "Term" );
                _LoadInvoker?.Invoke( this._Term );

                return _Term;
            }
            set
            {
                // Same detach-then-attach sequence as Card, with TermsId set from the new term or
                // reset to 0.
                var prevValue = _Term;
                if (!ReferenceEquals(_Term, value))
                {
                    SendPropertyChanging();
                    if ( prevValue != null )
                    {
                        _Term = null;
                        prevValue.SupplierBuyingDetails.Remove(this);
                    }
                    _Term = value;
                    if (value != null)
                    {
                        value.SupplierBuyingDetails.Add(this);

						_TermsId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _TermsId = default(int);
                    }
                    SendPropertyChanged("Term");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        } 

		#endregion

		#region Constructors

        /// <summary>
        /// Every constructor that chains here subscribes OnPropertyChangedEvent to this instance's
        /// own PropertyChanged event.
        /// </summary>
        public SupplierBuyingDetails()
        {
            OnCreated();
        }

        /// <summary>
        /// Services passed here stay in place, because SetServices fills only slots that are still
        /// null.
        /// </summary>
        public SupplierBuyingDetails(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        private void OnCreated()
        {
            PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
        }

		#endregion

		#region Event Handling
		#region Delegates and Events
		
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
		
        /// <summary>
        /// One shared instance with an empty property name is used for every PropertyChanging
        /// event, so handlers are not told which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
		#endregion
		#region Methods

        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread cannot cause a null call between the check and the invoke.
            var _event = PropertyChanging;
            if (_event != null)
            {
                _event(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            var _event = PropertyChanged;
            if (_event != null)
            {
                _event(this, new PropertyChangedEventArgs(propertyName));
            }
        }
		
        /// <summary>
        /// Each factory is called only when its slot is still null, so repeated calls keep the
        /// services already attached and do not invoke those factories.
        /// </summary>
        void IEntityServices.SetServices(
			Func<ILazyLoader> lazyLoader, 
			Func<ILoadInvoker> loadInvoker, 
			Func<IForceDetectChanges> forceDetectChanges 
			)
        {
            if (this._LazyLoader == null)
            {
                this._LazyLoader = lazyLoader();
            }
            if ( this._LoadInvoker == null )
            {
                this._LoadInvoker = loadInvoker();
            }
            if ( this._ForceDetectChanges == null )
            {
                this._ForceDetectChanges = forceDetectChanges();
            }
        }

        /// <summary>
        /// Afterwards navigation getters skip loading and setters skip change detection until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if ( this._ForceDetectChanges != null )
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }        
        
        /// <summary>
        /// Writes the field directly, so no events are raised and change detection is not forced.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
			this._RecordID = 0;
        }
		#endregion
		#endregion

        /// <summary>
        /// Credit terms value object owned by this instance; it is not a mapped column and only the
        /// copy constructor replaces it.
        /// </summary>
        private readonly TermVO _creditTerms = new TermVO();

        /// <summary>
        /// Does not chain to the parameterless constructor, so OnCreated does not run and
        /// OnPropertyChangedEvent is not subscribed for instances built this way.
        /// </summary>
        internal SupplierBuyingDetails(ABNVO abn)
        {
            _abn = abn;
        }
		
        /// <summary>
        /// Returns the same value as RecordID and the RealId interface member.
        /// </summary>
        public override int Id
        {
            get { return RecordID; }
        }

        /// <summary>
        /// Delegates to the protected copy constructor, which returns a separate instance.
        /// </summary>
        public ISAPISupplierBuyingDetails Clone()
        {
            return new SupplierBuyingDetails(this);
        }

        protected SupplierBuyingDetails(SupplierBuyingDetails other) : this()
        {
			CopyEntity(other);
            // Credit terms, Term and ABN each get their own clone, so the copy holds different
            // instances of these objects from the source.
            _creditTerms = ((TermVO)other.CreditTerms).Clone();

            // Reading other.Term goes through its getter and may run the source's lazy loader.
            // Assigning through this.Term adds the copy to the cloned term's collection and sets
            // TermsId from its RealId.
            if (other.Term != null)
            {
                this.Term = other.Term.Clone();
            }

            if (other.ABN != null)
            {
                _abn = ((ABNVO)other.ABN).Clone();
            }
        }

        #region ISAPIBuyingDetails

        /// <summary>
        /// The cast does not check that the stored int matches a defined enum member; unknown
        /// values pass through unchanged.
        /// </summary>
        [MapPropertyFrom("PurchaseLayoutType")]
        public PurchaseLayoutType PurchaseLayout
        {
            get { return (PurchaseLayoutType)this.PurchaseLayoutType; }
            set { this.PurchaseLayoutType = (int)value; }
        }

        [MapPropertyFrom("DeliveryType")]
        public DocumentAction PurchaseDelivery
        {
            get { return (DocumentAction)this.DeliveryType; }
            set { this.DeliveryType = (int)value; }
        }

        #endregion

        #region ISupplierBuyingDetails implementation

        public IABN ABN
        {
            get { return _abn; }
            // The value is cast to ABNVO, so assigning any other IABN implementation throws
            // InvalidCastException.
            internal set { _abn = (ABNVO) value; }
        }

        public ITerm CreditTerms
        {
            get { return _creditTerms; }
        }

        [MapPropertyFrom("VolumeDiscount")]
        public double VolumeDiscountRate
        {
            // A null column reads as 0, and writing 0 stores 0 rather than null, so after
            // VolumeDiscountRate = 0 the column is no longer null.
            get { return this.VolumeDiscount.HasValue ? this.VolumeDiscount.Value : 0; }
            set { this.VolumeDiscount = value; }
        }

        [MapPropertyFrom("CommentId")]
        public int? PurchaseCommentId
        {
            get { return this.CommentId; }
            set { this.CommentId = value; }
        }

        /// <summary>
        /// Rebuilds all three amount wrappers at once because their fields are skipped by
        /// serialization; the getters would otherwise build each on first use.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeBillingRateAmount();
            InitializeCostPerHourAmount();
            InitializeCreditLimitAmount();
        }

        /// <summary>
        /// Builds an entity from one flat dynamic row whose members carry the SupplierBuyingDetails
        /// prefix. The initializer writes backing fields directly, so no events fire, no range
        /// check runs and change detection is not forced. Conversions from dynamic members are
        /// bound at run time, so a member of an incompatible type throws at that point.
        /// </summary>
        internal static SupplierBuyingDetails CreateFromDynamic(dynamic dynObj, Card card)
        {
			// The parameterless constructor runs first, so OnCreated subscribes the handler before
			// the fields are filled; the Term is built from the same row.
			var entity = new SupplierBuyingDetails 
			{
				_RecordID = dynObj.SupplierBuyingDetailsRecordID,
				_ChangeCtr = dynObj.SupplierBuyingDetailsChangeCtr,
				_SupplierId = dynObj.SupplierBuyingDetailsSupplierId,
				_PurchaseLayoutType = dynObj.SupplierBuyingDetailsPurchaseLayoutType,
				_DeliveryType = dynObj.SupplierBuyingDetailsDeliveryType,
				_Memo = dynObj.SupplierBuyingDetailsMemo,
				_BillingRate = dynObj.SupplierBuyingDetailsBillingRate,
				_ABNNumber = dynObj.SupplierBuyingDetailsABNNumber,
				_ABNBranch = dynObj.SupplierBuyingDetailsABNBranch,
				_TaxIdNumber = dynObj.SupplierBuyingDetailsTaxIdNumber,
				_UseSupplierTaxCode = dynObj.SupplierBuyingDetailsUseSupplierTaxCode,
				_CreditLimit = dynObj.SupplierBuyingDetailsCreditLimit,
				_CreditLimitForeign = dynObj.SupplierBuyingDetailsCreditLimitForeign,
				_TermsId = dynObj.SupplierBuyingDetailsTermsId,
				_ExpenseAccountId = dynObj.SupplierBuyingDetailsExpenseAccountId,
				_CommentId = dynObj.SupplierBuyingDetailsCommentId,
				_ShippingMethodId = dynObj.SupplierBuyingDetailsShippingMethodId,
				_TaxCodeId = dynObj.SupplierBuyingDetailsTaxCodeId,
				_FreightTaxCodeId = dynObj.SupplierBuyingDetailsFreightTaxCodeId,
				_VolumeDiscount = dynObj.SupplierBuyingDetailsVolumeDiscount,
				_CostPerHour = dynObj.SupplierBuyingDetailsCostPerHour,
				_PrintedForm = dynObj.SupplierBuyingDetailsPrintedForm,
				_TaxablePaymentsReporting = dynObj.SupplierBuyingDetailsTaxablePaymentsReporting,
				_Term = Term.CreateFromDynamic(dynObj),
			};
			// The card is attached by field only: the entity is not added to
			// card.SupplierBuyingDetails, and SupplierId keeps the value read from the row.
			entity._Card = card;
			return entity;
		}

        #endregion
    }
}

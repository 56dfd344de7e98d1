/*
 * Holds one tax transaction component row, mapped to the TaxTransactionComponent table, with local
 * and foreign amounts, a rate, a threshold and links to a tax code, a parent tax transaction and a
 * currency. Scalar setters compare the old and new values first. Decimal setters also check that
 * the value fits precision 19, scale 6. Each changing setter raises PropertyChanging, writes the
 * field, raises PropertyChanged and then calls the injected change-detection service. Navigation
 * getters give the lazy loader and load invoker a turn before returning the field, and navigation
 * setters rewrite the matching foreign-key field. The IMutableAmount views wrap delegates around
 * the decimal properties, so writes through them get the same validation and notifications.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Dynamic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Utilities;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("TaxTransactionComponent")]
	public class TaxTransactionComponent: BusinessObject, IBusinessEntity, IEntityServices, ISAPITaxTransactionComponent, ITaxTransactionComponent
	{
		#region Private Variables
		/// <summary>
		/// Backs the key; RealId and Id both return it, and ResetEntityId sets it back to 0 without
		/// raising events.
		/// </summary>
		protected Int32 _RecordID;
		/// <summary>
		/// Arrays compare by reference here, so assigning a new array with identical bytes still
		/// counts as a change.
		/// </summary>
		private Byte[] _ChangeCtr;
		/// <summary>
		/// Discriminator, set to 1 by the default constructor; the public Type setter can never
		/// change it.
		/// </summary>
		protected Int32 _Type;
		private Int32 _TaxTransactionId;
		private Int32 _TaxCodeId;
		private Decimal _Amount;
		private Decimal _AmountForeign;
		/// <summary>
		/// Null means no foreign currency; clearing Currency sets it back to null, not 0.
		/// </summary>
		private Nullable<Int32> _ForeignCurrencyId;
		private Double _Rate;
		private Decimal _Threshold;
		private Decimal _ThresholdForeign;
		private Decimal _CalculatedTaxAmount;
		private Decimal _TaxBasisAmount;
		private Decimal _TaxBasisAmountForeign;
		private Decimal _CalculatedTaxAmountForeign;
		[NonSerialized]
		private TaxCode _TaxCode;
		private TaxTransaction _TaxTransaction;
		[NonSerialized]
		private Currency _Currency;
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		[NonSerialized]
		private IMutableAmount _amount;
		[NonSerialized]
		private IMutableAmount _thresholdAmount;
		[NonSerialized]
		private IMutableAmount _calculatedTaxAmount;
		[NonSerialized]
		private IMutableAmount _taxBasisAmount;
		/// <summary>
		/// Lists the type id values 1 to 6; this class always gives its own instances type 1.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> TaxTransactionComponent_TypeIds = new List<int> { 1, 2, 3, 4, 5, 6 };
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// raise, so handlers cannot tell which property is about to change.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Carried over by Copy and replaced by SetAggregateRoot.
		/// </summary>
		private IMultiCurrencyEnabled _aggregateRoot;

		#endregion Private Variables
		/// <summary>
		/// _Amount is already 0 here, so the Amount setter's equality check makes this assignment
		/// raise no events and run no validation.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += OnPropertyChangedEvent;
			this.Amount = decimal.Zero;
		}

		/// <summary>
		/// Fields are initialised before OnCreated, so the handler subscription is the last step of
		/// construction.
		/// </summary>
		public TaxTransactionComponent() 
		{
			this._TaxCode = default(TaxCode) ;
			this._TaxTransaction = default(TaxTransaction) ;
			this._Currency = default(Currency) ;
			_Type = 0x1;
			OnCreated();
		}

		#region Lazy Loading Constructor
		/// <summary>
		/// _ForceDetectChanges stays null after this constructor, so setters run no change
		/// detection until SetServices supplies it.
		/// </summary>
		public TaxTransactionComponent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			:this()
		{
			this._LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion Lazy Loading Constructor

		#region Public Properties
		[Mapped]
		[Key]
		[Column("RecordID")]
		public Int32 RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// Unchanged values return early, so repeated assignments raise no events and
				// trigger no change detection.
				if (_RecordID != value)
				{
					// Order matters: PropertyChanging fires before the field is written,
					// PropertyChanged fires after it, and change detection runs last.
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("Type")]
		public Int32 Type
		{
			get
			{
				return _Type;
			}
			set
			{
				// Only the current value is accepted. For example, assigning 1 to a
				// default-constructed instance does nothing, while assigning 2 throws DP03000010.
				if (_Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.DP03000010,"Invalid Discriminator Value", value);
                }
			}
		}


		[Mapped]
		[Column("TaxTransactionId")]
		public Int32 TaxTransactionId
		{
			get
			{
				return _TaxTransactionId;
			}
			set
			{
				if (_TaxTransactionId != value)
				{
					SendPropertyChanging();
					_TaxTransactionId = value;
					SendPropertyChanged("TaxTransactionId");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("TaxCodeId")]
		public Int32 TaxCodeId
		{
			get
			{
				return _TaxCodeId;
			}
			set
			{
				if (_TaxCodeId != value)
				{
					SendPropertyChanging();
					_TaxCodeId = value;
					SendPropertyChanged("TaxCodeId");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("Amount")]
		public Decimal Amount
		{
			get
			{
				return _Amount;
			}
			set
			{
				if (_Amount != value)
				{
                    try
                    {
	                    // Used only as a check, and the result is discarded. Precision 19 with
	                    // scale 6 leaves 13 integer digits, so a value of 10^13 fails. The
	                    // original decimal, not the converted one, is what gets stored.
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        // The caught exception is passed into DP03000012, so callers see one error
                        // code for every out-of-range amount.
                        throw new HuxleyDataException(ExceptionCodes.DP03000012, e);
                    }
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("AmountForeign")]
		public Decimal AmountForeign
		{
			get
			{
				return _AmountForeign;
			}
			set
			{
				if (_AmountForeign != value)
				{
                    try
                    {
	                    // Same range check as Amount. A failure throws before any event fires, so
	                    // the field and listeners are left untouched.
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DP03000012, e);
                    }
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged("AmountForeign");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("ForeignCurrencyId")]
		public Nullable<Int32> ForeignCurrencyId
		{
			get
			{
				return _ForeignCurrencyId;
			}
			set
			{
				// Nullable comparison: null and 0 differ, so setting 0 when the value is null
				// raises both events.
				if (_ForeignCurrencyId != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyId = value;
					SendPropertyChanged("ForeignCurrencyId");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("Rate")]
		public Double Rate
		{
			get
			{
				return _Rate;
			}
			set
			{
				// Rate is a double and gets no precision check. Because NaN never equals itself,
				// assigning NaN always counts as a change.
				if (_Rate != value)
				{
					SendPropertyChanging();
					_Rate = value;
					SendPropertyChanged("Rate");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("Threshold")]
		public Decimal Threshold
		{
			get
			{
				return _Threshold;
			}
			set
			{
				if (_Threshold != value)
				{
                    try
                    {
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DP03000012, e);
                    }
					SendPropertyChanging();
					_Threshold = value;
					SendPropertyChanged("Threshold");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("ThresholdForeign")]
		public Decimal ThresholdForeign
		{
			get
			{
				return _ThresholdForeign;
			}
			set
			{
				if (_ThresholdForeign != value)
				{
                    try
                    {
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DP03000012, e);
                    }
					SendPropertyChanging();
					_ThresholdForeign = value;
					SendPropertyChanged("ThresholdForeign");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("CalculatedTaxAmount")]
		public Decimal CalculatedTaxAmount
		{
			get
			{
				return _CalculatedTaxAmount;
			}
			set
			{
				if (_CalculatedTaxAmount != value)
				{
                    try
                    {
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DP03000012, e);
                    }
					SendPropertyChanging();
					_CalculatedTaxAmount = value;
					SendPropertyChanged("CalculatedTaxAmount");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("TaxBasisAmount")]
		public Decimal TaxBasisAmount
		{
			get
			{
				return _TaxBasisAmount;
			}
			set
			{
				if (_TaxBasisAmount != value)
				{
                    try
                    {
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DP03000012, e);
                    }
					SendPropertyChanging();
					_TaxBasisAmount = value;
					SendPropertyChanged("TaxBasisAmount");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("TaxBasisAmountForeign")]
		public Decimal TaxBasisAmountForeign
		{
			get
			{
				return _TaxBasisAmountForeign;
			}
			set
			{
				if (_TaxBasisAmountForeign != value)
				{
                    try
                    {
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DP03000012, e);
                    }
					SendPropertyChanging();
					_TaxBasisAmountForeign = value;
					SendPropertyChanged("TaxBasisAmountForeign");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		[Column("CalculatedTaxAmountForeign")]
		public Decimal CalculatedTaxAmountForeign
		{
			get
			{
				return _CalculatedTaxAmountForeign;
			}
			set
			{
				if (_CalculatedTaxAmountForeign != value)
				{
                    try
                    {
	                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DP03000012, e);
                    }
					SendPropertyChanging();
					_CalculatedTaxAmountForeign = value;
					SendPropertyChanged("CalculatedTaxAmountForeign");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		private TaxCode TaxCode
		{
			get
			{
				// Each read lets the lazy loader fill _TaxCode, if one is attached, and hands the
				// current value to the load invoker before returning it.
				_LazyLoader?.Load(this, nameof(TaxCode));
				_LoadInvoker?.Invoke(_TaxCode);
				return _TaxCode;
			}
			set
			{
				if (!object.ReferenceEquals(_TaxCode, value))
				{
					SendPropertyChanging();
					_TaxCode = value;
					SendPropertyChanged("TaxCode");
					if (value != null)
					{
						// The key comes from the related entity's RealId and is written straight
						// to the field, so only the TaxCode event fires, not TaxCodeId.
						_TaxCodeId = 
							((IEntityServices)value).RealId;
					}
					else
					{
						_TaxCodeId = 0;
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		public TaxTransaction TaxTransaction
		{
			get
			{
				_LazyLoader?.Load(this, nameof(TaxTransaction));
				_LoadInvoker?.Invoke(_TaxTransaction);
				return _TaxTransaction;
			}
			set
			{
				// Keeps both sides of the link consistent. Moving a component from parent A to
				// parent B removes it from A's collection, adds it to B's, and sets
				// _TaxTransactionId to B's RealId.
				TaxTransaction oldValueTaxTransaction = _TaxTransaction;

				if (!object.ReferenceEquals(oldValueTaxTransaction, value))
				{
					SendPropertyChanging();
					if (oldValueTaxTransaction != null)
					{
						// The field is cleared before Remove runs, so while it is being removed
						// this component no longer points at the old parent.
						_TaxTransaction = null;
						oldValueTaxTransaction.TaxTransactionComponent.Remove(this);
					}
					_TaxTransaction = value;
					if (value != null)
					{
						value.TaxTransactionComponent.Add(this);
						_TaxTransactionId = 
							((IEntityServices)value).RealId;
					}
					else
					{
						_TaxTransactionId = 0;
					}
					// Unlike TaxCode and Currency, PropertyChanged here fires only after both
					// collections and the key have been updated.
					SendPropertyChanged("TaxTransaction");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		private Currency Currency
		{
			get
			{
				_LazyLoader?.Load(this, nameof(Currency));
				_LoadInvoker?.Invoke(_Currency);
				return _Currency;
			}
			set
			{
				if (!object.ReferenceEquals(_Currency, value))
				{
					SendPropertyChanging();
					_Currency = value;
					SendPropertyChanged("Currency");
					if (value != null)
					{
						// Currency writes ForeignCurrencyId directly. Clearing the currency sets
						// the id to null rather than 0.
						_ForeignCurrencyId = 
							((IEntityServices)value).RealId;
					}
					else
					{
						_ForeignCurrencyId = default(Int32?);
					}
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		#endregion Public Properties

		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}


		#region Interface Implementation

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Passes the shared empty-name event args, so no allocation happens per change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// The factories are called only when the service field is empty. Services supplied by the
		/// constructor are kept, and a second call changes nothing.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			this._LazyLoader ??= lazyLoader();
			this._LoadInvoker ??= loadInvoker();
			this._ForceDetectChanges ??= forceDetectChanges();
		}

		/// <summary>
		/// After this, navigation getters return their fields without loading, and setters skip
		/// change detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		/// <summary>
		/// Does nothing when no change-detection service has been set.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			this._ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		#endregion Interface Implementation

		/// <summary>
		/// The base Id is just the record key, so it stays 0 until a key is assigned.
		/// </summary>
		public override int Id => RecordID;

		/// <summary>
		/// Negates the six amounts through their setters, so each nonzero value raises its own
		/// events; for example, an Amount of 100.50 becomes -100.50. Zero values, Rate, Threshold
		/// and ThresholdForeign are left unchanged.
		/// </summary>
		public void Reverse()
		{
			this.Amount = -this.Amount;
			this.CalculatedTaxAmount = -this.CalculatedTaxAmount;
			this.TaxBasisAmount = -this.TaxBasisAmount;
			this.AmountForeign = -this.AmountForeign;
			this.CalculatedTaxAmountForeign = -this.CalculatedTaxAmountForeign;
			this.TaxBasisAmountForeign = -this.TaxBasisAmountForeign;
		}

		/// <summary>
		/// The aggregate root is copied first, then CopyEntity copies the entity data from the
		/// source.
		/// </summary>
		protected void Copy(TaxTransactionComponent other)
		{
			_aggregateRoot = other._aggregateRoot;
			this.CopyEntity(other);
		}

		/// <summary>
		/// Chaining to this() subscribes the PropertyChanged handler and sets type 1 before any
		/// data is copied in.
		/// </summary>
		protected TaxTransactionComponent(TaxTransactionComponent other): this()
		{
			this.Copy(other);
		}

		public virtual ISAPITaxTransactionComponent Clone()
		{
			return new TaxTransactionComponent(this);
		}

		/// <summary>
		/// Unlike Clone, copies only the value-type fields into a new instance.
		/// </summary>
		public virtual ISAPITaxTransactionComponent Duplicate()
		{
			// The new instance goes through the default constructor, so it has type 1 and its
			// handler before values are copied.
			var instance = new TaxTransactionComponent();
			LinqEntityCopier.CopyValueTypes(instance, this, false);
			return instance;
		}

		#region IAPI
		/// <summary>
		/// Each read builds a new wrapper, so two reads return different objects over the same
		/// Amount property. Writes go through the setter's range check and events.
		/// </summary>
		IMutableAmount ITaxTransactionComponent.Amount
		{
			get
			{
				InitializeAmount();
				return _amount;
			}
		}

		private void InitializeAmount()
		{
			// The delegates read and write through the public property, never the field.
			_amount = new MutableAmount(() => Amount, _v => Amount = _v);
		}
		#endregion IAPI

		#region IAPI
		IMutableAmount ITaxTransactionComponent.Threshold
		{
			get
			{
				InitializeThresholdAmount();
				return _thresholdAmount;
			}
		}

		private void InitializeThresholdAmount()
		{
			// Same pattern as InitializeAmount, but over Threshold.
			_thresholdAmount = new MutableAmount(() => Threshold, _v => Threshold = _v);
		}
		#endregion IAPI

		#region IAPI
		IMutableAmount ITaxTransactionComponent.TaxBasisAmount
		{
			get
			{
				InitializeTaxBasisAmount();
				return _taxBasisAmount;
			}
		}

		private void InitializeTaxBasisAmount()
		{
			// Same pattern, over TaxBasisAmount.
			_taxBasisAmount = new MutableAmount(() => TaxBasisAmount, _v => TaxBasisAmount = _v);
		}
		#endregion IAPI

		#region IAPI
		/// <summary>
		/// Exposed through ISAPITaxTransactionComponent, while the other three wrappers come from
		/// ITaxTransactionComponent.
		/// </summary>
		IMutableAmount ISAPITaxTransactionComponent.CalculatedTaxAmount
		{
			get
			{
				InitializeCalculatedTaxAmount();
				return _calculatedTaxAmount;
			}
		}

		private void InitializeCalculatedTaxAmount()
		{
			// Writes through the delegate get the CalculatedTaxAmount range check.
			_calculatedTaxAmount = new MutableAmount(() => CalculatedTaxAmount, _v => CalculatedTaxAmount = _v);
		}
		#endregion IAPI

		/// <summary>
		/// For internal use only.
		/// </summary>
		/// <param name="parent">The aggregate root.</param>
		public void SetAggregateRoot(IMultiCurrencyEnabled parent)
		{
			// Only the Amount wrapper is cleared; the interface getter rebuilds it on its next
			// read.
			_amount = null;
			_aggregateRoot = parent;
		}

		/// <summary>
		/// The wrapper fields are NonSerialized and come back null, so all four are rebuilt after
		/// deserialization.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			this.InitializeAmount();
			this.InitializeCalculatedTaxAmount();
			this.InitializeTaxBasisAmount();
			this.InitializeThresholdAmount();
		}

		internal static void CreateFromDynamic(TaxTransactionComponent newtaxTransactionComponent, dynamic taxTransactionComponent)
		{
			// Values are written straight to the fields, so this skips the precision checks, the
			// Type guard and all change notifications. The dynamic source must supply values
			// convertible to each field's type, or the runtime binder throws.
			newtaxTransactionComponent._Type = taxTransactionComponent.Type;
			newtaxTransactionComponent._RecordID = taxTransactionComponent.RecordID;
			newtaxTransactionComponent._ChangeCtr = taxTransactionComponent.ChangeCtr;
			newtaxTransactionComponent._TaxTransactionId = taxTransactionComponent.TaxTransactionId;
			newtaxTransactionComponent._TaxCodeId = taxTransactionComponent.TaxCodeId;
			newtaxTransactionComponent._Amount = taxTransactionComponent.Amount;
			newtaxTransactionComponent._AmountForeign = taxTransactionComponent.AmountForeign;
			newtaxTransactionComponent._ForeignCurrencyId = taxTransactionComponent.ForeignCurrencyId;
			newtaxTransactionComponent._Rate = taxTransactionComponent.Rate;
			newtaxTransactionComponent._Threshold = taxTransactionComponent.Threshold;
			newtaxTransactionComponent._ThresholdForeign = taxTransactionComponent.ThresholdForeign;
			newtaxTransactionComponent._CalculatedTaxAmount = taxTransactionComponent.CalculatedTaxAmount;
			newtaxTransactionComponent._TaxBasisAmount = taxTransactionComponent.TaxBasisAmount;
			newtaxTransactionComponent._TaxBasisAmountForeign = taxTransactionComponent.TaxBasisAmountForeign;
			// Only the scalar fields are filled. TaxCode, TaxTransaction and Currency keep
			// whatever values the instance already had.
			newtaxTransactionComponent._CalculatedTaxAmountForeign = taxTransactionComponent.CalculatedTaxAmountForeign;
		}
	}
}

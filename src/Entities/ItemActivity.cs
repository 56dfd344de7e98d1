/*
 * Represents one item's yearly activity row as an Entity Framework Core entity: an amount balance
 * and a quantity balance, plus thirteen per-period amounts and thirteen per-period quantities,
 * each in its own column. Every mapped setter skips unchanged values and, for decimals,
 * range-checks against a 19,3 SQL decimal. It then raises PropertyChanging and PropertyChanged and
 * asks the injected change-detection service to rescan. The Item navigation keeps both ends of the
 * link in step, updating the Item's ItemActivity collection and the ItemId foreign key together.
 * Two nested indexers map zero-based period numbers onto the numbered properties, so the add and
 * total helpers reach every period through the same checked setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.API;
using S = VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Mapped to the ItemActivity table. Besides the base business object, it exposes itself
	/// through IBusinessEntity and the services-layer ISAPIItemActivity interface, which is the
	/// type Clone returns.
	/// </summary>
	[Serializable]
	[System.ComponentModel.DataAnnotations.Schema.Table("ItemActivity")]
	public class ItemActivity : BusinessObject, IBusinessEntity, S.ISAPIItemActivity
	{
		#region Fields
		
	
        /// <summary>
        /// Primary key value. RealId and ResetEntityId read or write it directly, bypassing the
        /// property setter and its change notifications.
        /// </summary>
        private int _RecordID;
        /// <summary>
        /// Foreign key to the owning Item. The Item setter writes this field directly, so assigning
        /// Item does not raise a separate ItemId change event.
        /// </summary>
        private int _ItemId;
		/// <summary>
		/// Row-version bytes. The setter compares them by reference, so a new array with the same
		/// bytes still counts as a change.
		/// </summary>
		private byte[] _ChangeCtr;

		/// <summary>
		/// Plain 16-bit value with no range check, unlike the decimal fields below.
		/// </summary>
		private Int16 _YearIndex;
		/// <summary>
		/// Balance and QtyBalance are separate stored columns. Nothing here recomputes them from
		/// the period fields, and TotalAmount and TotalQuantity do not read them.
		/// </summary>
		private Decimal _Balance;
		private Decimal _QtyBalance;
		/// <summary>
		/// Thirteen amount buckets. PeriodIndexer maps index 0 to Period1 through index 12 to
		/// Period13.
		/// </summary>
		private Decimal _Period1;
		private Decimal _Period2;
		private Decimal _Period3;
		private Decimal _Period4;
		private Decimal _Period5;
		private Decimal _Period6;
		private Decimal _Period7;
		private Decimal _Period8;
		private Decimal _Period9;
		private Decimal _Period10;
		private Decimal _Period11;
		private Decimal _Period12;
		private Decimal _Period13;
		/// <summary>
		/// Quantity counterparts of the amount buckets, reached through PeriodIndexerQty with the
		/// same zero-based mapping.
		/// </summary>
		private Decimal _Period1Qty;
		private Decimal _Period2Qty;
		private Decimal _Period3Qty;
		private Decimal _Period4Qty;
		private Decimal _Period5Qty;
		private Decimal _Period6Qty;
		private Decimal _Period7Qty;
		private Decimal _Period8Qty;
		private Decimal _Period9Qty;
		private Decimal _Period10Qty;
		private Decimal _Period11Qty;
		private Decimal _Period12Qty;
		private Decimal _Period13Qty;
		
		/// <summary>
		/// Backing field for the Item navigation. The getter reads it only after the lazy loader,
		/// if any, has had a chance to fill it.
		/// </summary>
		private Item _Item;
		
		/// <summary>
		/// Injected services are excluded from serialization, so a deserialized copy has none until
		/// SetServices supplies them. Until then, loading and change detection are skipped.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion

		#region Constructors
		/// <summary>
		/// Shared setup that every constructor must reach. It subscribes the entity's own
		/// PropertyChanged handler and builds the two period indexers; without this, Period and
		/// PeriodQty would be null and the add and total helpers would fail.
		/// </summary>
		private void OnCreated()
		{
            this.PropertyChanged += this.OnPropertyChangedEvent;
			_setablePeriodIndexer = new PeriodIndexer(this);
			_setablePeriodIndexerQty = new PeriodIndexerQty(this);
		}

		/// <summary>
		/// Parameterless constructor, starting with no linked Item and no injected services.
		/// </summary>
		public ItemActivity()
		{
			this._Item = default(Item);
			
			this.OnCreated();
		}

		/// <summary>
		/// Receives a lazy loader and a load invoker at construction. The change-detection service
		/// is not supplied here and stays null until SetServices runs. Chaining to this() keeps the
		/// OnCreated setup.
		/// </summary>
		public ItemActivity(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;	
		}
		#endregion
		#region Properties

		

		/// <summary>
		/// Key column. Like every mapped setter here, it does nothing when the value is unchanged.
		/// Otherwise it raises PropertyChanging before the write so listeners can still read the
		/// old value, raises PropertyChanged after, then asks the change-detection service to
		/// rescan.
		/// </summary>
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"RecordID")]
		public int RecordID
		{
            get { return _RecordID; }
            set
            { 
                if (_RecordID != value)
			    {
				    this.SendPropertyChanging();
					_RecordID = value;
		            this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
      		/// <summary>
      		/// Setting the key directly does not touch the Item navigation; only the Item setter
      		/// keeps key and navigation in step.
      		/// </summary>
      		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"ItemId")]
		public int ItemId
		{
            get { return _ItemId; }
            set
            { 
                if (_ItemId != value)
			    {
				    this.SendPropertyChanging();
					    _ItemId = value;
		            this.SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		/// <summary>
		/// Marked as a Timestamp, which Entity Framework Core treats as a database-generated row
		/// version used as a concurrency token.
		/// </summary>
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column(@"ChangeCtr")]
		public byte[] ChangeCtr
		{
            get { return _ChangeCtr; }
            set
            { 
                // Reference comparison: only a different array instance passes, whatever its
                // contents.
                if (_ChangeCtr != value)
			    {
					this.SendPropertyChanging();
					    _ChangeCtr = value;
		            this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"YearIndex")]
		public Int16 YearIndex
		{
            get { return _YearIndex; }
            set
            { 
                if (_YearIndex != value)
			    {
					this.SendPropertyChanging();
					    _YearIndex = value;
		            this.SendPropertyChanged("YearIndex");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Balance")]
		public Decimal Balance
		{
            get { return _Balance; }
            set
            { 
                if (_Balance != value)
			    {
				    try
				    {
						// Range check only: the converted SqlDecimal is discarded, and the field
						// keeps the value as given. Precision 19 with scale 3 leaves 16 digits
						// before the point, so a value such as 12345678901234567 (17 digits)
						// cannot fit and throws.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    // Any conversion failure is rethrown as HuxleyDataException with the
					    // InvalidNumeric code, wrapping the original. Because this happens before
					    // SendPropertyChanging, a rejected value leaves both the field and the
					    // listeners untouched.
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Balance = value;
		            this.SendPropertyChanged("Balance");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		/// <summary>
		/// Same range check and notification order as Balance.
		/// </summary>
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"QtyBalance")]
		public Decimal QtyBalance
		{
            get { return _QtyBalance; }
            set
            { 
                if (_QtyBalance != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _QtyBalance = value;
		            this.SendPropertyChanged("QtyBalance");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		/// <summary>
		/// Period1 through Period13 all follow the Balance setter exactly. Each is reachable both
		/// by name and through Period[n - 1].
		/// </summary>
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period1")]
		public Decimal Period1
		{
            get { return _Period1; }
            set
            { 
                if (_Period1 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period1 = value;
		            this.SendPropertyChanged("Period1");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period2")]
		public Decimal Period2
		{
            get { return _Period2; }
            set
            { 
                if (_Period2 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period2 = value;
		            this.SendPropertyChanged("Period2");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period3")]
		public Decimal Period3
		{
            get { return _Period3; }
            set
            { 
                if (_Period3 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period3 = value;
		            this.SendPropertyChanged("Period3");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period4")]
		public Decimal Period4
		{
            get { return _Period4; }
            set
            { 
                if (_Period4 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period4 = value;
		            this.SendPropertyChanged("Period4");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period5")]
		public Decimal Period5
		{
            get { return _Period5; }
            set
            { 
                if (_Period5 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period5 = value;
		            this.SendPropertyChanged("Period5");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period6")]
		public Decimal Period6
		{
            get { return _Period6; }
            set
            { 
                if (_Period6 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period6 = value;
		            this.SendPropertyChanged("Period6");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period7")]
		public Decimal Period7
		{
            get { return _Period7; }
            set
            { 
                if (_Period7 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period7 = value;
		            this.SendPropertyChanged("Period7");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period8")]
		public Decimal Period8
		{
            get { return _Period8; }
            set
            { 
                if (_Period8 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period8 = value;
		            this.SendPropertyChanged("Period8");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period9")]
		public Decimal Period9
		{
            get { return _Period9; }
            set
            { 
                if (_Period9 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period9 = value;
		            this.SendPropertyChanged("Period9");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period10")]
		public Decimal Period10
		{
            get { return _Period10; }
            set
            { 
                if (_Period10 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period10 = value;
		            this.SendPropertyChanged("Period10");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period11")]
		public Decimal Period11
		{
            get { return _Period11; }
            set
            { 
                if (_Period11 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period11 = value;
		            this.SendPropertyChanged("Period11");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period12")]
		public Decimal Period12
		{
            get { return _Period12; }
            set
            { 
                if (_Period12 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period12 = value;
		            this.SendPropertyChanged("Period12");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		/// <summary>
		/// Last amount bucket, at index 12. This is the highest index the indexers accept and the
		/// last one TotalAmount adds.
		/// </summary>
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period13")]
		public Decimal Period13
		{
            get { return _Period13; }
            set
            { 
                if (_Period13 != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period13 = value;
		            this.SendPropertyChanged("Period13");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		/// <summary>
		/// Quantity periods share the same 19,3 range check as the amounts. PeriodQty[0] reaches
		/// Period1Qty and PeriodQty[12] reaches Period13Qty.
		/// </summary>
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period1Qty")]
		public Decimal Period1Qty
		{
            get { return _Period1Qty; }
            set
            { 
                if (_Period1Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period1Qty = value;
		            this.SendPropertyChanged("Period1Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period2Qty")]
		public Decimal Period2Qty
		{
            get { return _Period2Qty; }
            set
            { 
                if (_Period2Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period2Qty = value;
		            this.SendPropertyChanged("Period2Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period3Qty")]
		public Decimal Period3Qty
		{
            get { return _Period3Qty; }
            set
            { 
                if (_Period3Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period3Qty = value;
		            this.SendPropertyChanged("Period3Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period4Qty")]
		public Decimal Period4Qty
		{
            get { return _Period4Qty; }
            set
            { 
                if (_Period4Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period4Qty = value;
		            this.SendPropertyChanged("Period4Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period5Qty")]
		public Decimal Period5Qty
		{
            get { return _Period5Qty; }
            set
            { 
                if (_Period5Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period5Qty = value;
		            this.SendPropertyChanged("Period5Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period6Qty")]
		public Decimal Period6Qty
		{
            get { return _Period6Qty; }
            set
            { 
                if (_Period6Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period6Qty = value;
		            this.SendPropertyChanged("Period6Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period7Qty")]
		public Decimal Period7Qty
		{
            get { return _Period7Qty; }
            set
            { 
                if (_Period7Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period7Qty = value;
		            this.SendPropertyChanged("Period7Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period8Qty")]
		public Decimal Period8Qty
		{
            get { return _Period8Qty; }
            set
            { 
                if (_Period8Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period8Qty = value;
		            this.SendPropertyChanged("Period8Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period9Qty")]
		public Decimal Period9Qty
		{
            get { return _Period9Qty; }
            set
            { 
                if (_Period9Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period9Qty = value;
		            this.SendPropertyChanged("Period9Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period10Qty")]
		public Decimal Period10Qty
		{
            get { return _Period10Qty; }
            set
            { 
                if (_Period10Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period10Qty = value;
		            this.SendPropertyChanged("Period10Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period11Qty")]
		public Decimal Period11Qty
		{
            get { return _Period11Qty; }
            set
            { 
                if (_Period11Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period11Qty = value;
		            this.SendPropertyChanged("Period11Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period12Qty")]
		public Decimal Period12Qty
		{
            get { return _Period12Qty; }
            set
            { 
                if (_Period12Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period12Qty = value;
		            this.SendPropertyChanged("Period12Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
		/// <summary>
		/// Last quantity bucket, at index 12. It is the final term TotalQuantity adds.
		/// </summary>
		[MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column(@"Period13Qty")]
		public Decimal Period13Qty
		{
            get { return _Period13Qty; }
            set
            { 
                if (_Period13Qty != value)
			    {
				    try
				    {
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
				    }
				    catch (Exception e)
				    {
					    throw new HuxleyDataException(ExceptionCodes.InvalidNumeric, e);
				    }
					this.SendPropertyChanging();
					    _Period13Qty = value;
		            this.SendPropertyChanged("Period13Qty");
                    ((IEntityServices)this).ForceDetectChanges();
			    }
            }
        }
      
       		/// <summary>
       		/// Navigation to the owning Item, kept consistent from this side. Assigning it moves
       		/// this activity between the old and new Item's ItemActivity collections and rewrites
       		/// ItemId.
       		/// </summary>
       		[MappedAttribute()]
		public Item Item
		{
            get
            {
                // If a lazy loader is present, it is asked to load the Item navigation for this
                // entity before the field is read. With no loader, the field is returned as it
                // stands, possibly null.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, nameof(Item));
                // The load invoker, when present, is handed the current Item value. It runs after
                // the lazy load, so it sees whatever reference that load produced.
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Item);
                return _Item;
            }
            set
            {
                // Reference comparison, so reassigning the same Item does nothing and raises no
                // events.
                var oldValue = this._Item;
                if (oldValue != value)
                {
                    this.SendPropertyChanging();
                    // Only a previously linked Item needs its collection updated; on a first
                    // assignment the removal step is skipped.
                    if (oldValue != null)
                    {
                        // The field is cleared before removing from the old collection, so any
                        // code reacting to that removal already sees this activity as unlinked.
                        _Item = default(Item);
                        oldValue.ItemActivity.Remove(this);
                    }
                    this._Item = value;
                    if (value != null) 
                    {
	                    // Adding to the new Item's collection and then copying its RealId into
	                    // ItemId keeps navigation and key in agreement. For example, an Item whose
	                    // RealId is 42 leaves ItemId at 42.
	                    value.ItemActivity.Add(this);
	                    _ItemId = ((IEntityServices)value).RealId;
			        }
                    else
                    {
	                    // Detaching sets the key to 0 rather than leaving the old Item's id
	                    // behind.
	                    _ItemId = 0;
                    }

		            // Raised for Item only. ItemId listeners are not notified, because the key
		            // field was written directly.
		            this.SendPropertyChanged("Item");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
		#endregion
		#region ClassSpecific

        /// <summary>
        /// Returns the raw key field without any loading, notification or change detection.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        /// <summary>
        /// One shared instance with an empty name. PropertyChanging listeners learn that something
        /// is changing but not which property, and no new args object is allocated per call.
        /// </summary>
        static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Event fields are excluded from serialization, so subscribers are not carried along with
        /// a serialized entity.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check avoids invoking an event with no subscribers. The method is virtual so
        /// derived types can add to or replace the notification.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if(PropertyChanging != null)
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// A fresh args object carries the property name, unlike the shared PropertyChanging args.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Fills only the services that are still null, so those given to the constructor are kept
        /// and each factory is invoked only when its service is missing. Calling it a second time
        /// leaves the first services in place.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// Drops all three services. Afterwards Item is returned without loading, and
        /// ForceDetectChanges does nothing until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Every mapped setter ends here. With no change-detection service set, the call is
        /// silently skipped.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if(_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the key field directly, so no PropertyChanging, PropertyChanged or change
        /// detection follows.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion
		#region Copy / Clone / Archive
		/// <summary>
		/// Copy constructor behind Clone. Chaining to this() gives the new instance its own
		/// indexers bound to itself before Copy runs.
		/// </summary>
		protected ItemActivity(ItemActivity source) 
			:this()
        {
			Copy(source);
        }

		#region IArchivable Members
		
		/// <summary>
		/// Archive identity is the database key, so a newly constructed entity reports 0 until
		/// RecordID is set.
		/// </summary>
		public override int Id
		{
			get { return RecordID; }
		}

        #endregion

		#region ICloneable<ISAPIItemActivity> Members

		/// <summary>
		/// Returns a new ItemActivity built by the copy constructor, typed as the services-layer
		/// interface.
		/// </summary>
		public S.ISAPIItemActivity Clone()
        {
			return new ItemActivity(this);
        }
        #endregion

		/// <summary>
		/// Delegates to the base CopyEntity with the given source; which members are copied is
		/// decided there.
		/// </summary>
		protected void Copy(ItemActivity itemActivity)
        {
			CopyEntity(itemActivity);
        }
        #endregion

		#region IItemActivity Members

		/// <summary>
		/// Reads and writes the period through Period, so both the index check and the 19,3 range
		/// check apply. For example, with Period1 at 10, AddToActivityAmount(0, 5) leaves Period1
		/// at 15. An index outside 0 to 12 throws InvalidAccountPeriod before anything changes, and
		/// adding 0 raises no events because the setter sees the same value.
		/// </summary>
		public void AddToActivityAmount(int period, decimal amount)
		{
			Period[period] += amount;
		}

		/// <summary>
		/// Same as the amount version but against the quantity periods. A sum that overflows the
		/// 19,3 range raises HuxleyDataException and leaves the stored quantity unchanged.
		/// </summary>
		public void AddToActivityQuantity(int period, decimal quantity)
		{
			PeriodQty[period] += quantity;
		}

		/// <summary>
		/// Sums the thirteen amount periods on every read; Balance is not included. For example,
		/// 100 in Period1 and 50 in Period13, with the rest at 0, gives 150.
		/// </summary>
		public decimal TotalAmount
		{
			get
			{
				decimal total = 0.0M;

				// Runs indices 0 through 12, the exact range the indexers accept.
				for (int i = firstPeriod; i < lastPeriod; i++)
				{
					total += Period[i];
				}

				return total;
			}
		}

		/// <summary>
		/// Quantity counterpart of TotalAmount. It sums Period1Qty through Period13Qty and leaves
		/// QtyBalance out.
		/// </summary>
		public decimal TotalQuantity
		{
			get
			{
				decimal total = 0M;

				for (int i = firstPeriod; i < lastPeriod; i++)
				{
					total += PeriodQty[i];
				}

				return total;
			}
		}

		/// <summary>
		/// firstPeriod is inclusive and lastPeriod exclusive. Raising lastPeriod past 13 would make
		/// both totals hit the indexer's InvalidAccountPeriod exception.
		/// </summary>
		private const int firstPeriod = 0;
		private const int lastPeriod = 13;

		#region Period
		/// <summary>
		/// Created in OnCreated; Period exposes it read-only.
		/// </summary>
		private IPeriodIndexer _setablePeriodIndexer;
		public IPeriodIndexer Period
		{
			get { return _setablePeriodIndexer; }
		}

		/// <summary>
		/// Translates a zero-based period index into the matching numbered amount property of its
		/// owner. It stores no values itself.
		/// </summary>
		[Serializable]
		public class PeriodIndexer : IPeriodIndexer
		{
			/// <summary>
			/// The entity this indexer reads and writes, set by the constructor.
			/// </summary>
			ItemActivity _owner;

			public PeriodIndexer(ItemActivity owner)
			{
				_owner  = owner;
			}

			public decimal this[int index]
			{
				get
				{
					// Index 0 maps to Period1 and index 12 to Period13. Any other index, including
					// negatives, throws InvalidAccountPeriod.
					switch (index)
					{
						case 0: return _owner.Period1;
						case 1: return _owner.Period2;
						case 2: return _owner.Period3;
						case 3: return _owner.Period4;
						case 4: return _owner.Period5;
						case 5: return _owner.Period6;
						case 6: return _owner.Period7;
						case 7: return _owner.Period8;
						case 8: return _owner.Period9;
						case 9: return _owner.Period10;
						case 10: return _owner.Period11;
						case 11: return _owner.Period12;
						case 12: return _owner.Period13;
						default: throw new HuxleyApplicationException(ExceptionCodes.InvalidAccountPeriod);
					} //switch
				} // get
				set
				{
					// Writes go through the owner's properties rather than its fields, so each
					// assignment gets the range check, change events and change detection.
					switch (index)
					{
						case 0: _owner.Period1 = value; break;
						case 1: _owner.Period2 = value; break;
						case 2: _owner.Period3 = value; break;
						case 3: _owner.Period4 = value; break;
						case 4: _owner.Period5 = value; break;
						case 5: _owner.Period6 = value; break;
						case 6: _owner.Period7 = value; break;
						case 7: _owner.Period8 = value; break;
						case 8: _owner.Period9 = value; break;
						case 9: _owner.Period10 = value; break;
						case 10: _owner.Period11 = value; break;
						case 11: _owner.Period12 = value; break;
						case 12: _owner.Period13 = value; break;
						default: throw new HuxleyApplicationException(ExceptionCodes.InvalidAccountPeriod);
					}
				} //set
			} //public decimal this
		} //public class PeriodIndexer
		#endregion

		#region PeriodQty
		/// <summary>
		/// Quantity indexer, created in OnCreated alongside the amount indexer; PeriodQty exposes
		/// it read-only.
		/// </summary>
		private IPeriodIndexer _setablePeriodIndexerQty;
		public IPeriodIndexer PeriodQty
		{
			get { return _setablePeriodIndexerQty; }
		}

		/// <summary>
		/// Same mapping as PeriodIndexer, but over Period1Qty through Period13Qty.
		/// </summary>
		[Serializable]
		public class PeriodIndexerQty : IPeriodIndexer
		{
			ItemActivity _owner;

			public PeriodIndexerQty(ItemActivity owner)
			{
				_owner = owner;
			}

			public decimal this[int index]
			{
				get
				{
					// Index 0 maps to Period1Qty and index 12 to Period13Qty; other values throw
					// InvalidAccountPeriod.
					switch (index)
					{
						case 0: return _owner.Period1Qty;
						case 1: return _owner.Period2Qty;
						case 2: return _owner.Period3Qty;
						case 3: return _owner.Period4Qty;
						case 4: return _owner.Period5Qty;
						case 5: return _owner.Period6Qty;
						case 6: return _owner.Period7Qty;
						case 7: return _owner.Period8Qty;
						case 8: return _owner.Period9Qty;
						case 9: return _owner.Period10Qty;
						case 10: return _owner.Period11Qty;
						case 11: return _owner.Period12Qty;
						case 12: return _owner.Period13Qty;
						default: throw new HuxleyApplicationException(ExceptionCodes.InvalidAccountPeriod);
					}
				}//get
				set
				{
					// Assigns through the owner's quantity properties, so the 19,3 check and the
					// notifications apply to indexed writes too.
					switch (index)
					{
						case 0: _owner.Period1Qty = value; break;
						case 1: _owner.Period2Qty = value; break;
						case 2: _owner.Period3Qty = value; break;
						case 3: _owner.Period4Qty = value; break;
						case 4: _owner.Period5Qty = value; break;
						case 5: _owner.Period6Qty = value; break;
						case 6: _owner.Period7Qty = value; break;
						case 7: _owner.Period8Qty = value; break;
						case 8: _owner.Period9Qty = value; break;
						case 9: _owner.Period10Qty = value; break;
						case 10: _owner.Period11Qty = value; break;
						case 11: _owner.Period12Qty = value; break;
						case 12: _owner.Period13Qty = value; break;
						default: throw new HuxleyApplicationException(ExceptionCodes.InvalidAccountPeriod);
					}
				} // set
			} // public decimal this
		}  // public class PeriodIndexerQty
		#endregion

		#endregion
	}
}

/*
 * Holds one CategoryRegister row: monthly decimal totals for one category and account, with a
 * 13Period column beside each of the six amounts. Every mapped setter returns early on an equal
 * value. Otherwise it range-checks decimals and dates, raises PropertyChanging, assigns the field,
 * raises PropertyChanged with the property name, then runs the injected change-detection service.
 * The Account and Category navigation properties load through the injected lazy loader and write
 * the matching foreign-key ints directly. Setting Category also moves this row between the old and
 * new category's CategoryRegister collections. The three services are optional, so an instance
 * without them still raises events but loads and detects nothing.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>Entity class which represents the entity 'CategoryRegister'.<br/><br/></summary>

	[Serializable]
	[Table("CategoryRegister")]
	public class CategoryRegister : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPICategoryRegister, ICategoryRegister, IPeriodicValue<CategoryRegisterKey>
	{
		/// <summary>
		/// Primary key. RealId and Id both return it, and ResetEntityId sets it to 0 without
		/// raising events.
		/// </summary>
		private int _RecordID;
		/// <summary>
		/// Row-version bytes. Its setter compares with != on byte[], which tests references, so a
		/// new array holding the same bytes still counts as a change.
		/// </summary>
		private byte[] _ChangeCtr;
		private int _CategoryId;
		private int _AccountId;
		private int _Year;
		private int _Month;
		private decimal _Income;
		private decimal _Income13Period;
		private decimal _Cost;
		private decimal _Cost13Period;
		private decimal _Expense;
		private decimal _Expense13Period;
		private decimal _Asset;
		private decimal _Asset13Period;
		private decimal _Liability;
		private decimal _Liability13Period;
		private decimal _Equity;
		private decimal _Equity13Period;
		private Guid? _UID;
		private DateTime _LastModified;
		/// <summary>
		/// Marked NonSerialized, so a deserialized instance starts with no loaded Account.
		/// </summary>
		[NonSerialized]
		private Account _Account;
		/// <summary>
		/// Unlike _Account, this field is not marked NonSerialized, so serializing the entity also
		/// serializes the referenced Category.
		/// </summary>
		private Category _Category;
		/// <summary>
		/// These three services are NonSerialized and start as null. They are set only by
		/// SetServices or the two-argument constructor. Every use goes through ?., so without them
		/// lazy loading, load invocation and forced change detection are skipped.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>
		/// Cache for GetKey. Once built it is kept, and no setter clears it, so later changes to
		/// the four key fields do not change the returned key.
		/// </summary>
		private CategoryRegisterKey _categoryRegisterKey;

		/// <summary>
		/// One shared instance with an empty name, so every PropertyChanging event reports no
		/// specific property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID {
			get { return _RecordID; } 
			set {
				// Equal values return here with no events and no change detection. The same guard
				// opens every mapped setter.
				if(_RecordID != value)
				{
					// PropertyChanging fires before the assignment so handlers still see the old
					// value. PropertyChanged and ForceDetectChanges come after it.
					this.SendPropertyChanging();
					_RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'ChangeCtr'<br/>DB Eqiv. Field Type:'timestamp'</summary>
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr {
			get { return _ChangeCtr; } 
			set {
				// The test is by reference. Assigning the same array instance that was modified in
				// place raises nothing.
				if(_ChangeCtr != value)
				{
					this.SendPropertyChanging();
					_ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'CategoryId'<br/>DB Eqiv. Field Type:'int'</summary>
		[MappedAttribute]
		[Column("CategoryId")]
		public int CategoryId {
			get { return _CategoryId; } 
			set {
				if(_CategoryId != value)
				{
					this.SendPropertyChanging();
					_CategoryId = value;
					this.SendPropertyChanged("CategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'AccountId'<br/>DB Eqiv. Field Type:'int'</summary>
		[MappedAttribute]
		[Column("AccountId")]
		public int AccountId {
			get { return _AccountId; } 
			set {
				if(_AccountId != value)
				{
					this.SendPropertyChanging();
					_AccountId = value;
					this.SendPropertyChanged("AccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Year'<br/>DB Eqiv. Field Type:'int'</summary>
		[MappedAttribute]
		[Column("Year")]
		public int Year {
			get { return _Year; } 
			set {
				if(_Year != value)
				{
					this.SendPropertyChanging();
					_Year = value;
					this.SendPropertyChanged("Year");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Month'<br/>DB Eqiv. Field Type:'int'</summary>
		[MappedAttribute]
		[Column("Month")]
		public int Month {
			get { return _Month; } 
			set {
				if(_Month != value)
				{
					this.SendPropertyChanging();
					_Month = value;
					this.SendPropertyChanged("Month");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Income'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Income")]
		public decimal Income {
			get { return _Income; } 
			set {
				if(_Income != value)
				{
					try
					{
						// This only checks the value. decimal(19,6) leaves 13 digits before the
						// point, so 9999999999999 passes and 10000000000000 throws. The converted
						// result is discarded, and the field keeps the value as given.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						// Any failure of the check is rethrown as HuxleyDataException before
						// SendPropertyChanging. The field, the events and change detection are
						// therefore all untouched.
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Income = value;
					this.SendPropertyChanged("Income");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Income13Period'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Income13Period")]
		public decimal Income13Period {
			get { return _Income13Period; } 
			set {
				if(_Income13Period != value)
				{
					try
					{
						// Same 13-integer-digit check as Income, applied to the 13Period income
						// column.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Income13Period = value;
					this.SendPropertyChanged("Income13Period");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Cost'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Cost")]
		public decimal Cost {
			get { return _Cost; } 
			set {
				if(_Cost != value)
				{
					try
					{
						// Same precision check. It runs before any event is raised.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Cost = value;
					this.SendPropertyChanged("Cost");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Cost13Period'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Cost13Period")]
		public decimal Cost13Period {
			get { return _Cost13Period; } 
			set {
				if(_Cost13Period != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Cost13Period = value;
					this.SendPropertyChanged("Cost13Period");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Expense'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Expense")]
		public decimal Expense {
			get { return _Expense; } 
			set {
				if(_Expense != value)
				{
					try
					{
						// Same 19,6 check, wrapped the same way on failure.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Expense = value;
					this.SendPropertyChanged("Expense");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Expense13Period'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Expense13Period")]
		public decimal Expense13Period {
			get { return _Expense13Period; } 
			set {
				if(_Expense13Period != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Expense13Period = value;
					this.SendPropertyChanged("Expense13Period");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Asset'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Asset")]
		public decimal Asset {
			get { return _Asset; } 
			set {
				if(_Asset != value)
				{
					try
					{
						// Same check for the asset column.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Asset = value;
					this.SendPropertyChanged("Asset");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Asset13Period'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Asset13Period")]
		public decimal Asset13Period {
			get { return _Asset13Period; } 
			set {
				if(_Asset13Period != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Asset13Period = value;
					this.SendPropertyChanged("Asset13Period");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Liability'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Liability")]
		public decimal Liability {
			get { return _Liability; } 
			set {
				if(_Liability != value)
				{
					try
					{
						// Same check for the liability column.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Liability = value;
					this.SendPropertyChanged("Liability");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Liability13Period'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Liability13Period")]
		public decimal Liability13Period {
			get { return _Liability13Period; } 
			set {
				if(_Liability13Period != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Liability13Period = value;
					this.SendPropertyChanged("Liability13Period");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Equity'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Equity")]
		public decimal Equity {
			get { return _Equity; } 
			set {
				if(_Equity != value)
				{
					try
					{
						// Same check for the equity column. Equity13Period below repeats it.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Equity = value;
					this.SendPropertyChanged("Equity");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'Equity13Period'<br/>DB Eqiv. Field Type:'decimal(19,6)'</summary>
		[MappedAttribute]
		[Column("Equity13Period")]
		public decimal Equity13Period {
			get { return _Equity13Period; } 
			set {
				if(_Equity13Period != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DataConflictException, ex);
					}
					this.SendPropertyChanging();
					_Equity13Period = value;
					this.SendPropertyChanged("Equity13Period");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'UID'<br/>DB Eqiv. Field Type:'uniqueidentifier'</summary>
		[MappedAttribute]
		[Column("UID")]
		public Guid? UID {
			get { return _UID; } 
			set {
				if(_UID != value)
				{
					this.SendPropertyChanging();
					_UID = value;
					this.SendPropertyChanged("UID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 
	 	/// <summary>Property mapped on the database table field: 'LastModified'<br/>DB Eqiv. Field Type:'datetime'</summary>
		[MappedAttribute]
		[Column("LastModified", TypeName = "datetime")]
		public DateTime LastModified {
			get { return _LastModified; } 
			set {
				if(_LastModified != value)
				{
				    // The datetime column cannot hold values outside SqlDateTime's range.
				    // default(DateTime), for example, lies below SqlDateTime.MinValue and throws
				    // here, leaving the field as it was.
				    if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
				        throw new HuxleyDataException(Huxley.API.ExceptionCodes.DataConflictException, "Invalid Date", value);
				    this.SendPropertyChanging();
					_LastModified = value;
					this.SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		} 

		/// <summary>
		/// This property has no access modifier, so it is private to the class. Outside code can
		/// set only AccountId, not the Account reference.
		/// </summary>
		[MappedAttribute]
		Account Account
		{
			get
			{
				// The loader runs first so that _Account is populated before the invoker receives
				// it and the getter returns it.
				_LazyLoader?.Load(this, nameof(Account));
				_LoadInvoker?.Invoke(_Account);
				return _Account;
			}
			set
			{
				if (!ReferenceEquals(_Account, value))
				{
					this.SendPropertyChanging();
					_Account = value;
					this.SendPropertyChanged("Account");
					// The foreign key is written to the field directly, after PropertyChanged for
					// Account, so no AccountId change event is raised. A null Account resets it to
					// 0.
					_AccountId = value != null ? ((IEntityServices)value).RealId : default(int);
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Public navigation that keeps both ends of the category relationship and CategoryId in
		/// step.
		/// </summary>
		[MappedAttribute]
		public Category Category
		  {
		  get
		  {
		  _LazyLoader?.Load(this, nameof(Category));
_LoadInvoker?.Invoke(_Category);
return _Category;
	}
		  set
{
if (!ReferenceEquals(_Category, value))
{
	// The old category is kept so this row can be taken out of that category's collection after
	// the field is cleared.
	var previousValue = _Category;
	this.SendPropertyChanging();
	if (previousValue != null)
	{
		// The field is cleared before Remove, so anything reading Category during Remove gets the
		// field as null rather than the old category.
		_Category = null;
		   previousValue.CategoryRegister.Remove(this);
	}
	_Category = value;
	if (value != null)
	{
		// Adds this row to the new category's collection, then copies that category's RealId into
		// the key field without going through the CategoryId setter.
		value.CategoryRegister.Add(this);
		_CategoryId = ((IEntityServices)value).RealId;
	}
	else
	{
		// Detaching from every category sets the foreign key back to 0.
		_CategoryId = default(int);
	}
	// One PropertyChanged fires, only after the field, both collections and CategoryId have all
	// been updated.
	this.SendPropertyChanged("Category");
	((IEntityServices)this).ForceDetectChanges();
}
		  }
		  }
		#region IEntityServices Members

		/// <summary>
		/// The identity used by other entities when they take this row's id, as the Account and
		/// Category setters do with theirs.
		/// </summary>
		int IEntityServices.RealId
		{
			 get { return _RecordID; }
		}
		#endregion

		#region INotifyPropertyChanging

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raised with the shared empty-name args, so listeners learn only that some property is
		/// about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		#endregion

		#region INotifyPropertyChanged

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Builds new event args on each call, carrying the name the setter passes in.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

        #region IEntityServices implementation
        /// <summary>
        /// Each factory is invoked only when its field is still null. Services already present,
        /// such as those from the two-argument constructor, are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null) _LazyLoader = lazyLoader();
			if(_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if(_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// Drops all three services. Later property reads no longer lazy-load, and setters no
		/// longer force change detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// Does nothing while no change-detection service is set.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}

		/// <summary>
		/// Writes the field directly, so no events fire and no change detection runs.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0; 
		}
        #endregion

		/// <returns>New instance of the CategoryRegister class</returns>
		public CategoryRegister() : base()
		{
            // Both fields are already null, so these setters take the ReferenceEquals path and
            // change nothing.
            Account = null; 
			Category = null; 
			 // Runs after the navigation assignments, so the handler it subscribes does not see
			 // them.
			 OnCreated();
		}
        /// <param name="lazyLoader">The ILazyLoader instance to be used by the CategoryRegister class.</param>
		/// <param name="loadInvoker">The load invoker to be used by the CategoryRegister.</param>
		/// <returns>New, empty instance of the CategoryRegister class</returns>
		public CategoryRegister(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// The services are stored after this() has run OnCreated. _ForceDetectChanges stays
			// null until SetServices provides it.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		private void OnCreated()
		{
			// UID and LastModified are written straight to their fields, so neither the date range
			// check nor any event applies here.
			_UID = Guid.NewGuid();
			_LastModified = DateUtility.NowForServices();
			// From here on, every PropertyChanged raised by this instance also reaches
			// OnPropertyChangedEvent.
			PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>Instantiates a new instance of the <see cref="CategoryRegister"/> class.</summary>
		/// <param name="categoryId">CategoryId.</param>
		/// <param name="accountId">AccountId.</param>
		/// <param name="year">Year.</param>
		/// <param name="month">Month.</param>
		public CategoryRegister(int categoryId, int accountId, int year, int month) : this()
		{
			// These go through the setters, so each non-zero argument raises both events and
			// reaches the handler OnCreated subscribed. An argument of 0 equals the field default
			// and raises nothing.
			CategoryId = categoryId;
			AccountId = accountId;
			Year = year;
			Month = month;
			// Replaces the UID and time already set by OnCreated with fresh ones, again without
			// events.
			_UID = Guid.NewGuid();
			_LastModified = DateUtility.NowForServices();
		}

		/// <summary>Returns the key made of category, account, year and month.</summary>
		public CategoryRegisterKey GetKey()
		{
			// The key is built only on the first call. Later calls return the same instance.
			if (_categoryRegisterKey == null)
			{
				_categoryRegisterKey = new CategoryRegisterKey(CategoryId, AccountId, Year, Month);
			}
			return _categoryRegisterKey;
		}

		/// <summary>
		/// Id and RealId both expose RecordID.
		/// </summary>
		public override int Id => this.RecordID;



		/// <summary>Instantiates a new instance of the <see cref="CategoryRegister"/> class with a source CategoryRegister copied to it.</summary>
		/// <param name="source">CategoryRegister to be copied.</param>
		protected CategoryRegister(CategoryRegister source) : this()
		{
			// this() has already run OnCreated, so the new instance has its own UID and
			// LastModified before the copy.
			Copy(source);
		}

		/// <summary>Copies the values from one CategoryRegister to the current one.</summary>
		/// <param name="other">CategoryRegister to be copied.</param>
		/// <returns>No Values returned.</returns>
		protected void Copy(CategoryRegister other)
		{
			// Delegates to the base CopyEntity, with this instance as the target and other as the
			// source.
			CopyEntity(other);

		}

		/// <summary>
		/// Returns a new instance built by the copy constructor, typed as the ISAPICategoryRegister
		/// interface.
		/// </summary>
		public ISAPICategoryRegister Clone()
		{
			return new CategoryRegister(this);
		}

      public bool UseSuppliedUid { get; set; }
	}
}

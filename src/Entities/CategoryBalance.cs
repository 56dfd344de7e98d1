using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	///  CategoryBalance Entity ORM generated class file supporting Entity Framework
	/// </summary> 
	[Serializable()]
	[Table(@"CategoryBalance")]
	public class CategoryBalance : BusinessObject, IBusinessEntity, ISAPICategoryBalance, ICategoryBalance
	{
		#region private Posting class
 
		private int _RecordID; 
 
		private byte[] _ChangeCtr; 
 
		private int _CategoryId; 
 
		private int _AccountId; 
 
		private decimal _OpeningBalance; 
 
		private decimal _CurrentBalance; 
 
		#endregion

		#region Navigation properties

		[NonSerialized]
		private Account _Account;

		private Category _Category;

		#endregion

		#region Entity services

		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion

		/// <summary>
		/// Hooks the property changed handler after construction
		/// </summary>
		private void OnCreated()
		{


			// This is called from the default constructor, which every other constructor chains
			// to, so each instance listens to its own PropertyChanged.
			this.PropertyChanged += this.OnPropertyChangedEvent;
		}

		#region Constructor

		/// <summary>
		/// Default Constructor. Assigns default values as defined in the EntityModel
		/// </summary>

		public CategoryBalance(): base()


		{
			_Account = null;
			_Category = null;
			this.OnCreated();
		}

		/// <summary>
		/// Constructor used to supply the lazy loader and load invoker.
		/// </summary>

		public CategoryBalance(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()

		{ 

			_LazyLoader =lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Properties
		// Managed fields as gleaned from the EntityModel

		[Mapped]
 
		[Key]
 
		[Column(@"RecordID")]
 
		public int RecordID
		{
			get
			{
				// backing value for the navigation property if it exists
				return _RecordID;
			}
			set
			{
				if (_RecordID != value)
				{
				{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_RecordID = value;
					SendPropertyChanged(nameof(RecordID));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Timestamp()]
 
		[Column(@"ChangeCtr")]
 
		public byte[] ChangeCtr
		{
			get
			{
				// backing value for the navigation property if it exists
				return _ChangeCtr;
			}
			set
			{
				// Byte arrays are compared by reference, so a new array with the same content
				// still counts as a change and raises events.
				if (_ChangeCtr != value)
				{
				{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_ChangeCtr = value;
					SendPropertyChanged(nameof(ChangeCtr));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"CategoryId")]
 
		public int CategoryId
		{
			get
			{
				// backing value for the navigation property if it exists
				return _CategoryId;
			}
			set
			{
				if (_CategoryId != value)
				{
				{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_CategoryId = value;
					SendPropertyChanged(nameof(CategoryId));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"AccountId")]
 
		public int AccountId
		{
			get
			{
				// backing value for the navigation property if it exists
				return _AccountId;
			}
			set
			{
				if (_AccountId != value)
				{
				{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_AccountId = value;
					SendPropertyChanged(nameof(AccountId));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"OpeningBalance")]
 
		public decimal OpeningBalance
		{
			get
			{
				// backing value for the navigation property if it exists
				return _OpeningBalance;
			}
			set
			{
				// The precision check runs only when the value differs, so reassigning an
				// out-of-range value that is already stored never throws.
				if (_OpeningBalance != value)
				{
				
				try
				{
                    // SqlDecimal.ConvertToPrecScale throws when the value needs more than 13
                    // integer digits, which is precision 19 less scale 6. For example,
                    // 10,000,000,000,000 (14 digits) fails. The result is discarded, so the check
                    // only validates and never rounds the stored value. Extra fractional digits
                    // may also be rejected: 1.1234567 has scale 7.
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					// Any failure from the precision check surfaces as InvalidNumberAssignment,
					// with the original exception kept as the inner one. The field is left
					// unchanged and no change events are raised.
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_OpeningBalance = value;
					SendPropertyChanged(nameof(OpeningBalance));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"CurrentBalance")]
 
		public decimal CurrentBalance
		{
			get
			{
				// backing value for the navigation property if it exists
				return _CurrentBalance;
			}
			set
			{
				if (_CurrentBalance != value)
				{
				
				try
				{
                    // This applies the same 19,6 precision check as OpeningBalance. A value is
                    // rejected before SendPropertyChanging, so listeners never see a change that
                    // fails.
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_CurrentBalance = value;
					SendPropertyChanged(nameof(CurrentBalance));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
		private Account Account
		{
			get
			{
				// backing value for the navigation property if it exists
				var lazyLoader = _LazyLoader;

				// The lazy loader runs on every read before the field is returned, so the first
				// access can query the database. Without a loader, the value is whatever was last
				// assigned.
				lazyLoader?.Load(this, nameof(Account));
				
				var loader = _LoadInvoker;
				if (loader != null) loader.Invoke(_Account);
				
				return _Account;
			}
			set
			{
				if (_Account != value)
				{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Account = value;
					SendPropertyChanged(nameof(Account));

					// set the parent id (if it exists)
					if (value != null)
					{
						// The backing field is written directly, so AccountId raises no separate
						// change event. Only the Account notification fires.
						_AccountId= ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation also zeroes the foreign key, so a null Account
						// always pairs with AccountId 0.
						_AccountId = 0;
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		[Mapped]
		public Category Category
		{
			get
			{
				// backing value for the navigation property if it exists
				var lazyLoader = _LazyLoader;

				lazyLoader?.Load(this, nameof(Category));
				
				var loader = _LoadInvoker;
				if (loader != null) loader.Invoke(_Category);
				
				return _Category;
			}
			set
			{
				// The old parent is captured before _Category is cleared. Clearing first means
				// that if the Remove call on the old parent's collection comes back through this
				// setter, it sees null and the equality guard stops the recursion.
				var originalParent = _Category;
				if (originalParent != value)
				{
					SendPropertyChanging();

					// back link processing if it is allowed (optional)
					if (originalParent != null)
					{
						// backing value for the navigation property if it exists
						_Category = null;
						// The old parent's CategoryBalance collection drops this row. This keeps
						// each balance in at most one category's collection.
						originalParent.CategoryBalance.Remove(this);
					}

					// backing value for the navigation property if it exists
					_Category = value;

					// back link processing if it is allowed (optional)
					if (value != null)
					{
						// Adding to the new parent's collection happens after _Category is
						// assigned. If the collection calls back into this setter, value equals
						// _Category and the guard skips the work.
						value.CategoryBalance.Add(this);
						// CategoryId follows the parent's RecordID. A parent that has not been
						// saved yet has RealId 0, so the foreign key stays 0 until it is set
						// again.
						_CategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
						_CategoryId = 0;
					}

					SendPropertyChanged(nameof(Category));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		int IEntityServices.RealId => this._RecordID;

		#endregion

		#region Property event handler

		/// <summary>
		/// Called before assigned value changes on any bound property change.
		/// </summary>
		[field: NonSerialized]

		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Called after assigned value changes on any bound property change.
		/// </summary>
		[field: NonSerialized]

		public event PropertyChangedEventHandler PropertyChanged;


		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Sends property changing event.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// The same static args with an empty name are used for every property. Listeners learn
			// that something is changing, but not which property.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		/// <summary>
		/// Sends property changed event.
		/// </summary>
		/// <param name="propertyName"></param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region IEntityServices

		void IEntityServices.SetServices(
			Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, 
			Func<ILoadInvoker> loadInvoker,
			Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each service is filled only while still null. Services given to the constructor, or
			// set by an earlier call, are never replaced. The factories are called only for
			// missing services.
			if (this._LazyLoader == null)
			{
				this._LazyLoader = lazyLoader();
			}

			if (this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}

			if (this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// This drops all three services. Afterwards, navigation reads no longer load and setters
		/// no longer force change detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;

			_LoadInvoker = null;

			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			var forceDetectChanges = this._ForceDetectChanges;
			// This does nothing when no service is attached, so setters can be called on detached
			// instances.
			if (forceDetectChanges != null) forceDetectChanges.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Only the backing field is reset, with no events and no change detection. The row
			// then looks unsaved to RealId and Id.
			this._RecordID = default(int);
		}

		#endregion

		#region Construction


		/// <summary>
		/// Custom Id constructor
		/// </summary>
		/// <param name="categoryId">Id of the category</param>
		/// <param name="accountId">Id of the account</param>
		public CategoryBalance(int categoryId, int accountId)
		: this()
		{

            // Assignment goes through the setters, so change events fire. The services are still
            // null at this point, so no change detection is forced.
            CategoryId = categoryId;
            AccountId = accountId;
		}
		
		private CategoryBalanceKey _categoryRegisterKey;

		/// <summary>
		/// Gets the tracking key associated with this entity instance.
		/// </summary>
		/// <returns></returns>
		public CategoryBalanceKey GetKey()
		{
			// The key is built once, from the ids at the first call. Later changes to CategoryId
			// or AccountId do not update the cached key.
			if (_categoryRegisterKey == null)
			{
				// auto generate the CategoryRegisterKey for this register
				_categoryRegisterKey = new CategoryBalanceKey(CategoryId, AccountId );
			}

			return _categoryRegisterKey;
		}

		/// <summary>
		/// Returns the state of the Entity tracking identity
		/// </summary>
		public override int Id => RecordID;

		#endregion

		#region Copy

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">source instance</param>
		protected CategoryBalance(CategoryBalance source): this()
		{
			// Copying is handed to the base CopyEntity. The this() call runs first, so the copy
			// has its own handler hooked.
			Copy(source);
		}


        /// <summary>
        /// Copy method
        /// </summary>
        /// <param name="other">source instance</param>
        protected void Copy(CategoryBalance other)
		{
			CopyEntity(other);
		}

		public ISAPICategoryBalance Clone()
		{
			return new CategoryBalance(this);
		}
		#endregion
	}
}

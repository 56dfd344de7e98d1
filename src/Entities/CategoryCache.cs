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
	///  CategoryCache Entity ORM generated class file supporting Entity Framework
	/// </summary> 
	[Serializable()]
	[Table(@"CategoryCache")]
	public class CategoryCache : BusinessObject, IBusinessEntity, ISAPICategoryCache, ICategoryCache
	{
		#region private Posting class
 
		private int _RecordID; 
 
		private byte[] _ChangeCtr; 
 
		private int _CategoryId; 
 
		private decimal _Income; 
 
		private decimal _Income13Period; 
 
		private decimal _Expense; 
 
		private decimal _Expense13Period; 
 
		private decimal _Cost; 
 
		private decimal _Cost13Period; 
 
		private decimal _Asset; 
 
		private decimal _Asset13Period; 
 
		private decimal _Liability; 
 
		private decimal _Liability13Period; 
 
		private decimal _Equity; 
 
		private decimal _Equity13Period; 
 
		#endregion

		#region Navigation properties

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


			// Every constructor reaches this through this(), so the PropertyChanged handler is
			// attached exactly once for each instance.
			this.PropertyChanged += this.OnPropertyChangedEvent;
		}

		#region Constructor

		/// <summary>
		/// Default Constructor. Assigns default values as defined in the EntityModel
		/// </summary>

		public CategoryCache(): base()


		{
			_Category = null;
			this.OnCreated();
		}

		/// <summary>
		/// Constructor used to supply the lazy loader and load invoker.
		/// </summary>

		public CategoryCache(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()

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
				// Timestamps are byte arrays compared by reference, so a fresh array with equal
				// bytes still fires change events and detection.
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
 
		[Column(@"Income")]
 
		public decimal Income
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Income;
			}
			set
			{
				// The check sits inside the inequality test, so assigning the value already stored
				// never validates or notifies.
				if (_Income != value)
				{
				
				try
				{
                    // Every total and thirteenth-period figure goes through this same validation
                    // only. SqlDecimal.ConvertToPrecScale with precision 19 and scale 6 allows 13
                    // integer digits. A value such as 12,345,678,901,234 (14 digits) throws, and
                    // the stored value is never rounded.
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					// The failure is wrapped as InvalidNumberAssignment before any event fires, so
					// the old total stays in place and listeners are not told.
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Income = value;
					SendPropertyChanged(nameof(Income));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Income13Period")]
 
		public decimal Income13Period
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Income13Period;
			}
			set
			{
				if (_Income13Period != value)
				{
				
				try
				{
                    // The thirteenth-period figure has the same range as Income. It is validated
                    // on its own, and nothing ties it to the regular figure.
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Income13Period = value;
					SendPropertyChanged(nameof(Income13Period));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Expense")]
 
		public decimal Expense
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Expense;
			}
			set
			{
				if (_Expense != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Expense = value;
					SendPropertyChanged(nameof(Expense));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Expense13Period")]
 
		public decimal Expense13Period
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Expense13Period;
			}
			set
			{
				if (_Expense13Period != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Expense13Period = value;
					SendPropertyChanged(nameof(Expense13Period));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Cost")]
 
		public decimal Cost
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Cost;
			}
			set
			{
				if (_Cost != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Cost = value;
					SendPropertyChanged(nameof(Cost));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Cost13Period")]
 
		public decimal Cost13Period
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Cost13Period;
			}
			set
			{
				if (_Cost13Period != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Cost13Period = value;
					SendPropertyChanged(nameof(Cost13Period));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Asset")]
 
		public decimal Asset
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Asset;
			}
			set
			{
				if (_Asset != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Asset = value;
					SendPropertyChanged(nameof(Asset));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Asset13Period")]
 
		public decimal Asset13Period
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Asset13Period;
			}
			set
			{
				if (_Asset13Period != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Asset13Period = value;
					SendPropertyChanged(nameof(Asset13Period));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Liability")]
 
		public decimal Liability
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Liability;
			}
			set
			{
				if (_Liability != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Liability = value;
					SendPropertyChanged(nameof(Liability));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Liability13Period")]
 
		public decimal Liability13Period
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Liability13Period;
			}
			set
			{
				if (_Liability13Period != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Liability13Period = value;
					SendPropertyChanged(nameof(Liability13Period));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Equity")]
 
		public decimal Equity
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Equity;
			}
			set
			{
				if (_Equity != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Equity = value;
					SendPropertyChanged(nameof(Equity));

					((IEntityServices)this).ForceDetectChanges();
}
				}
			}
		}
	
		[Mapped]
 
		[Column(@"Equity13Period")]
 
		public decimal Equity13Period
		{
			get
			{
				// backing value for the navigation property if it exists
				return _Equity13Period;
			}
			set
			{
				if (_Equity13Period != value)
				{
				
				try
				{
                    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
				}
				catch (Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.InvalidNumberAssignment, ex);
				}
{
					SendPropertyChanging();

					// backing value for the navigation property if it exists
					_Equity13Period = value;
					SendPropertyChanged(nameof(Equity13Period));

					((IEntityServices)this).ForceDetectChanges();
}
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

				// Every read calls the lazy loader first when one is attached, so the first access
				// can hit the database. The load invoker then gets the loaded instance, or null.
				lazyLoader?.Load(this, nameof(Category));
				
				var loader = _LoadInvoker;
				if (loader != null) loader.Invoke(_Category);
				
				return _Category;
			}
			set
			{
				var originalParent = _Category;
				if (originalParent != value)
				{
					SendPropertyChanging();

					// back link processing if it is allowed (optional)
					if (originalParent != null)
					{
						// backing value for the navigation property if it exists
						_Category = null;
						// This is a one-to-one link. The old parent's CategoryCache property is
						// cleared after _Category is set to null, so if that setter comes back to
						// this one, it finds null and stops.
						originalParent.CategoryCache = default;
					}

					// backing value for the navigation property if it exists
					_Category = value;

					// back link processing if it is allowed (optional)
					if (value != null)
					{
						// The category's CategoryCache is pointed at this row after _Category is
						// set, so a callback into this setter sees an equal value and does
						// nothing. Any cache the category held before is replaced.
						value.CategoryCache = this;
						// CategoryId follows the parent's RecordID. It is 0 while the category is
						// unsaved and stays 0 until it is assigned again.
						_CategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
						// A null Category always leaves CategoryId at 0.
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


		/// <summary>
		/// All properties share one static args object with an empty name, so PropertyChanging
		/// never identifies which property changed.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Sends property changing event.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// Handlers are read without a local copy. PropertyChanged handlers get a new args
			// object for each change, naming the property.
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
			// Only missing services are filled. Services passed to the constructor win, and the
			// factories are skipped for services already set.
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
		/// After clearing, navigation reads stop loading and setters stop forcing detection until
		/// SetServices runs again.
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
			// This does nothing without the service, so detached caches can still be edited.
			if (forceDetectChanges != null) forceDetectChanges.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// Only the key field is reset. No events fire and no detection is forced, so the row
			// looks new by Id and RealId.
			this._RecordID = default(int);
		}

		#endregion

		#region Construction


		/// <summary>
		/// Custom Id constructor
		/// </summary>
		/// <param name="categoryId">Id of the category</param>
		public CategoryCache(int categoryId)
		: this()
		{

            // This goes through the CategoryId setter, so events fire. Services are unset during
            // construction, so detection is not forced.
            CategoryId = categoryId;
		}
		
		private CategoryCacheKey _categoryRegisterKey;

		/// <summary>
		/// Gets the tracking key associated with this entity instance.
		/// </summary>
		/// <returns></returns>
		public CategoryCacheKey GetKey()
		{
			// The key is built on first use from the current CategoryId and kept. Later CategoryId
			// changes leave it stale.
			if (_categoryRegisterKey == null)
			{
				// auto generate the CategoryRegisterKey for this register
				_categoryRegisterKey = new CategoryCacheKey(CategoryId );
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
		protected CategoryCache(CategoryCache source): this()
		{
			// this() runs before the copy, so the new instance hooks its own handler before
			// CopyEntity fills it.
			Copy(source);
		}


        /// <summary>
        /// Copy method
        /// </summary>
        /// <param name="other">source instance</param>
        protected void Copy(CategoryCache other)
		{
			CopyEntity(other);
		}

		public ISAPICategoryCache Clone()
		{
			// The clone is created detached, because services are not copied by the constructor
			// chain.
			return new CategoryCache(this);
		}
		#endregion
	}
}

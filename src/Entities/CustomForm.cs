/*
 * Maps one row of the CustomForm table to a change-tracked entity exposed through ISAPICustomForm.
 * Scalar setters skip equal values, raise PropertyChanging, store the value, raise
 * PropertyChanged, and then request change detection through the service injected by SetServices.
 * CreatedDate also rejects values outside the SQL Server datetime range before anything changes.
 * The private User and ModifiedByUser navigations call the injected lazy loader when read. When
 * assigned, they copy the user's id into CreatedBy or ModifiedBy, which keeps the key and the
 * navigation in step. Clone builds a new instance through the protected copy constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Collections;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region CustomForm

	[Serializable()]
	[Table("CustomForm")]
    public partial class CustomForm : BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, INotifyPropertyChanging,
        INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPICustomForm
    {
		#region Fields

		/// <summary>
		/// Shared by all instances and properties, so PropertyChanging handlers get no property
		/// name from it.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _RecordID;
		private Byte[] _ChangeCtr;
		private String _FormName;
		private String _Description;
		private Byte[] _FormData;
		private Nullable<int> _FormCategory;
		private Nullable<int> _FormSubCategory;
		private Nullable<int> _CreatedBy;
		private Nullable<DateTime> _CreatedDate;
		private Nullable<int> _ModifiedBy;
		private int _FormTemplateType;

        /// <summary>
        /// Navigation targets are NonSerialized, so after deserialization only the CreatedBy and
        /// ModifiedBy ids remain and the users must be loaded again.
        /// </summary>
        [NonSerialized]
        private User _User;
        [NonSerialized]
        private User _ModifiedByUser;
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion
        public CustomForm()
		{
            _User = null;
            _ModifiedByUser = null;
		}
        
        public CustomForm(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // The change detector stays null until SetServices supplies it. Until then, setters
            // raise events but request no detection.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }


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
				if ((this._RecordID != value))
				{
					this.SendPropertyChanging();
					this._RecordID = value;					
					this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("ChangeCtr")]
        [Timestamp]
        public Byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				if ((this._ChangeCtr != value))
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;					
					this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("FormName")]
        [StringLength(255)]
        public String FormName
		{
			get
			{
				return this._FormName;
			}
			set
			{
				if ((this._FormName != value))
				{
					this.SendPropertyChanging();
					this._FormName = value;					
					this.SendPropertyChanged("FormName");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("Description")]
        [StringLength(255)]
        public String Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;					
					this.SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("FormData")]
        public Byte[] FormData
		{
			get
			{
				return this._FormData;
			}
			set
			{
				// Byte[] inequality is by reference, so replacing FormData with a fresh array of
				// the same bytes still raises both events and requests detection.
				if ((this._FormData != value))
				{
					this.SendPropertyChanging();
					this._FormData = value;					
					this.SendPropertyChanged("FormData");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("FormCategory")]
		public Nullable<int> FormCategory
		{
			get
			{
				return this._FormCategory;
			}
			set
			{
				// Nullable comparison treats null and any value as different, so switching between
				// null and a category counts as a change, while null to null does not.
				if ((this._FormCategory != value))
				{
					this.SendPropertyChanging();
					this._FormCategory = value;					
					this.SendPropertyChanged("FormCategory");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("FormSubCategory")]
		public Nullable<int> FormSubCategory
		{
			get
			{
				return this._FormSubCategory;
			}
			set
			{
				if ((this._FormSubCategory != value))
				{
					this.SendPropertyChanging();
					this._FormSubCategory = value;					
					this.SendPropertyChanged("FormSubCategory");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("CreatedBy")]
		public Nullable<int> CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this.SendPropertyChanging();
					this._CreatedBy = value;					
					this.SendPropertyChanged("CreatedBy");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("CreatedDate", TypeName = "datetime")]
		public Nullable<DateTime> CreatedDate
		{
			get
			{
				return this._CreatedDate;
			}
			set
			{
				if ((this._CreatedDate != value))
				{
					// Only a non-null value is range-checked; null clears the date without any
					// check.
					if (value.HasValue)
					{
						// SqlDateTime covers a narrower range than DateTime, so DateTime.MinValue,
						// for example, fails here. The exception is thrown before any event or
						// assignment, which leaves the old value in place.
						if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", new object[] { value });
						}
					}
					this.SendPropertyChanging();
					this._CreatedDate = value;					
					this.SendPropertyChanged("CreatedDate");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("ModifiedBy")]
		public Nullable<int> ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this.SendPropertyChanging();
					this._ModifiedBy = value;					
					this.SendPropertyChanged("ModifiedBy");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("FormTemplateType")]
		public int FormTemplateType
		{
			get
			{
				return this._FormTemplateType;
			}
			set
			{
				if ((this._FormTemplateType != value))
				{
					this.SendPropertyChanging();
					this._FormTemplateType = value;					
					this.SendPropertyChanged("FormTemplateType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		
		[MappedAttribute]
        private User User
		{
			get
			{
                // The loader is asked to load the User navigation on every read. With services
                // cleared or not yet set, both calls are skipped and the getter returns whatever
                // _User holds, possibly null.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "User");

				if (_LoadInvoker != null)
				    _LoadInvoker.Invoke(_User);

                return _User;

			}
			set
			{
				// Casting to object forces a reference comparison. Assigning the same User
				// instance again does nothing, while a different instance for the same user still
				// counts as a change.
				if (((object)this._User != (object)value))
				{
					this.SendPropertyChanging();
					this._User = value;

					// PropertyChanged fires before CreatedBy is updated, so a handler for User
					// still sees the previous CreatedBy.
					this.SendPropertyChanged("User");

		            if (value != null)
		            {
		                // The key is written to the field, not the CreatedBy property, so no
		                // CreatedBy events are raised. Assigning a user whose RealId is 42 sets
		                // CreatedBy to 42, and assigning null clears it.
		                this._CreatedBy = ((IEntityServices)value).RealId;
		            }
		            else
		            {
		                this._CreatedBy = default(Nullable<int>);
		            }

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
        private User ModifiedByUser
		{
			get
			{
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "ModifiedByUser");

				if (_LoadInvoker != null)
				    _LoadInvoker.Invoke(_ModifiedByUser);

                return _ModifiedByUser;

			}
			set
			{
				if (((object)this._ModifiedByUser != (object)value))
				{
					this.SendPropertyChanging();
					this._ModifiedByUser = value;

					this.SendPropertyChanged("ModifiedByUser");

		            if (value != null)
		            {
		                // As with User, ModifiedBy is taken from the user's RealId through the
		                // field, so no ModifiedBy events are raised. It is cleared when the user
		                // is null.
		                this._ModifiedBy = ((IEntityServices)value).RealId;
		            }
		            else
		            {
		                this._ModifiedBy = default(Nullable<int>);
		            }

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }


        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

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
        /// Only empty slots are filled, so services given to the constructor survive; each factory
        /// runs only when its slot is null.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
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
            // With the services cleared, the navigation getters return their cached users without
            // loading, and ForceDetectChanges does nothing.
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // Bypasses the RecordID setter, so no events fire and no detection is requested.
            _RecordID = 0;
        }

        protected CustomForm(CustomForm source)
            : this() // call other consutrctor since CopyEntity() assumes that the required sub-collections are already initialized.
        {
            CopyEntity(source);
        }
        
        public VALNEVIK.Huxley.Services.API.Entities.ISAPICustomForm Clone()
        {
            // The copy is a new CustomForm whose contents are set by CopyEntity.
            return new CustomForm(this);
        }

    }
	
	#endregion	
    
    public partial class CustomForm
    {
        /// <summary>
        /// Returns the mapped RecordID, which is 0 until an id is assigned.
        /// </summary>
        public override int Id
        {
            get { return RecordID; }
        }
    }
}

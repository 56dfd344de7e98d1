/*
 * Maps one row of the CustomList table to a change-tracked entity that holds a set of
 * CustomListValue children and is exposed through ISAPICustomList. The constructor creates the
 * child set as a NotifyingHashSet given attach and detach handlers, which set or clear a child's
 * CustomList back-reference. The collection getter calls the injected lazy loader on each read.
 * Scalar setters skip equal values, raise PropertyChanging and PropertyChanged around the store,
 * then request change detection from the service injected through SetServices. Clone builds a copy
 * through the protected copy constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Collections;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region CustomList

    [Serializable()]
	[Table("CustomList")]
    public partial class CustomList : BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, INotifyPropertyChanging,
        INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPICustomList
    {
	    #region Fields

		/// <summary>
		/// One shared args instance serves all properties, so PropertyChanging carries no property
		/// name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _RecordID;
		private Byte[] _ChangeCtr;
		private int _ListType;
		private int _ListIndex;
		private String _ListName;
		private Boolean _IsSystem;
		/// <summary>
		/// Non-null after construction unless the setter is given null.
		/// </summary>
		private ICollection<CustomListValue> _CustomListValue;

        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion
		#region Extensibility Method Definitions
		private void OnCreated()
		{
			this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}
		
		#endregion
		public CustomList()
		{
			// Created first so a new instance never has a null collection. The set is given this
			// entity and the attach and detach handlers defined below.
			this._CustomListValue = new NotifyingHashSet<CustomListValue>(this,attach_CustomListValue, detach_CustomListValue);
            this.OnCreated();
		}
        
        public CustomList(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // The change detector is not set here; SetServices fills it later and keeps these two.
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
				// Array inequality is by reference, so a new array with the same bytes still
				// raises both events.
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
		[Column("ListType")]
		public int ListType
		{
			get
			{
				return this._ListType;
			}
			set
			{
				if ((this._ListType != value))
				{
					this.SendPropertyChanging();
					this._ListType = value;					
					this.SendPropertyChanged("ListType");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("ListIndex")]
		public int ListIndex
		{
			get
			{
				return this._ListIndex;
			}
			set
			{
				if ((this._ListIndex != value))
				{
					this.SendPropertyChanging();
					this._ListIndex = value;					
					this.SendPropertyChanged("ListIndex");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("ListName")]
        [StringLength(255)]
        public String ListName
		{
			get
			{
				return this._ListName;
			}
			set
			{
				if ((this._ListName != value))
				{
					this.SendPropertyChanging();
					this._ListName = value;					
					this.SendPropertyChanged("ListName");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("IsSystem")]
		public Boolean IsSystem
		{
			get
			{
				return this._IsSystem;
			}
			set
			{
				if ((this._IsSystem != value))
				{
					this.SendPropertyChanging();
					this._IsSystem = value;					
					this.SendPropertyChanged("IsSystem");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
        public ICollection<CustomListValue> CustomListValue
		{
			get
			{
                // Each read asks the loader to load CustomListValue. With services cleared or
                // unset, the getter returns the current set as is.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "CustomListValue");

				if (_LoadInvoker != null)
				    _LoadInvoker.Invoke(_CustomListValue);

                return _CustomListValue;

			}
			set
			{
				// Unlike the scalar setters, there is no equality check and no PropertyChanging or
				// PropertyChanged. A null value is stored as is, and later reads return null.
				this._CustomListValue = value;
				var customListValue = value as NotifyingHashSet<CustomListValue>;
				// Only a NotifyingHashSet receives this entity's services; any other ICollection
				// is stored without them.
				if(customListValue != null)
				    customListValue.InjectEntityServices(this);
				((IEntityServices) this).ForceDetectChanges();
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
		
		private void attach_CustomListValue(CustomListValue entity)
		{
		    // Only PropertyChanging is raised, with the shared nameless args; no PropertyChanged
		    // follows the back-reference change.
		    SendPropertyChanging();
			entity.CustomList = this;
		}
		
		private void detach_CustomListValue(CustomListValue entity)
		{
		    SendPropertyChanging();
			// Clears the child's back-reference to this list.
			entity.CustomList = null;
		}



        /// <summary>
        /// Each factory runs only when its slot is empty, so constructor-supplied services are
        /// kept.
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
            // Afterwards, the collection getter stops calling the loader and setters request no
            // detection.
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
            // Writes the field directly, so no events fire and no detection is requested.
            _RecordID = 0;
        }

        protected CustomList(CustomList source)
            : this() // call other consutrctor since CopyEntity() assumes that the required sub-collections are already initialized.
        {
            CopyEntity(source);
        }

        [MapPropertyFrom("ListName")]
        public String Name
        {
            get { return ListName; }
            // default(String) is null, so any value, null included, passes through unchanged to
            // the ListName setter and raises its events.
            set { ListName = (value == null) ? default(String) : (String)value; }
        }

        [MapPropertyFrom("ListType")]
        public VALNEVIK.Huxley.API.Entities.CustomListType Type
        {
            // The cast is unchecked, so a ListType with no matching CustomListType member yields
            // an undefined enum value. There is no setter; change ListType instead.
            get { return (VALNEVIK.Huxley.API.Entities.CustomListType) ListType; }
        }

        public VALNEVIK.Huxley.Services.API.Entities.ISAPICustomList Clone()
        {
            // CopyEntity decides what the new instance takes from this one.
            return new CustomList(this);
        }

    }
	
	#endregion	
	
    public partial class CustomList
    {
        public override int Id
        {
            // Returns RecordID, which is 0 until an id is assigned or after ResetEntityId.
            get { return RecordID; }
        }
    }
}

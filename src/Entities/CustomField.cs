/*
 * Maps one row of the CustomField table to a change-tracked entity that is also exposed through
 * ISAPICustomField. Each mapped setter ignores a value equal to the current one. Otherwise it
 * raises PropertyChanging, stores the value, raises PropertyChanged and then asks the injected
 * change detector to rescan; that last step does nothing until IEntityServices.SetServices has
 * supplied a detector. Name, Type and Index expose the stored columns under interface names, and
 * Clone builds a new instance through the protected copy constructor.
 */
using System;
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
	#region CustomField

	[Serializable()]
	[Table("CustomField")]
    public class CustomField : BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, INotifyPropertyChanging,
        INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPICustomField
    {
		#region Fields

		/// <summary>
		/// One args object is shared by every instance and every property, so PropertyChanging
		/// handlers cannot tell from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private int _RecordID;
		private Byte[] _ChangeCtr;
		private int _FieldType;
		private int _FieldIndex;
		private String _FieldName;
		private Boolean _IsSystem;

        /// <summary>
        /// Services are NonSerialized, so a deserialized instance has none until SetServices
        /// supplies them.
        /// </summary>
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
			// Subscribes OnPropertyChangedEvent so it receives every PropertyChanged raised by the
			// setters below.
			this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		#endregion
		public CustomField()
		{
			this.OnCreated();
		}
        
        public CustomField(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // Only the loader and invoker are set here. The change detector stays null until
            // SetServices, which will not replace these two.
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
				// Because of the equality guard, assigning the current value raises no events and
				// requests no change detection.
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
				// Byte[] compares by reference, so a new array with identical content still counts
				// as a change and raises both events.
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
		[Column("FieldType")]
		public int FieldType
		{
			get
			{
				return this._FieldType;
			}
			set
			{
				if ((this._FieldType != value))
				{
					this.SendPropertyChanging();
					this._FieldType = value;					
					this.SendPropertyChanged("FieldType");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("FieldIndex")]
		public int FieldIndex
		{
			get
			{
				return this._FieldIndex;
			}
			set
			{
				if ((this._FieldIndex != value))
				{
					this.SendPropertyChanging();
					this._FieldIndex = value;					
					this.SendPropertyChanged("FieldIndex");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute]
		[Column("FieldName")]
        [StringLength(255)]
        public String FieldName
		{
			get
			{
				return this._FieldName;
			}
			set
			{
				if ((this._FieldName != value))
				{
					this.SendPropertyChanging();
					this._FieldName = value;					
					this.SendPropertyChanged("FieldName");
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

        int IEntityServices.RealId
        {
            // Reads the backing field, so it returns 0 for an entity whose id was never assigned
            // or has been reset.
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

        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each factory is invoked only when its slot is empty, so services passed to the
            // constructor or set earlier are kept.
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
            // After clearing, ForceDetectChanges becomes a no-op, but the setters still raise
            // their events.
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
            // Writes the field rather than the RecordID property, so no events are raised and no
            // change detection is requested.
            _RecordID = 0;
        }

        public override int Id
        {
            get { return RecordID; }
        }

        protected CustomField(CustomField source)
            : this() // call other consutrctor since CopyEntity() assumes that the required sub-collections are already initialized.
        {
            CopyEntity(source);
        }
        [MapPropertyFrom("FieldName")]
        public String Name
        {
            get { return FieldName; }
            // default(String) is null, so this forwards value unchanged to the FieldName setter.
            // For example, setting Name to the current FieldName raises nothing.
            set { FieldName = (value == null) ? default(String) : (String)value; }
        }

        public VALNEVIK.Huxley.API.Entities.CustomFieldType Type
        {
            // The stored int is cast without validation, so a FieldType with no matching
            // CustomFieldType member comes back as an undefined enum value. There is no setter;
            // change FieldType instead.
            get { return (VALNEVIK.Huxley.API.Entities.CustomFieldType)FieldType; }
        }

        public int Index
        {
            get { return FieldIndex; }
        }

        public VALNEVIK.Huxley.Services.API.Entities.ISAPICustomField Clone()
        {
            // Returns a separate CustomField built by the copy constructor, with its contents
            // decided by CopyEntity.
            return new Entities.CustomField(this);
        }
    }
	
	#endregion	
}

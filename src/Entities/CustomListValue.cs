using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using VALNEVIK.Huxley.Utilities.Collections;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>Entity class which represents the entity 'CustomListValue'.<br/><br/></summary>
	[Serializable, Table( "CustomListValue" )]
	public class CustomListValue : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject

		, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPICustomListValue, VALNEVIK.Huxley.API.Entities.IIntCustomListValue, VALNEVIK.Huxley.API.Entities.ICustomListValue, VALNEVIK.Huxley.API.Core.IAggregateRoot, VALNEVIK.Huxley.API.Core.IBusinessObject, VALNEVIK.Huxley.API.Core.IDomainObject, System.IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>, VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, VALNEVIK.Huxley.API.Core.IRowVersion, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Entities.ISAPICustomListValue>
	{
		/// <summary>
		/// The same args object is reused for every PropertyChanging event, so listeners never
		/// learn which property is about to change; the name is passed only with PropertyChanged.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

#pragma warning disable CS0169 // For compatibilty with mapping generated code
		private 	int _RecordID;
		private 	byte[] _ChangeCtr;
		private 	int _CustomListRecordId;
		private 	string _Value;
		private 	CustomList _CustomList;
		private 	ICollection<CardCustomListValue> _CardCustomListValue;
		private 	ICollection<InventoryCustomListValue> _InventoryCustomListValue;
		private 	ICollection<PayRunCustomListValue> _PayRunCustomListValue;
#pragma warning restore CS0169

        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
		private void OnCreated()
		{
			this.PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>Initializes a new instance of the <see cref="CustomListValue"/> class.</summary>
		public CustomListValue()
        {
			this._CustomList=null;
 			// Each collection is wired to attach and detach callbacks, so adding or removing a
 			// child keeps the child's CustomListValue reference in step with the set.
 			this._CardCustomListValue=new NotifyingHashSet<Huxley.BusinessLayer.Entities.CardCustomListValue>(this, attach_CardCustomListValue, detach_CardCustomListValue);
 			this._InventoryCustomListValue=new NotifyingHashSet<Huxley.BusinessLayer.Entities.InventoryCustomListValue>(this, attach_InventoryCustomListValue, detach_InventoryCustomListValue);
 			this._PayRunCustomListValue=new NotifyingHashSet<Huxley.BusinessLayer.Entities.PayRunCustomListValue>(this, attach_PayRunCustomListValue, detach_PayRunCustomListValue);
			// OnCreated runs last so the handler is subscribed only after the collections exist.
			OnCreated();
		}

        public CustomListValue(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
		
		#region Class Property Declarations
		/// <summary>Represents the RecordID property of the CustomListValue Entity<br/><br/></summary>
		/// <remarks>Mapped to column: CustomListValue.RecordID<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): int, 0, 0, 10, False , True, True, False<br/>Property type characteristics (type, precision, scale, nullable): System.Int32, 0, 10, False</remarks>
		[MappedAttribute, Key, Column("RecordID")]
		public int RecordID { get { return _RecordID; } set { if( _RecordID != value ) { this.SendPropertyChanging();_RecordID = value; this.SendPropertyChanged("RecordID"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the ChangeCtr property of the CustomListValue Entity<br/><br/>Concurrency Control Information</summary>
		/// <remarks>Mapped to column: CustomListValue.ChangeCtr<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): timestamp, 0, 0, 8, False , False, True, False<br/>Property type characteristics (type, precision, scale, nullable): System.Byte[], 0, 0, False</remarks>
		[MappedAttribute, Timestamp, Column("ChangeCtr")]
		public byte[] ChangeCtr { get { return _ChangeCtr; } set { if( _ChangeCtr != value ) { this.SendPropertyChanging();_ChangeCtr = value; this.SendPropertyChanged("ChangeCtr"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the CustomListRecordId property of the CustomListValue Entity<br/><br/></summary>
		/// <remarks>Mapped to column: CustomListValue.CustomListRecordId<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): int, 0, 0, 10, False , False, False, True<br/>Property type characteristics (type, precision, scale, nullable): System.Int32, 0, 10, False</remarks>
		[MappedAttribute, Column("CustomListRecordId")]
		public int CustomListRecordId { get { return _CustomListRecordId; } set { if( _CustomListRecordId != value ) { this.SendPropertyChanging();_CustomListRecordId = value; this.SendPropertyChanged("CustomListRecordId"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the Value property of the CustomListValue Entity<br/><br/></summary>
        /// <remarks>Mapped to column: CustomListValue.Value<br/>Table field type characteristics (type, precision, scale, length, nullable, is-PK, is-identity, is-FK): nvarchar, 0, 0, 255, True , False, False, False<br/>Property type characteristics (type, precision, scale, nullable): System.String, 0, 0, False</remarks>
		[MappedAttribute, StringLength(255), Column("Value")]
		public string Value { get { return _Value; } set { if( _Value != value ) { this.SendPropertyChanging();_Value = value; this.SendPropertyChanged("Value"); ((IEntityServices)this).ForceDetectChanges();} } }

		/// <summary>Represents the navigator which is mapped onto the association 'FK_CustomListValue_CustomList'.<br/></summary>
		[MappedAttribute]
		public Huxley.BusinessLayer.Entities.CustomList CustomList
		{
            get
            {
                // The loader fills _CustomList before it is read, so the getter returns the
                // related list and not the null that the constructor set.
                _LazyLoader?.Load(this, "CustomList");
                _LoadInvoker?.Invoke(_CustomList);

                return _CustomList;
            }
			set
            {
				var previousValue = this._CustomList;
				// Reference comparison is used, so assigning an equal but separate CustomList
				// instance still relinks and raises change events.
				if(!object.ReferenceEquals(previousValue, value))
				{
					this.SendPropertyChanging();
					if(previousValue != null)
					{
						// Remove this Entity from the list in the old related entity.
						this._CustomList=null;
						previousValue.CustomListValue.Remove(this);
					}
					this._CustomList = value;
					if( value!=null)
                    {
						// Adding to the new list keeps both sides of the association consistent
						// without a separate call.
						value.CustomListValue.Add(this);
							// The foreign key is copied from the list's RealId, so a list that has
							// not been saved yet gives its unsaved key, often 0, until it is
							// saved.
							_CustomListRecordId = ((IEntityServices)value).RealId;
					}
					else
						_CustomListRecordId = default(int);
					this.SendPropertyChanged("CustomList");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Represents the collection of navigators to the related entities of type 'CardCustomListValue' which are mapped onto the association 'FK_CardCustomListValue_CustomListValue'<br/></summary>
		[MappedAttribute]
		public ICollection<Huxley.BusinessLayer.Entities.CardCustomListValue> CardCustomListValue
		{
			get
			{
                _LazyLoader?.Load(this, "CardCustomListValue");
				_LoadInvoker?.Invoke(_CardCustomListValue);

                return _CardCustomListValue;
			}
			set
			{
				// A replacement collection is kept as given; it is linked to this entity's
				// services only when it is a NotifyingHashSet, and any other collection type gets
				// no attach or detach sync.
				this._CardCustomListValue = value;
                ((value as NotifyingHashSet<CardCustomListValue>))?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
		}

		/// <summary>Represents the collection of navigators to the related entities of type 'InventoryCustomListValue' which are mapped onto the association 'FK_InventoryCustomListValue_CustomListValue'<br/></summary>
		[MappedAttribute]
		public ICollection<Huxley.BusinessLayer.Entities.InventoryCustomListValue> InventoryCustomListValue
		{
			get
			{
                _LazyLoader?.Load(this, "InventoryCustomListValue");
				_LoadInvoker?.Invoke(_InventoryCustomListValue);

                return _InventoryCustomListValue;
			}
			set
			{
				this._InventoryCustomListValue = value;
                ((value as NotifyingHashSet<InventoryCustomListValue>))?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
		}

		/// <summary>Represents the collection of navigators to the related entities of type 'PayRunCustomListValue' which are mapped onto the association 'PayRunCustomListValue_CustomListValue'<br/></summary>
		[MappedAttribute]
		public ICollection<Huxley.BusinessLayer.Entities.PayRunCustomListValue> PayRunCustomListValue
		{
			get
			{
                _LazyLoader?.Load(this, "PayRunCustomListValue");
				_LoadInvoker?.Invoke(_PayRunCustomListValue);

                return _PayRunCustomListValue;
			}
			set
			{
				this._PayRunCustomListValue = value;
                ((value as NotifyingHashSet<PayRunCustomListValue>))?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
		}

		#endregion
		
		#region INotifyPropertyChanged Members

		/// <summary>
		/// eventhandler stub for INotifyPropertyChanging which is Send when a property is changed through it's property setter.
		/// </summary>
		[field:NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;


		/// <summary>
		/// eventhandler stub for INotifyPropertyChanged which is Send when a property is changed through it's property setter.
		/// </summary>
		[field:NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// Raises the PropertyChanging event. 
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if(this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raises the PropertyChanged event. 
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if(this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		

		private void attach_CardCustomListValue( Huxley.BusinessLayer.Entities.CardCustomListValue entity )
		{
			this.SendPropertyChanging();
			// The child sets its own navigator to this value; the change event is raised first so
			// listeners see the state before the link.
			entity.CustomListValue = this;
		}

		private void detach_CardCustomListValue( Huxley.BusinessLayer.Entities.CardCustomListValue entity )
		{
			this.SendPropertyChanging();
			entity.CustomListValue=null;
		}

		private void attach_InventoryCustomListValue( Huxley.BusinessLayer.Entities.InventoryCustomListValue entity )
		{
			this.SendPropertyChanging();
			entity.CustomListValue = this;
		}

		private void detach_InventoryCustomListValue( Huxley.BusinessLayer.Entities.InventoryCustomListValue entity )
		{
			this.SendPropertyChanging();
			entity.CustomListValue=null;
		}

		private void attach_PayRunCustomListValue( Huxley.BusinessLayer.Entities.PayRunCustomListValue entity )
		{
			this.SendPropertyChanging();
			entity.CustomListValue = this;
		}

		private void detach_PayRunCustomListValue( Huxley.BusinessLayer.Entities.PayRunCustomListValue entity )
		{
			this.SendPropertyChanging();
			entity.CustomListValue=null;
		}
		
		int IEntityServices.RealId { get { return _RecordID; } }

        /// <summary>
        /// Each service is filled only when it is still null, so services passed to the constructor
        /// or set earlier are never overwritten, and a factory is not called for a slot that is
        /// already filled.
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

        /// <summary>
        /// Clearing the services turns off lazy loading and forced change detection until
        /// SetServices is called again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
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

        /// <summary>
        /// The key field is written directly, so no change events are raised and change detection
        /// is not forced.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        /// <summary>
        /// The copy starts from a fully built instance, with its own empty collections and event
        /// hookup, before CopyEntity copies the source's values.
        /// </summary>
        protected CustomListValue(CustomListValue source) : this()
        {
            this.CopyEntity(source);
        }

        public override int Id
        {
            get { return RecordID; }
        }

        string ICustomListValue.Value
        {
            get { return this.Value; }
            set { this.Value = value; }
        }

        /// <summary>
        /// This is another name for CustomListRecordId, so writing it goes through the same change
        /// notification.
        /// </summary>
        public int CustomListId
        {
            get { return this.CustomListRecordId; }
            set { this.CustomListRecordId = value; }
        }

        /// <summary>
        /// IsSystem has no mapping attribute and is kept only in memory.
        /// </summary>
        public bool IsSystem { get; set; }

        public ISAPICustomListValue Clone()
        {
            return new CustomListValue(this);
        }
    }
}

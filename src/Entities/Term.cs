namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    #region	using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;
    using Microsoft.EntityFrameworkCore ;
    using Microsoft.EntityFrameworkCore.Infrastructure ;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.DataAccessLayer.Queries;
    using VALNEVIK.Huxley.ServiceModel;
    using VALNEVIK.Huxley.Utilities.Context ;
    using VALNEVIK.Huxley.Utilities.Collections ;
    using VALNEVIK.Huxley.ValidationFramework;
    using VALNEVIK.Huxley.API.Core;

    #endregion
    
    /// <summary>
    /// Entity class for entity Term.
    /// </summary>
    [System.Serializable]
	[Table("Term")]
	public class Term : DatabaseEntityBase, IBusinessEntity, IEntityServices, ICloneable<Term>
    {
        #region Static Variables

		/// <summary>
		/// One shared instance with an empty property name is used for every PropertyChanging
		/// event, so listeners cannot tell from the event which property is about to change.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#endregion

        #region Attributes

		/// <summary>
		/// NonSerialized keeps the service references out of serialized copies. A deserialized Term
		/// has no loader, invoker or change detection until SetServices is called.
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
		/// Initializes a new instance of the <see cref="Term"/> class.
		/// </summary>
        public Term()
        {
			// Every navigation collection is created in the constructor, so none of them is null
			// on a new instance. Adding an item calls attach, which sets the item's Term to this
			// entity, and removing an item calls detach, which clears it. This keeps both sides of
			// the relationship in step.
			this._SaleEvent = new NotifyingHashSet<SaleEvent>(this, attach_SaleEvent, detach_SaleEvent);
			this._SaleEventTemplate = new NotifyingHashSet<SaleEventTemplate>(this, attach_SaleEventTemplate, detach_SaleEventTemplate);
			this._PurchaseEvent = new NotifyingHashSet<PurchaseEvent>(this, attach_PurchaseEvent, detach_PurchaseEvent);
			this._PurchaseEventTemplate = new NotifyingHashSet<PurchaseEventTemplate>(this, attach_PurchaseEventTemplate, detach_PurchaseEventTemplate);
			this._CustomerSellingDetails = new NotifyingHashSet<CustomerSellingDetails>(this, attach_CustomerSellingDetails, detach_CustomerSellingDetails);
			this._PurchaseOrder = new NotifyingHashSet<PurchaseOrder>(this, attach_PurchaseOrder, detach_PurchaseOrder);
			this._PurchaseOrderTemplate = new NotifyingHashSet<PurchaseOrderTemplate>(this, attach_PurchaseOrderTemplate, detach_PurchaseOrderTemplate);
			this._PurchaseQuote = new NotifyingHashSet<PurchaseQuote>(this, attach_PurchaseQuote, detach_PurchaseQuote);
			this._PurchaseQuoteTemplate = new NotifyingHashSet<PurchaseQuoteTemplate>(this, attach_PurchaseQuoteTemplate, detach_PurchaseQuoteTemplate);
			this._SaleOrder = new NotifyingHashSet<SaleOrder>(this, attach_SaleOrder, detach_SaleOrder);
			this._SaleOrderTemplate = new NotifyingHashSet<SaleOrderTemplate>(this, attach_SaleOrderTemplate, detach_SaleOrderTemplate);
			this._SaleQuote = new NotifyingHashSet<SaleQuote>(this, attach_SaleQuote, detach_SaleQuote);
			this._SaleQuoteTemplate = new NotifyingHashSet<SaleQuoteTemplate>(this, attach_SaleQuoteTemplate, detach_SaleQuoteTemplate);
			this._SupplierBuyingDetails = new NotifyingHashSet<SupplierBuyingDetails>(this, attach_SupplierBuyingDetails, detach_SupplierBuyingDetails);
        }

		/// <summary>
		/// This constructor stores only the loader and the invoker. ForceDetectChanges stays null
		/// until SetServices provides it.
		/// </summary>
		public Term (ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
			this._LazyLoader = lazyLoader ;
			this._LoadInvoker = loadInvoker ;
        }

		#endregion
	
		#region Properties

		/// <summary>
		///	Holds the value for the _RecordID field.
		/// </summary>
		int _RecordID;

        /// <summary>
        /// Gets or sets the RecordID value.
        /// </summary>
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{ 
				return _RecordID;
			}
            set 
            {
				// The events and ForceDetectChanges run only when the value differs, so assigning
				// the same value again does not mark the entity as changed.
				if (this._RecordID != value)
				{
					// PropertyChanging is raised before the field is written, so a listener still
					// sees the old value. PropertyChanged is raised after the write.
					SendPropertyChanging () ;
			        this._RecordID = value;
					SendPropertyChanged("RecordID");
					(this as IEntityServices).ForceDetectChanges() ;
				}
            }
		}

		/// <summary>
		///	Holds the value for the _ChangeCtr field.
		/// </summary>
		byte[] _ChangeCtr;

		[MappedAttribute()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{ 
				return _ChangeCtr;
			}
            set 
            {
				// Byte arrays are compared by reference. Assigning a new array with the same bytes
				// still counts as a change and raises the events.
				if (this._ChangeCtr != value)
				{
					SendPropertyChanging () ;
			        this._ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					(this as IEntityServices).ForceDetectChanges() ;
				}
            }
		}

		/// <summary>
		///	Holds the value for the _PaymentType field.
		/// </summary>
		short _PaymentType;

		[MappedAttribute()]

		[Column("PaymentType")]
		public short PaymentType
		{
			get
			{ 
				return _PaymentType;
			}
            set 
            {
				if (this._PaymentType != value)
				{
					SendPropertyChanging () ;
			        this._PaymentType = value;
					SendPropertyChanged("PaymentType");
					(this as IEntityServices).ForceDetectChanges() ;
				}
            }
		}

		/// <summary>
		///	Holds the value for the _NumberOfDaysForDiscount field.
		/// </summary>
		int _NumberOfDaysForDiscount;

		[MappedAttribute()]

		[Column("NumberOfDaysForDiscount")]
		public int NumberOfDaysForDiscount
		{
			get
			{ 
				return _NumberOfDaysForDiscount;
			}
            set 
            {
				if (this._NumberOfDaysForDiscount != value)
				{
					SendPropertyChanging () ;
			        this._NumberOfDaysForDiscount = value;
					SendPropertyChanged("NumberOfDaysForDiscount");
					(this as IEntityServices).ForceDetectChanges() ;
				}
            }
		}

		/// <summary>
		///	Holds the value for the _NumberOfDaysForBalanceDue field.
		/// </summary>
		int _NumberOfDaysForBalanceDue;

		[MappedAttribute()]

		[Column("NumberOfDaysForBalanceDue")]
		public int NumberOfDaysForBalanceDue
		{
			get
			{ 
				return _NumberOfDaysForBalanceDue;
			}
            set 
            {
				if (this._NumberOfDaysForBalanceDue != value)
				{
					SendPropertyChanging () ;
			        this._NumberOfDaysForBalanceDue = value;
					SendPropertyChanged("NumberOfDaysForBalanceDue");
					(this as IEntityServices).ForceDetectChanges() ;
				}
            }
		}

		/// <summary>
		///	Holds the value for the _DiscountForEarlyPayment field.
		/// </summary>
		double _DiscountForEarlyPayment;

		[MappedAttribute()]

		[Column("DiscountForEarlyPayment")]
		public double DiscountForEarlyPayment
		{
			get
			{ 
				return _DiscountForEarlyPayment;
			}
            set 
            {
				// Doubles are compared exactly here. A value that differs only in its last bit
				// still counts as a change.
				if (this._DiscountForEarlyPayment != value)
				{
					SendPropertyChanging () ;
			        this._DiscountForEarlyPayment = value;
					SendPropertyChanged("DiscountForEarlyPayment");
					(this as IEntityServices).ForceDetectChanges() ;
				}
            }
		}

		/// <summary>
		///	Holds the value for the _ChargeForLatePayment field.
		/// </summary>
		double _ChargeForLatePayment;

		[MappedAttribute()]

		[Column("ChargeForLatePayment")]
		public double ChargeForLatePayment
		{
			get
			{ 
				return _ChargeForLatePayment;
			}
            set 
            {
				if (this._ChargeForLatePayment != value)
				{
					SendPropertyChanging () ;
			        this._ChargeForLatePayment = value;
					SendPropertyChanged("ChargeForLatePayment");
					(this as IEntityServices).ForceDetectChanges() ;
				}
            }
		}

		/// <summary>
		///	Holds the value for the _SaleEvent field.
		/// </summary>
		ICollection<SaleEvent> _SaleEvent;
		[MappedAttribute()]
		public ICollection<SaleEvent> SaleEvent
		{
			// Every read first asks the lazy loader, when one is set, to load "SaleEvent" and then
			// passes the current set to the load invoker. The string must match the property name
			// for loading to work.
			get
			{
				_LazyLoader?.Load(this, "SaleEvent");
				_LoadInvoker?.Invoke(_SaleEvent);
				return _SaleEvent;
			}
			// The setter replaces the whole collection. Services are injected only when the new
			// value is a NotifyingHashSet. A plain collection, or null, gets no attach or detach
			// handling, so items added to it will not have their Term set.
			set
			{
				this._SaleEvent = value;
				(value as NotifyingHashSet<SaleEvent>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _SaleEventTemplate field.
		/// </summary>
		ICollection<SaleEventTemplate> _SaleEventTemplate;
		[MappedAttribute()]
		public ICollection<SaleEventTemplate> SaleEventTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "SaleEventTemplate");
				_LoadInvoker?.Invoke(_SaleEventTemplate);
				return _SaleEventTemplate;
			}
			set
			{
				this._SaleEventTemplate = value;
				(value as NotifyingHashSet<SaleEventTemplate>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _PurchaseEvent field.
		/// </summary>
		ICollection<PurchaseEvent> _PurchaseEvent;
		[MappedAttribute()]
		public ICollection<PurchaseEvent> PurchaseEvent
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseEvent");
				_LoadInvoker?.Invoke(_PurchaseEvent);
				return _PurchaseEvent;
			}
			set
			{
				this._PurchaseEvent = value;
				(value as NotifyingHashSet<PurchaseEvent>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _PurchaseEventTemplate field.
		/// </summary>
		ICollection<PurchaseEventTemplate> _PurchaseEventTemplate;
		[MappedAttribute()]
		public ICollection<PurchaseEventTemplate> PurchaseEventTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseEventTemplate");
				_LoadInvoker?.Invoke(_PurchaseEventTemplate);
				return _PurchaseEventTemplate;
			}
			set
			{
				this._PurchaseEventTemplate = value;
				(value as NotifyingHashSet<PurchaseEventTemplate>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _CustomerSellingDetails field.
		/// </summary>
		ICollection<CustomerSellingDetails> _CustomerSellingDetails;
		[MappedAttribute()]
		public ICollection<CustomerSellingDetails> CustomerSellingDetails
		{
			get
			{
				_LazyLoader?.Load(this, "CustomerSellingDetails");
				_LoadInvoker?.Invoke(_CustomerSellingDetails);
				return _CustomerSellingDetails;
			}
			set
			{
				this._CustomerSellingDetails = value;
				(value as NotifyingHashSet<CustomerSellingDetails>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _PurchaseOrder field.
		/// </summary>
		ICollection<PurchaseOrder> _PurchaseOrder;
		[MappedAttribute()]
		public ICollection<PurchaseOrder> PurchaseOrder
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseOrder");
				_LoadInvoker?.Invoke(_PurchaseOrder);
				return _PurchaseOrder;
			}
			set
			{
				this._PurchaseOrder = value;
				(value as NotifyingHashSet<PurchaseOrder>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _PurchaseOrderTemplate field.
		/// </summary>
		ICollection<PurchaseOrderTemplate> _PurchaseOrderTemplate;
		[MappedAttribute()]
		public ICollection<PurchaseOrderTemplate> PurchaseOrderTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseOrderTemplate");
				_LoadInvoker?.Invoke(_PurchaseOrderTemplate);
				return _PurchaseOrderTemplate;
			}
			set
			{
				this._PurchaseOrderTemplate = value;
				(value as NotifyingHashSet<PurchaseOrderTemplate>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _PurchaseQuote field.
		/// </summary>
		ICollection<PurchaseQuote> _PurchaseQuote;
		[MappedAttribute()]
		public ICollection<PurchaseQuote> PurchaseQuote
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseQuote");
				_LoadInvoker?.Invoke(_PurchaseQuote);
				return _PurchaseQuote;
			}
			set
			{
				this._PurchaseQuote = value;
				(value as NotifyingHashSet<PurchaseQuote>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _PurchaseQuoteTemplate field.
		/// </summary>
		ICollection<PurchaseQuoteTemplate> _PurchaseQuoteTemplate;
		[MappedAttribute()]
		public ICollection<PurchaseQuoteTemplate> PurchaseQuoteTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseQuoteTemplate");
				_LoadInvoker?.Invoke(_PurchaseQuoteTemplate);
				return _PurchaseQuoteTemplate;
			}
			set
			{
				this._PurchaseQuoteTemplate = value;
				(value as NotifyingHashSet<PurchaseQuoteTemplate>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _SaleOrder field.
		/// </summary>
		ICollection<SaleOrder> _SaleOrder;
		[MappedAttribute()]
		public ICollection<SaleOrder> SaleOrder
		{
			get
			{
				_LazyLoader?.Load(this, "SaleOrder");
				_LoadInvoker?.Invoke(_SaleOrder);
				return _SaleOrder;
			}
			set
			{
				this._SaleOrder = value;
				(value as NotifyingHashSet<SaleOrder>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _SaleOrderTemplate field.
		/// </summary>
		ICollection<SaleOrderTemplate> _SaleOrderTemplate;
		[MappedAttribute()]
		public ICollection<SaleOrderTemplate> SaleOrderTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "SaleOrderTemplate");
				_LoadInvoker?.Invoke(_SaleOrderTemplate);
				return _SaleOrderTemplate;
			}
			set
			{
				this._SaleOrderTemplate = value;
				(value as NotifyingHashSet<SaleOrderTemplate>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _SaleQuote field.
		/// </summary>
		ICollection<SaleQuote> _SaleQuote;
		[MappedAttribute()]
		public ICollection<SaleQuote> SaleQuote
		{
			get
			{
				_LazyLoader?.Load(this, "SaleQuote");
				_LoadInvoker?.Invoke(_SaleQuote);
				return _SaleQuote;
			}
			set
			{
				this._SaleQuote = value;
				(value as NotifyingHashSet<SaleQuote>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _SaleQuoteTemplate field.
		/// </summary>
		ICollection<SaleQuoteTemplate> _SaleQuoteTemplate;
		[MappedAttribute()]
		public ICollection<SaleQuoteTemplate> SaleQuoteTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "SaleQuoteTemplate");
				_LoadInvoker?.Invoke(_SaleQuoteTemplate);
				return _SaleQuoteTemplate;
			}
			set
			{
				this._SaleQuoteTemplate = value;
				(value as NotifyingHashSet<SaleQuoteTemplate>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}

		/// <summary>
		///	Holds the value for the _SupplierBuyingDetails field.
		/// </summary>
		ICollection<SupplierBuyingDetails> _SupplierBuyingDetails;
		[MappedAttribute()]
		public ICollection<SupplierBuyingDetails> SupplierBuyingDetails
		{
			get
			{
				_LazyLoader?.Load(this, "SupplierBuyingDetails");
				_LoadInvoker?.Invoke(_SupplierBuyingDetails);
				return _SupplierBuyingDetails;
			}
			set
			{
				this._SupplierBuyingDetails = value;
				(value as NotifyingHashSet<SupplierBuyingDetails>)?.InjectEntityServices(this);
				(this as IEntityServices).ForceDetectChanges() ;
			}
		}		
		#endregion
		#region Notification Framework

		/// <summary>
		/// The field: target puts NonSerialized on the event's backing delegates, so subscribers
		/// are not serialized with the entity.
		/// </summary>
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

		#endregion

		#region Join Entity Attach / Detach Helper Methods

		/// <summary>
		/// Helper method for attaching entity SaleEvent to this object
		/// </summary>
		private void attach_SaleEvent(SaleEvent entity)
		{
			// The change notice goes to this entity's listeners before the child's Term is
			// changed.
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity SaleEvent from this object
		/// </summary>
		private void detach_SaleEvent(SaleEvent entity)
		{
			this.SendPropertyChanging();
			// Setting the child's Term to null leaves the child without a term. It is not deleted.
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity SaleEventTemplate to this object
		/// </summary>
		private void attach_SaleEventTemplate(SaleEventTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity SaleEventTemplate from this object
		/// </summary>
		private void detach_SaleEventTemplate(SaleEventTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity PurchaseEvent to this object
		/// </summary>
		private void attach_PurchaseEvent(PurchaseEvent entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity PurchaseEvent from this object
		/// </summary>
		private void detach_PurchaseEvent(PurchaseEvent entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity PurchaseEventTemplate to this object
		/// </summary>
		private void attach_PurchaseEventTemplate(PurchaseEventTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity PurchaseEventTemplate from this object
		/// </summary>
		private void detach_PurchaseEventTemplate(PurchaseEventTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity CustomerSellingDetails to this object
		/// </summary>
		private void attach_CustomerSellingDetails(CustomerSellingDetails entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity CustomerSellingDetails from this object
		/// </summary>
		private void detach_CustomerSellingDetails(CustomerSellingDetails entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity PurchaseOrder to this object
		/// </summary>
		private void attach_PurchaseOrder(PurchaseOrder entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity PurchaseOrder from this object
		/// </summary>
		private void detach_PurchaseOrder(PurchaseOrder entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity PurchaseOrderTemplate to this object
		/// </summary>
		private void attach_PurchaseOrderTemplate(PurchaseOrderTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity PurchaseOrderTemplate from this object
		/// </summary>
		private void detach_PurchaseOrderTemplate(PurchaseOrderTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity PurchaseQuote to this object
		/// </summary>
		private void attach_PurchaseQuote(PurchaseQuote entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity PurchaseQuote from this object
		/// </summary>
		private void detach_PurchaseQuote(PurchaseQuote entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity PurchaseQuoteTemplate to this object
		/// </summary>
		private void attach_PurchaseQuoteTemplate(PurchaseQuoteTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity PurchaseQuoteTemplate from this object
		/// </summary>
		private void detach_PurchaseQuoteTemplate(PurchaseQuoteTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity SaleOrder to this object
		/// </summary>
		private void attach_SaleOrder(SaleOrder entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity SaleOrder from this object
		/// </summary>
		private void detach_SaleOrder(SaleOrder entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity SaleOrderTemplate to this object
		/// </summary>
		private void attach_SaleOrderTemplate(SaleOrderTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity SaleOrderTemplate from this object
		/// </summary>
		private void detach_SaleOrderTemplate(SaleOrderTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity SaleQuote to this object
		/// </summary>
		private void attach_SaleQuote(SaleQuote entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity SaleQuote from this object
		/// </summary>
		private void detach_SaleQuote(SaleQuote entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity SaleQuoteTemplate to this object
		/// </summary>
		private void attach_SaleQuoteTemplate(SaleQuoteTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity SaleQuoteTemplate from this object
		/// </summary>
		private void detach_SaleQuoteTemplate(SaleQuoteTemplate entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}

		/// <summary>
		/// Helper method for attaching entity SupplierBuyingDetails to this object
		/// </summary>
		private void attach_SupplierBuyingDetails(SupplierBuyingDetails entity)
		{
			this.SendPropertyChanging();
			entity.Term = this;
		}

		/// <summary>
		/// Helper method for detaching entity SupplierBuyingDetails from this object
		/// </summary>
		private void detach_SupplierBuyingDetails(SupplierBuyingDetails entity)
		{
			this.SendPropertyChanging();
			entity.Term = null;
		}
		#endregion

		#region IEntityServices Members
		/// <summary>
		/// This returns the stored key directly. It is 0 for an unsaved entity or after
		/// ResetEntityId.
		/// </summary>
		int IEntityServices.RealId
		{
			get { return this._RecordID; }
		}
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader,
									 Func<ILoadInvoker> loadInvoker,
									 Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each service is set only while its field is still null. Services that are already
			// present, such as those passed to the constructor, are not replaced. Each factory is
			// called only when its field is empty.
			if (this._LazyLoader == null)
				this._LazyLoader = lazyLoader();
			if (this._LoadInvoker == null)
				this._LoadInvoker = loadInvoker();
			if (this._ForceDetectChanges == null)
				this._ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			// After this call the lazy loader, load invoker and change detection stop silently.
			// Collection getters return whatever is already in memory, and setters no longer
			// trigger change detection.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (this._ForceDetectChanges != null)
				this._ForceDetectChanges.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			// This writes the field directly and bypasses the RecordID setter. It raises no change
			// events and does not call ForceDetectChanges.
			this._RecordID = 0;
		}
		#endregion

		#region Clone

		/// <summary>
        ///    Initializes a new instance of the <see cref="Term"/> class as a copy of the specified source <see cref="Term"/> object. 
		/// </summary>        
		/// <param name="source">Source <see cref="Term"/> object.</param>
		protected Term (Term source) : this()
		{
			CopyEntity(source);
		}

		/// <summary>
		/// Create a copy of this <see cref="Term"/> object.
		/// </summary>
		public Term Clone()
		{
			return new Term(this);
		}

		#endregion

        #region	Factory Methods

		/// <summary>
		/// Returns a value object matching this instance.
		/// </summary>
		public TermVO CreateValueObject()
		{
			// The value object receives only the payment type, the two day counts, the discount
			// and the late charge. RecordID and ChangeCtr are not included. This throws when
			// PaymentType is out of range.
			TermVO returnValue = new TermVO();
			ConvertDataEntityToValueObject(returnValue, this);
			return returnValue;
		}

		#endregion

		#region	Conversion Factory Methods

		/// <summary>
		/// Create a new instance of the Term class based on an existing value object
		/// </summary>
		/// <param name="termValueObject">Value Object to use as basis for DataEntity</param>
		/// <returns>Instance of data entity</returns>
		public static Term CreateDataEntity(ITerm termValueObject)
		{
			// The new entity has RecordID 0 and no ChangeCtr, because the value object supplies
			// neither. Its setters raise events, but no services are attached yet, so no change
			// detection runs.
			var termDataEntity = new Term();
			ConvertValueObjectToDataEntity(termDataEntity, termValueObject);
			return termDataEntity;
		}

		/// <summary>
		/// Copies the values of an existing Term into a value object.
		/// </summary>
		/// <param name="termVO">The value object to be updated.</param>
		/// <param name="term">The existing Term to use.</param>
		public static void ConvertDataEntityToValueObject(ITerm termVO, Term term)
		{
            // PaymentType is stored as a short but is only accepted in the range 0 to 5 before it
            // is cast to TermsPaymentType. A stored value outside that range throws
            // HuxleyDataException rather than producing an enum value with no name. The reverse
            // conversion does not check the range, so the check here is the only guard when data
            // is read.
            if (term.PaymentType < 0 || term.PaymentType > 5)
            {
                throw new HuxleyDataException(ExceptionCodes.TotAccountRepositoryDataMappingInconsistentData,
                    "Data Entity Term.PaymentType is out of range. Unable to convert into TermsPaymentType");
            }
            termVO.PaymentType = (TermsPaymentType)term.PaymentType;

			termVO.NumberOfDaysForDiscount = term.NumberOfDaysForDiscount;

						termVO.NumberOfDaysForBalanceDue = term.NumberOfDaysForBalanceDue;

						termVO.DiscountForEarlyPayment = term.DiscountForEarlyPayment;

						termVO.ChargeForLatePayment = term.ChargeForLatePayment;
		}

		/// <summary>
		/// Updates an existing Term from a value object.
		/// </summary>
		/// <param name="term">The Term object to be updated.</param>
		/// <param name="termVO">The value object to use as the source of the update.</param>
		public static void ConvertValueObjectToDataEntity(Term term, ITerm termVO)
        {

            // Convert.ToInt16 takes the enum's underlying number. A TermsPaymentType of 3 is
            // stored as the short 3, so the two conversions round-trip for every value from 0 to
            // 5.
            term.PaymentType = Convert.ToInt16(termVO.PaymentType);

			term.NumberOfDaysForDiscount = termVO.NumberOfDaysForDiscount;

			term.NumberOfDaysForBalanceDue = termVO.NumberOfDaysForBalanceDue;

			term.DiscountForEarlyPayment = termVO.DiscountForEarlyPayment;

			term.ChargeForLatePayment = termVO.ChargeForLatePayment;
        }
        #endregion

        #region Dynamic Object Conversions

		/// <summary>
		/// This fills the private fields directly. No change events are raised and
		/// ForceDetectChanges is not called, so building an entity from a query row is not recorded
		/// as an edit. Each row member must carry the "Term" prefix, for example TermRecordID. A
		/// missing member fails at run time through the dynamic binder, and a member of the wrong
		/// type fails when it is assigned to the typed field.
		/// </summary>
		internal static Term CreateFromDynamic(dynamic dynObj)
		{
			var newI = new Term();
			
			// RecordID and ChangeCtr are copied from the row here, although the value-object
			// conversions never copy them. This is the only conversion in this class that keeps
			// the key and the concurrency stamp.
			newI._RecordID = dynObj.TermRecordID;

			newI._ChangeCtr = dynObj.TermChangeCtr;

			newI._PaymentType = dynObj.TermPaymentType;

			newI._NumberOfDaysForDiscount = dynObj.TermNumberOfDaysForDiscount;

			newI._NumberOfDaysForBalanceDue = dynObj.TermNumberOfDaysForBalanceDue;

			newI._DiscountForEarlyPayment = dynObj.TermDiscountForEarlyPayment;

			newI._ChargeForLatePayment = dynObj.TermChargeForLatePayment;

			return newI;
		}

		#endregion
    }
}

/*
 * Maps one row of the TaxTransaction table as an entity with a date, a tax code id, a collected
 * flag, a lazily loaded TaxCode reference and a mapped TaxTransactionComponent collection. Each
 * setter raises changing and changed events and asks the injected change-detection service to
 * rescan. Callers work on a separate in-memory `_component` list: OnLoaded fills it from the
 * mapped collection, and PrepareForInsert and PrepareForUpdate copy it back before saving. The
 * effective tax totals, Clone, Duplicate and the attach and delete lists all read `_component`,
 * not the mapped collection.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.SqlTypes;
	using System.Linq;
	using System.Runtime.Serialization;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.DataAccessLayer.Utilities;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	
	[Serializable]
	[Table("TaxTransaction")]
	public class TaxTransaction : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, ISAPITaxTransaction, ILoadable
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private System.DateTime _Date;
		private int _TaxCodeId;
		private bool _IsCollected;
		
		[NonSerialized]
		private TaxCode _TaxCode;
		
		private System.Collections.Generic.ICollection<TaxTransactionComponent> _TaxTransactionComponent;
		
		/// <summary>
		/// These services start null and can be supplied by the two-argument constructor or by
		/// SetServices. While they are null, the navigation getters return only what is already in
		/// memory, and ForceDetectChanges does nothing.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		private const string PROPERTY_DATE = "Date";
		private const string PROPERTY_TAXCODE = "TaxCode";
		private const string PROPERTY_ISCOLLECTED = "IsCollected";
		
		/// <summary>
		/// The field is not serialized, so OnDeserialized rebuilds it. The EffectiveTaxAmount
		/// getter also rebuilds it on every read.
		/// </summary>
		[NonSerialized]
		private IAmount _effectiveTaxAmount;

		private IMultiCurrencyEnabled _aggregateRoot;

		#region Extensibility Method Definitions
        
		/// <summary>
		/// Subscribes the instance to its own PropertyChanged event, so every SendPropertyChanged
		/// call also reaches OnPropertyChangedEvent.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}
		
		#endregion
		
		/// <summary>
		/// Field initializers run before any constructor body, so the list already exists when the
		/// copy constructor's Copy call appends cloned components to it.
		/// </summary>
		private IList<ISAPITaxTransactionComponent> _component = new List<ISAPITaxTransactionComponent>();

		/// <summary>
		/// Create a new <see cref="TaxTransaction"/> Entity object
		/// </summary>
		public TaxTransaction()
		{
		    _TaxCode = null;

			// The two callbacks are handed to the set as its attach and detach handlers. They set
			// or clear the component's back-reference to this transaction.
			_TaxTransactionComponent = new NotifyingHashSet<TaxTransactionComponent>(this, attach_TaxTransactionComponent, detach_TaxTransactionComponent);

			OnCreated();
		}
		
		public TaxTransaction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			// Stores the services before any property is read, so the first read of TaxCode or
			// TaxTransactionComponent can already load.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Properties

		#region Database properties

		/// <summary>
		/// Gets or sets the RecordID field.
		/// </summary>
		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				if (_RecordID != value)
				{

					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");

				    ((IEntityServices)this).ForceDetectChanges();
				}

			}

		}

		/// <summary>
		/// Gets or sets the ChangeCtr field.
		/// </summary>
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// byte[] is compared by reference, so assigning a new array with the same bytes
				// still raises the events.
				if (_ChangeCtr != value)
				{

					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");

				    ((IEntityServices)this).ForceDetectChanges();
				}

			}

		}

		/// <summary>
		/// Gets or sets the Date field.
		/// </summary>
		[Mapped]
		[Column("Date", TypeName = "datetime")]
		public System.DateTime Date
		{
			get { return _Date; }
			set
			{
				if (_Date != value)  {

					// Rejects values outside SqlDateTime's range, which is what the datetime
					// column can hold. default(DateTime) would throw here, but only if it differs
					// from the current value, because the equality check runs first.
					if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value) {
						throw new HuxleyDataException(ExceptionCodes.ErrorInFormattingData, "Invalid Date", value);
					}

					SendPropertyChanging();
					_Date = value;
					SendPropertyChanged(PROPERTY_DATE);

				    ((IEntityServices)this).ForceDetectChanges();
				}

			}

		}

		/// <summary>
		/// Gets or sets the TaxCodeId field.
		/// </summary>
		[Mapped]
		[Column("TaxCodeId")]
		public int TaxCodeId
		{
			get { return _TaxCodeId; }
			set
			{
				if (_TaxCodeId != value)
				{

					SendPropertyChanging();
					_TaxCodeId = value;
					SendPropertyChanged("TaxCodeId");

				    ((IEntityServices)this).ForceDetectChanges();
				}

			}

		}

		/// <summary>
		/// Gets or sets the IsCollected field.
		/// </summary>
		[Mapped]
		[Column("IsCollected")]
		public bool IsCollected
		{
			get { return _IsCollected; }
			set
			{
				if (_IsCollected != value)
				{

					SendPropertyChanging();
					_IsCollected = value;
					SendPropertyChanged(PROPERTY_ISCOLLECTED);

				    ((IEntityServices)this).ForceDetectChanges();
				}

			}

		}

		#endregion
		
		#region Data Relationship properties

        /// <summary>
        /// Gets or sets the TaxCode related entity.
        /// </summary>
		[Mapped]
		private TaxCode TaxCode
		{
			get
			{
			    // Passes the property name so the loader can fill `_TaxCode` from the database
			    // before it is returned.
			    if (_LazyLoader != null) { _LazyLoader.Load(this, PROPERTY_TAXCODE); }
                if(_LoadInvoker != null) { _LoadInvoker.Invoke(_TaxCode); }

			    return _TaxCode;
			}

			set
			{
				if (_TaxCode != value)
				{
					SendPropertyChanging();
					
					_TaxCode = value;
					SendPropertyChanged(PROPERTY_TAXCODE);

				    if (value != null)
				    {
				        // Writes the backing field directly, so only the TaxCode change event
				        // fires, not a TaxCodeId one. A null value sets the id to 0.
				        _TaxCodeId = ((IEntityServices)value).RealId;
				    }
				    else
				    {
				        _TaxCodeId = 0;
				    }


				    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#region 1:N
        #region TaxTransactionComponent

		
		/// <summary>
        /// Gets or sets the TaxTransactionComponent related entities.
        /// </summary>
		[Mapped]
		public ICollection<TaxTransactionComponent> TaxTransactionComponent
		{
			get 
			{
			    if (_LazyLoader != null) { _LazyLoader.Load(this, "TaxTransactionComponent"); }

                if(_LoadInvoker != null) { _LoadInvoker.Invoke(_TaxTransactionComponent); }

				return _TaxTransactionComponent;
			}

			set
			{
				// The collection is replaced without changing events. Only a NotifyingHashSet gets
				// this entity's services injected; any other ICollection is stored as is.
				_TaxTransactionComponent = value;
				(value as NotifyingHashSet<TaxTransactionComponent>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		#endregion

		#endregion
		#endregion

		#endregion

		#region INotifyPropertyChanging members

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// One shared instance with an empty name, so PropertyChanging listeners are never told
		/// which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Called before a property value is changed.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((PropertyChanging != null)) {
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
	
		#endregion

		#region INotifyPropertyChanged members

		/// <summary>
		/// Occurs when a property value has been changed.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called after a property value has been changed.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		protected virtual void SendPropertyChanged(string propertyName) {
			if ((PropertyChanged != null)) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
 
		#endregion

		#region Attach/Detach events

		private void attach_TaxTransactionComponent(TaxTransactionComponent entity)
		{
			SendPropertyChanging();
			entity.TaxTransaction = this;
		}

		private void detach_TaxTransactionComponent(TaxTransactionComponent entity)
		{
			SendPropertyChanging();
			entity.TaxTransaction = null;
		}

		#endregion
		
		/// <summary>
		/// Injects loading services into the entity
		/// </summary>
		/// <param name="lazyLoader">Lazy loading service</param>
		/// <param name="loadInvoker">Association loading service</param>
		/// <param name="forceDetectChanges">Force detection of change service</param>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Fills only the empty slots and calls only the factories it needs. Services already
			// set, for example by the constructor, are kept.
			if (_LazyLoader == null) { _LazyLoader = lazyLoader(); }
			if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
			if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
		}

		/// <summary>
		/// Clears out the injected services.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// Forces change detection on this entity.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{

            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
		}
		
		void IEntityServices.ResetEntityId() {
			// Clears the key without raising events or calling ForceDetectChanges.
			_RecordID = 0;
		}

		int IEntityServices.RealId { get { return _RecordID; } }

		#region IDomainObject & IEntity members

		/// <summary>
		/// Gets the entity identifier.
		/// </summary>
		public override int Id
		{
			get { return RecordID; }
		}

		#endregion

		int ITaxTransaction.TaxCodeId
		{
			get { return TaxCodeId; }
		}

		IEnumerable<ITaxTransactionComponent> ITaxTransaction.Component
		{
			// Reads the in-memory `_component` list, so before OnLoaded runs this is empty for a
			// transaction loaded from the database.
			get { return _component.Cast<ITaxTransactionComponent>(); }
		}

		IAmount ITaxTransaction.EffectiveTaxAmount
		{
			get
			{
				// Recomputed on every read, so the result always matches the current `_component`
				// list. The null set by SetAggregateRoot is overwritten here.
				InitializeEffectiveTaxAmount();
				return _effectiveTaxAmount;
			}
		}

		public decimal EffectiveTaxAmountForeign
		{
			get { return GetEffectiveTaxAmountForeign();
			}
		}
		
		private void InitializeEffectiveTaxAmount()
		{
			decimal total = 0;
			// Withheld components reduce the total, post-event components are skipped, and all
			// others add to it. Example: components of 100 (plain), 20 (withheld) and 5
			// (post-event) give 100 − 20 = 80. The withheld check comes first, so a component that
			// implements both interfaces is subtracted.
			foreach (var c in _component)
			{
				if (c is ISAPIWithheldComponent)
				{
					total -= c.Amount.ValueInLocalCurrency;
				}
				else if (c is ISAPIPostEventComponent)
				{
					continue;
				}
				else
				{
					total += c.Amount.ValueInLocalCurrency;
				}
			}
			
			// The lambda captures the finished local total, so the Amount keeps the value from
			// this call even if `_component` changes later.
			_effectiveTaxAmount = new Amount(() => total);
		}

		private decimal GetEffectiveTaxAmountForeign()
		{
			decimal total = 0;
			// Uses the same sign rule as InitializeEffectiveTaxAmount but sums AmountForeign. The
			// total is computed fresh on each call and never cached.
			foreach (var c in _component)
			{
				if (c is ISAPIWithheldComponent)
				{
					total -= c.AmountForeign;
				}
				else if (c is ISAPIPostEventComponent)
				{
					continue;
				}
				else
				{
					total += c.AmountForeign;
				}
			}

			return total;
		}
		
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			// Restores the non-serialized `_effectiveTaxAmount` from the deserialized `_component`
			// list.
			InitializeEffectiveTaxAmount();
		}

		#region ISAPITaxTransaction Member

		IList<ISAPITaxTransactionComponent> ISAPITaxTransaction.Component
		{
			get { return _component; }
		}

		int ISAPITaxTransaction.TaxCodeID
		{
			get { return TaxCodeId; }

			// Goes through the TaxCodeId setter, so events and change detection fire, but
			// `_TaxCode` is not updated.
			set { TaxCodeId = value; }
		}

		#endregion

		#region IBusinessObject Members...

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();

			// Remember we need to set a reference back to the TaxTransaction.
			TaxTransactionComponent.Clear();
			// The mapped collection is emptied and then refilled from `_component`, so it ends up
			// holding exactly the in-memory components.
			TaxTransactionComponent.AddRange(_component.Cast<TaxTransactionComponent>());
		}

		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			// Remember we need to set a reference back to the TaxTransaction.
			TaxTransactionComponent.ToList();
			// Adds the in-memory components to the mapped collection so that each one gets its
			// back-reference to this transaction.
			TaxTransactionComponent.AddRange(_component.Cast<TaxTransactionComponent>());
		}

		#endregion IBusinessObject Members...

		public void Reverse()
		{
			// Forwards the reversal to each in-memory component. The transaction's own fields are
			// left unchanged.
			foreach (var c in _component)
			{
				c.Reverse();
			}
		}

        #region ICloneable Members

        /// <summary>
        /// Copies the specified other object to this one..
        /// </summary>
        /// <param name="other">
        /// The other object.
        /// </param>
        protected void Copy(TaxTransaction other)
        {
            // Copies the key, the concurrency stamp and the aggregate root. The copy is therefore
            // a second object for the same row, not a new row.
            _RecordID = other._RecordID;

            // The stamp array is shared by reference with the source, not duplicated.
            _ChangeCtr = other.ChangeCtr;

            _Date = other._Date;

            _TaxCodeId = other._TaxCodeId;

            _IsCollected = other._IsCollected;

            _effectiveTaxAmount = other._effectiveTaxAmount;
            _aggregateRoot = other._aggregateRoot;

            // Components are cloned one by one into `_component`. The mapped collection and
            // `_TaxCode` stay at the defaults from this().
            foreach (var c in ((ISAPITaxTransaction)other).Component)
            {
                var instance = c.Clone();
                _component.Add(instance);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaxTransaction"/> class.
        /// </summary>
        /// <param name="other">
        /// The other object.
        /// </param>
        protected TaxTransaction(TaxTransaction other) : this()
        {
            this.Copy(other);            
        }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns>An exact copy of this object.</returns>
        public virtual ISAPITaxTransaction Clone()
        {
            return new TaxTransaction(this);
        }

        /// <summary>
        /// To be called by Load after instance is loaded from database
        /// </summary>
        public void OnLoaded()
        {
            // Reading the mapped collection triggers lazy loading if it is set up. Each call
            // appends again, so calling it twice leaves every item in the List twice.
            foreach (var item in TaxTransactionComponent)
            {
                _component.Add(item);
            }
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            List<IPersistable> attachList = new List<IPersistable>();

            // Only components that already exist in storage are added after the base list. New
            // components are left out.
            attachList.AddRange(_component.Where(c => !c.IsNew).Cast<IPersistable>());

            return base.GetListForAttach().Concat(attachList);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // A transaction that was never saved has nothing to delete, so an empty ChangeList is
            // returned.
            if (!IsNew)
            {
                List<IPersistable> deleteOperationList = new List<IPersistable>();
                // The transaction is put ahead of its in-memory components in the list handed to
                // ChangeList.
                deleteOperationList.Add(this);
                deleteOperationList.AddRange(_component.Cast<IPersistable>());
                return new ChangeList<IPersistable>(null, deleteOperationList);
            }
            return new ChangeList<IPersistable>();
        }

        #endregion ICloneable Members

        #region ISAPITaxTransaction Members

        public ISAPITaxTransaction Duplicate()
        {
            // Starts from a fresh instance, so the list and the set are new. Components are copied
            // with their own Duplicate rather than Clone, and they are added through the clone's
            // ISAPI Component list.
            ISAPITaxTransaction clone = new TaxTransaction();
            LinqEntityCopier.CopyValueTypes(clone, this, false);
            foreach (ISAPITaxTransactionComponent c in ((ISAPITaxTransaction)this).Component)
            {
                ISAPITaxTransactionComponent component = c.Duplicate();
                clone.Component.Add(component);
            }

            return clone;

        }

        #endregion

        #region IHasAggregateRoot

        public IMultiCurrencyEnabled AggregateRoot => _aggregateRoot;

        public void SetAggregateRoot(IMultiCurrencyEnabled parent) {
            _aggregateRoot = parent;

            // The cached amount is dropped because it belonged to the previous root. The next
            // EffectiveTaxAmount read recomputes it.
            _effectiveTaxAmount = null;

            // The new root reaches only the components in the mapped collection, not those held
            // only in `_component`.
            foreach (var entity in TaxTransactionComponent)
            {
                entity.SetAggregateRoot(parent);
            }
        }

        #endregion IHasAggregateRoot

        internal static TaxTransaction CreateFromDynamic(dynamic taxTransaction)
        {
            // Members are resolved at runtime. Values are written straight into the backing
            // fields, so no events fire and no change detection runs. No components are loaded,
            // and `_component` stays empty.
            var result = new TaxTransaction();

            result._RecordID = taxTransaction.RecordID;
            result._ChangeCtr = taxTransaction.ChangeCtr;
            result._Date = taxTransaction.Date;
            result._TaxCodeId = taxTransaction.TaxCodeId;
            result._IsCollected = taxTransaction.IsCollected;

            return result;
        }
	}
}

#pragma warning restore 1591

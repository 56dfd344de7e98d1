/*
 * Maps one row of the NonFinancialInventoryEvent table as an entity. It holds a key, a row-version
 * counter, a text identifier, a memo, a date, an optional category id and a fixed discriminator,
 * plus two child collections of InventoryTransaction and NonFinancialInventoryEventLine objects.
 * Each persistent setter follows the same order: return when the value is unchanged, validate,
 * raise PropertyChanging, store, raise PropertyChanged, then ask the injected change-detection
 * service to run. Navigation getters first give the lazy loader and the load invoker a chance to
 * fill the field. Services arrive through the constructor or SetServices, and ClearServices drops
 * them, after which loading and change detection do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// There are no comments for VALNEVIK.Huxley.BusinessLayer.Entities.NonFinancialInventoryEvent in the schema.
    /// </summary>
    [Serializable]
    [Table("NonFinancialInventoryEvent")]
    public partial class NonFinancialInventoryEvent : BusinessObject, IBusinessEntity, ISAPINonFinancialInventoryEvent
    {
        #region Fields
        
        /// <summary>
        /// As this is an abstract/superclass, this field is 'protected'.
        /// </summary>
        protected int _RecordID;
        private byte[] _ChangeCtr;
        private string _TransactionIdentifier;
        private string _Memo;
        private DateTime _TransactionDate;
        private int? _CategoryId;
        /// <summary>
        /// Discriminator field; it is protected so code in derived types can assign it directly,
        /// because the public Type setter rejects every change.
        /// </summary>
        protected int _Type;
        
		/// <summary>
		/// Not serialized, so a deserialized copy keeps only _CategoryId for the category, while
		/// the two collection fields below are serialized with the object.
		/// </summary>
		[NonSerialized]
		private Category _Category;
        private ICollection<InventoryTransaction> _InventoryTransaction;
        private ICollection<NonFinancialInventoryEventLine> _NonFinancialInventoryEventLine;
        /// <summary>
        /// The injected services are never serialized, so a deserialized entity has none until
        /// SetServices runs.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        #endregion


        #region Constructors

        /// <summary>
        /// Creates both child collections as NotifyingHashSet instances wired to the attach/detach
        /// callbacks further down, so adding or removing an item can reassign that item's
        /// back-reference. It also sets the discriminator to 1.
        /// </summary>
        public NonFinancialInventoryEvent()
        {
            _Category = null;
            _InventoryTransaction = new NotifyingHashSet<InventoryTransaction>(this, attach_InventoryTransaction, detach_InventoryTransaction);
            _NonFinancialInventoryEventLine = new NotifyingHashSet<NonFinancialInventoryEventLine>(this, attach_NonFinancialInventoryEventLine, detach_NonFinancialInventoryEventLine);
            _Type = 1;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the collections and the discriminator exist
        /// before the services are stored; _ForceDetectChanges stays null until SetServices
        /// supplies it.
        /// </summary>
        public NonFinancialInventoryEvent(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion


        #region Persistent Properties

        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
		{
            get { return _RecordID; }
            set
			{
                // Assigning the current key is a no-op: no events fire and change detection is not
                // requested.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
					_RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
		{
            get { return _ChangeCtr; }
            set
			{
                // The comparison is by array reference, so assigning a new array with identical
                // bytes still counts as a change and raises both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
					_ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [StringLength(255)]
        [Column("TransactionIdentifier")]
        public string TransactionIdentifier
		{
            get { return _TransactionIdentifier; }
            set
			{
                if (_TransactionIdentifier != value)
                {
                    SendPropertyChanging();
					_TransactionIdentifier = value;
                    SendPropertyChanged("TransactionIdentifier");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [StringLength(255)]
        [Column("Memo")]
        public string Memo
		{
            get { return _Memo; }
            set
			{
                if (_Memo != value)
                {
                    SendPropertyChanging();
					_Memo = value;
                    SendPropertyChanged("Memo");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("TransactionDate", TypeName = "datetime")]
        public DateTime TransactionDate
		{
            get { return _TransactionDate; }
            set
			{
                if (_TransactionDate != value)
                {
                    // Dates outside the SQL Server datetime range are rejected before any event
                    // fires, so a failed assignment leaves the field and listeners untouched.
                    // DateTime.MinValue lies below SqlDateTime.MinValue and throws here, unless
                    // the field already holds it, in which case the equality check above returns
                    // first.
                    if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                    {
                        throw new HuxleyDataException(ExceptionCodes.SqlDateOutOfRange, "Invalid Date", value);
                    }
                    SendPropertyChanging();
					_TransactionDate = value;
                    SendPropertyChanged("TransactionDate");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("CategoryId")]
        public int? CategoryId
		{
            get { return _CategoryId; }
            set
			{
                // Nullable comparison: null to 5 or 5 to null counts as a change, while null to
                // null does not.
                if (_CategoryId != value)
                {
                    SendPropertyChanging();
					_CategoryId = value;
                    SendPropertyChanged("CategoryId");
                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [Column("Type")]
        public int Type
		{
            get { return _Type; }
            set
			{
				// The discriminator is fixed per object. Assigning the value it already holds is
				// silently ignored and any other value throws, so a record's type cannot change
				// through this property.
				if (_Type != value)
				{
                    throw new HuxleyDataException(ExceptionCodes.InvalidSubclassNameChange, "Invalid Discriminator Value", value);
                }
            }
        }

        #endregion


        #region Persistent Navigation Properties

        /// <summary>
        /// Private reference to the category. Its setter keeps CategoryId in step, but the
        /// CategoryId setter does not touch this field.
        /// </summary>
        [Mapped]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private Category Category
		{
            get
            {
                // Lets EF Core load the Category navigation if it is not yet loaded, then hands
                // the field's current value to the load invoker before returning it.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Category");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Category);

                return _Category;
            }
            set
			{
                if (!ReferenceEquals(_Category, value))
                {
                    SendPropertyChanging();
                    
                    _Category = value;
                    SendPropertyChanged("Category");

                    // Writes the category's RealId straight into the field, bypassing the
                    // CategoryId setter, so only the Category event fires; clearing the category
                    // sets the id to null.
                    if (value != null)
                        _CategoryId = ((IEntityServices) value).RealId;
                    else
                        _CategoryId = null;

                    ((IEntityServices) this).ForceDetectChanges();
                }
			}
        }
		
		
        [Mapped]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ICollection<InventoryTransaction> InventoryTransaction
		{
            get
            {
                // Same load sequence as Category: the lazy loader may fill the collection before
                // it is returned.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "InventoryTransaction");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_InventoryTransaction);

                return _InventoryTransaction;
            }
            set
            {
                // Replaces the collection wholesale with no equality check and no changing event;
                // change detection is requested on every assignment, even of the same instance.
                _InventoryTransaction = value;

            
            // Only a NotifyingHashSet is handed this entity through InjectEntityServices. Any
            // other ICollection, such as a List, is stored as is and has no attach/detach
            // callbacks.
            var _notifyingCollection = value as NotifyingHashSet<InventoryTransaction>;
                if (_notifyingCollection != null)
                    _notifyingCollection.InjectEntityServices(this);


                ((IEntityServices) this).ForceDetectChanges();
            }
        }
		
		
        [Mapped]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ICollection<NonFinancialInventoryEventLine> NonFinancialInventoryEventLine
		{
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "NonFinancialInventoryEventLine");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_NonFinancialInventoryEventLine);

                return _NonFinancialInventoryEventLine;
            }
            set
            {
                _NonFinancialInventoryEventLine = value;

            
            var _notifyingCollection = value as NotifyingHashSet<NonFinancialInventoryEventLine>;
                if (_notifyingCollection != null)
                    _notifyingCollection.InjectEntityServices(this);


                ((IEntityServices) this).ForceDetectChanges();
            }
        }
		
		
		#endregion
		
		
		#region IEntityServices Members
        
        /// <summary>
        /// Returns the raw key field; Id below yields the same value through the RecordID property.
        /// </summary>
        int IEntityServices.RealId 
		{
            get { return _RecordID; }
		}
		#endregion


        #region INotifyPropertyChanged Members

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One shared argument object with an empty property name is reused for every changing
        /// notification, so PropertyChanging handlers cannot tell which property is about to
        /// change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        protected virtual void SendPropertyChanging() 
		{
            if (PropertyChanging != null)
                PropertyChanging(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Unlike the changing event, each call allocates new arguments that carry the property
        /// name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName) 
		{
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

		#endregion


        #region NotifyingHashSet attach/detach methods

        /// <summary>
        /// Raises this entity's changing event, then points the incoming transaction's
        /// back-reference at this event.
        /// </summary>
        private void attach_InventoryTransaction(InventoryTransaction entity)
        {
            SendPropertyChanging();
            entity.NonFinancialInventoryEvent = this;
        }

        /// <summary>
        /// Mirror of attach: raises the changing event and clears the transaction's back-reference
        /// to null.
        /// </summary>
        private void detach_InventoryTransaction(InventoryTransaction entity)
        {
            SendPropertyChanging();
            entity.NonFinancialInventoryEvent = null;
        }

        /// <summary>
        /// The line's setter stores the reference before adding itself to this collection, so a
        /// re-entrant attach finds the reference already equal and stops.
        /// </summary>
        private void attach_NonFinancialInventoryEventLine(NonFinancialInventoryEventLine entity)
        {
            SendPropertyChanging();
            entity.NonFinancialInventoryEvent = this;
        }

        /// <summary>
        /// The line's setter nulls its field before removing itself and sets its parent id to 0, so
        /// a nested detach ends at that setter's reference check.
        /// </summary>
        private void detach_NonFinancialInventoryEventLine(NonFinancialInventoryEventLine entity)
        {
            SendPropertyChanging();
            entity.NonFinancialInventoryEvent = null;
        }
        #endregion


        #region Services
        /// <summary>
        /// Each factory is called only while its service is still null, so services set by the
        /// constructor or an earlier call are kept and their factories are not invoked.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this runs, navigation getters skip loading and ForceDetectChanges does nothing
        /// until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Every persistent setter ends here; without an injected service the call silently does
        /// nothing.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the key field directly, so unlike assigning RecordID, no events fire and no
        /// change detection is requested.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
        #endregion
        // Copy Constructors


        #region Clone & Copy Operations

        protected NonFinancialInventoryEvent(NonFinancialInventoryEvent source)
            : this() 
        { 
            // this() has already created fresh child collections; Copy then calls CopyEntity to
            // fill this instance from the source.
            Copy(source); 
        }

        public override int Id
		{	 
			get	
			{
				return RecordID;
			}	
        }

        /// <summary>
        /// Generates a copy of this entity, copying all persistent fields.
        /// </summary>
        /// <returns>A copy of the entity with all fields copied.</returns>
        public ISAPINonFinancialInventoryEvent Clone()
        {
           // Builds the copy through the protected copy constructor and returns it as the
           // interface type.
           return new NonFinancialInventoryEvent(this);
        }
        #endregion

        protected void Copy(NonFinancialInventoryEvent other)
        {
            CopyEntity(other);
        }

        #region PARTIAL


        /// <summary>
        /// Alias for CategoryId; assignments pass through its change check, and notifications are
        /// raised under the name CategoryId.
        /// </summary>
        public int? InventoryCategoryId
        {
            get
            {
                return CategoryId;
            }
            set
            {
                CategoryId = value;
            }
        }

        /// <summary>
        /// Alias for TransactionDate, so the SQL datetime range check applies here too.
        /// </summary>
        public DateTime InventoryDateOccurred
        {
            get
            {
                return TransactionDate;
            }
            set
            {
                TransactionDate = value;
            }
        }

        public string InventoryMemo
        {
            get
            {
                return Memo;
            }
            set
            {
                Memo = value;
            }
        }

        /// <summary>
        /// Alias for TransactionIdentifier, which carries the 255-character length attribute.
        /// </summary>
        public string InventoryEventId
        {
            get
            {
                return TransactionIdentifier;
            }
            set
            {
                TransactionIdentifier = value;
            }
        }

        /// <summary>
        /// Plain auto-property, unlike the aliases above: no change check, no events and no
        /// change-detection call.
        /// </summary>
        public int? InventoryReversalBusinessEventId { get; set; }

        /// <summary>
        /// Reverses each mapped line.
        /// </summary>
        public virtual void Reverse()
        {
            // Reading the property first lets the lazy loader fill the collection; each line then
            // negates its own count. A line with 5 units ends at -5, and a second Reverse brings
            // it back to 5.
            foreach (var line in NonFinancialInventoryEventLine)
            {
                line.Reverse();
            }
        }


        /// <summary>
        /// Lists the discriminator values 1, 2 and 3; this class's constructor sets 1.
        /// </summary>
        [NonSerialized]
        public static System.Collections.Generic.IEnumerable<int> NonFinancialInventoryEvent_TypeIds = new System.Collections.Generic.List<int>()
        {
            1,
            2,
            3,
        };
        #endregion

    }

}

/*
 * Defines the stored purchase quote line row: its mapped columns and a navigation reference to the
 * PurchaseQuote that owns it. Each writable column setter except Type raises changing and changed
 * notifications and then asks the injected services to force change detection. The lazy loader,
 * load invoker and change-detection service come from the constructor or from SetServices, which
 * fills only the ones still null; ClearServices drops all three. While a service is null,
 * navigation loading and forced change detection do nothing. Assigning PurchaseQuote keeps both
 * sides in step: it removes the line from the old quote's line collection, adds it to the new one
 * and copies the new quote's key into ParentPurchaseQuoteId. A separate Parent reference, set
 * through ILine or UpdateParent, is kept alongside the navigation value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
 
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    #region --- NEW v2019.4 Table Specific Code ---
    [Table("PurchaseQuoteLine")]
    #endregion --- NEW v2019.4 Table Specific Code ---
    public class PurchaseQuoteLineBase : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ILine<PurchaseQuote>, ILine, ICloneable<ILine>, IPurchaseQuoteLineBase, ICloneable<PurchaseQuoteLineBase>, ISAPIPurchaseQuoteLineBase, ICloneable<ISAPIPurchaseQuoteLineBase>, IOrderedLine, IDescriptionLine
    {
        /// <summary>
        /// Lists the discriminator values counted as part of this line hierarchy. This class writes
        /// 1 into _Type, and PurchaseQuoteLineTemplate writes 5.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> PurchaseQuoteLineBase_TypeIds = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        #region --- Private Fields ---
        protected Int32 _RecordID;
        private Byte[] _ChangeCtr;
        /// <summary>
        /// Protected so that derived constructors can write their own discriminator straight into
        /// the field, since the public Type setter rejects any change.
        /// </summary>
        protected Int32 _Type;
        private String _Description;
        private Int32 _ParentPurchaseQuoteId;
        private Int32 _LineNumber;
        private PurchaseQuote _PurchaseQuote;
        /// <summary>
        /// The service references are not serialized, so a deserialized line has none until
        /// SetServices supplies them.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        #endregion --- Private Fields ---
        
        #region --- Private Methods ---
        /// <summary>
        /// Every constructor reaches this through the parameterless constructor. Subscribing the
        /// handler first means the Description assignment below already raises notifications that
        /// reach OnPropertyChangedEvent.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += this.OnPropertyChangedEvent;
            Description = string.Empty;
        }
        #endregion --- Private Methods ---

        
        #region --- Constructors ---
        /// <summary>
        /// Starts with discriminator 1 and no owning quote. The constructors below chain here, so
        /// any services they assign are set only after OnCreated has run.
        /// </summary>
        public PurchaseQuoteLineBase()
        {
            _PurchaseQuote = null;
            _Type = 1;
            OnCreated();
        }

        /// <summary>
        /// The change-detection service is not given here and stays null until SetServices provides
        /// it.
        /// </summary>
        public PurchaseQuoteLineBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion --- Constructors ---

        
        #region ---- Public Properties ----
        [Mapped]
        [Key]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("RecordID")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public Int32 RecordID
        {
            get { return _RecordID; }
            set
            {
                // Assigning the current value is a no-op: no notifications fire and change
                // detection is not forced.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Timestamp]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("ChangeCtr")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public Byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Compares array references, so a new array with identical bytes still counts as a
                // change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("Type")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public Int32 Type
        {
            get { return _Type; }
            set
            {
                // The discriminator is fixed once constructed. Assigning the current value is
                // silently accepted and any other value throws, so a line's kind cannot be changed
                // through this property.
                if (_Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.HuxleyDataException_InvalidDiscriminatorValue, "Invalid Discriminator Value", value);
                }
            }
        }

        [Mapped]
        [StringLength(1000)]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("Description")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public String Description
        {
            get { return _Description; }
            set
            {
                // Notifications wrap the assignment and change detection is forced last, the same
                // order the other scalar setters follow. The 1000-character limit comes only from
                // the attribute; the setter does not check length.
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("ParentPurchaseQuoteId")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public Int32 ParentPurchaseQuoteId
        {
            get { return _ParentPurchaseQuoteId; }
            set
            {
                if (_ParentPurchaseQuoteId != value)
                {
                    SendPropertyChanging();
                    // Writing the key here leaves the PurchaseQuote reference untouched; only the
                    // PurchaseQuote setter updates both together.
                    _ParentPurchaseQuoteId = value;
                    SendPropertyChanged("ParentPurchaseQuoteId");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("LineNumber")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public Int32 LineNumber
        {
            get { return _LineNumber; }
            set
            {
                if (_LineNumber != value)
                {
                    SendPropertyChanging();
                    _LineNumber = value;
                    SendPropertyChanged("LineNumber");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        #endregion --- Public Properties ----
        
        #region ---- Navigation Properties ----
        [Mapped]
        public PurchaseQuote PurchaseQuote
        {
            get 
            {
                // Each read first asks the lazy loader to fill the reference, then passes the
                // current value to the load invoker. With no services attached, it just returns
                // the field.
                _LazyLoader?.Load(this, "PurchaseQuote");
                _LoadInvoker?.Invoke(_PurchaseQuote);
                return _PurchaseQuote; 
            }
            set
            {
                var oldValue = _PurchaseQuote;
                // Compares by reference, so reassigning the same quote instance does nothing and
                // does not add the line to its collection a second time.
                if (!ReferenceEquals(oldValue, value))
                {
                    SendPropertyChanging();
                    if (oldValue != null)
                    {
                        // The field is cleared before the removal, so anything reacting to the old
                        // collection's change sees this line already detached.
                        _PurchaseQuote = null;
                        oldValue.PurchaseQuoteLine.Remove(this);
                    }
                    _PurchaseQuote = value;
                    if (value != null)
                    {
                        // Adding the line to the new quote's collection and copying the quote's
                        // RealId keep the relationship and the foreign key in step. A null quote
                        // resets the key to 0.
                        value.PurchaseQuoteLine.Add(this);
                        _ParentPurchaseQuoteId = (value as IEntityServices).RealId;
                    }
                    else
                    {
                        _ParentPurchaseQuoteId = 0;
                    }
                    SendPropertyChanged("PurchaseQuote");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        #endregion ---- Navigation Properties ----

        
        #region --- Property Change Notification ---
        [field: NonSerialized]public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate into a local prevents a null invocation if the last handler is
            // removed between the check and the call.
            var changing = PropertyChanging;
            // Every changing notification shares one static args object with an empty property
            // name, so handlers learn that something is changing but not which property.
            changing?.Invoke(this, emptyChangingEventArgs);
        }
        protected virtual void SendPropertyChanged(String propertyName)
        {
            var changed = PropertyChanged;
            changed?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion --- Property Change Notification ---
        
        #region ---- REA Attribute/Assn ID Implementation ----
        /// <summary>
        /// Reads the backing field directly. Related entities read this value, the way the
        /// PurchaseQuote setter reads the quote's RealId.
        /// </summary>
        int IEntityServices.RealId => _RecordID;
        #endregion ---- REA Attribute/Assn ID Implementation ----

        #region ---- IEntityServices ----
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Only empty slots are filled, so services passed to the constructor take precedence,
            // and each factory is called only when its slot is null.
            if (_LazyLoader == null) { _LazyLoader = lazyLoader(); }
            if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
            if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
        }

        void IEntityServices.ClearServices()
        {
            // After this, lazy loading, load invocation and forced change detection do nothing
            // until SetServices is called again.
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }
        
        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Clears the key through the field, so no notification is raised and change detection
            // is not forced.
            _RecordID = 0;
        }
        #endregion ---- IEntityServices ----

        /// <summary>
        /// The chained constructor runs OnCreated first, then the base class's CopyEntity is
        /// applied with the source line.
        /// </summary>
        protected PurchaseQuoteLineBase(PurchaseQuoteLineBase source): this()
        {
            Copy(source);
        }
        
        PurchaseQuoteLineBase ICloneable<PurchaseQuoteLineBase>.Clone()
        {
            return new PurchaseQuoteLineBase(this);
        }

        ILine ICloneable<ILine>.Clone()
        {
            // Goes through the public virtual Clone, so an override decides what type is copied.
            // The cast throws if that object is not an ILine.
            return (ILine)Clone();
        }
        
        #region --- ILine ---
        ILineCollection ILine.Parent 
        {
            get { return this.Parent; }
            // The cast throws when given a parent collection that is not a PurchaseQuote.
            set { this.Parent = (PurchaseQuote)value; }
        }

        
        public PurchaseQuote Parent
        {
            get { return _parent; }
            set
            {
                // Storing Parent does not touch the PurchaseQuote navigation, its key or any
                // notification; it only keeps the reference and calls the ResetParent hook.
                _parent = value;
                ResetParent(_parent);
            }
        }
        #endregion --- ILine ---

        
        #region --- ICloneable<ISAPIPurchaseQuoteLineBase> Members ---
        public virtual ISAPIPurchaseQuoteLineBase Clone()
        {
            return new PurchaseQuoteLineBase(this);
        }
        #endregion --- ICloneable<ISAPIPurchaseQuoteLineBase> Members ---

        public override Int32 Id => RecordID;

        PurchaseQuote _parent;

        /// <summary>
        /// Empty hook that derived classes can override to react when Parent is assigned through
        /// its property.
        /// </summary>
        protected virtual void ResetParent(PurchaseQuote newParent)
        {
        }

        protected void Copy(PurchaseQuoteLineBase other)
        {
            CopyEntity(other);
        }

        #region --- IVoucherLineBase Members ---
        /// <summary>
        /// Auto-implemented with no column attribute and no change notification, unlike the mapped
        /// properties above.
        /// </summary>
        DateTime? IVoucherLineBase.Date { get; set; }
        #endregion --- IVoucherLineBase Members ---

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Sets the navigation field and Parent directly. It skips the collection updates, the key
        /// assignment, the notifications and the ResetParent hook.
        /// </summary>
        public void UpdateParent(PurchaseQuote quote)
        {
            _PurchaseQuote = quote;
            _parent = quote;
        }

        /// <summary>
        /// Fills the backing fields from a dynamic object without going through setters. No
        /// notifications fire, change detection is not forced and the Type check is skipped. Each
        /// member must exist on the source and convert to the field's type, or runtime binding
        /// throws.
        /// </summary>
        protected static void CreateFromDynamic(PurchaseQuoteLineBase line, dynamic dynamicQuoteLine)
        {
            line._ChangeCtr = dynamicQuoteLine.ChangeCtr;
            line._Description = dynamicQuoteLine.Description;
            line._LineNumber = dynamicQuoteLine.LineNumber;
            line._ParentPurchaseQuoteId = dynamicQuoteLine.ParentPurchaseQuoteId;
            line._RecordID = dynamicQuoteLine.RecordID;
            line._Type = dynamicQuoteLine.Type;
        }
    }
}

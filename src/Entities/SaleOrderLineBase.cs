/*
 * Defines a sale order line entity mapped to the SaleOrderLine table. Its column setters raise
 * changing and changed notifications and then call an injected change detector. A lazy loader and
 * a load invoker come from the constructor or later from SetServices, and both run on every read
 * of the SaleOrder navigation. Setting SaleOrder keeps both sides in step: the line leaves the old
 * order's SaleOrderLine collection, joins the new one and copies the order's id into
 * ParentSaleOrderId. A separate Parent property, reached through ILine, is stored apart from
 * SaleOrder; UpdateParent sets both fields directly.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Storage;

    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Utilities.Context;

    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("SaleOrderLine")]
    public class SaleOrderLineBase : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ILine<SaleOrder>, ILine, ICloneable<ILine>, ICloneable<SaleOrderLineBase>, IDescriptionLine, IDomainObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, ISAPISaleOrderLineBase, ISaleOrderLineBase, IOrderVoucherLineBase, IVoucherLineBase, IBusinessObjectLine, IOrderedLine
    {
        /// <summary>
        /// One shared args object with an empty property name is sent for every PropertyChanging,
        /// so listeners cannot tell from it which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        protected Int32 _RecordID;
        private byte[] _ChangeCtr;
        protected Int32 _Type;
        private string _Description;
        private int _ParentSaleOrderId;
        private int _LineNumber;
        private SaleOrder _SaleOrder;
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Hooks OnPropertyChangedEvent to this object's own PropertyChanged, so every
        /// SendPropertyChanged call also reaches that handler.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += this.OnPropertyChangedEvent;
        }
        public SaleOrderLineBase()
        {
            _SaleOrder = null;
            // 1 is this type's discriminator; derived constructors overwrite _Type after this runs
            // (the template sets 5), and the Type setter rejects any other value.
            _Type = 1;
            this.OnCreated();
        }
        public SaleOrderLineBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        [global::System.ComponentModel.DataAnnotations.Key]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
        [Mapped]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // Assigning the current value does nothing. Otherwise the order is: changing
                // event, store, changed event, then ForceDetectChanges, which does nothing until a
                // detector has been supplied through SetServices.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [global::System.ComponentModel.DataAnnotations.Timestamp]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
        [Mapped]
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // For a byte array, != compares references, so assigning a new array holding the
                // same bytes still counts as a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [global::System.ComponentModel.DataAnnotations.Schema.Column("Type")]
        [Mapped]
        public int Type
        {
            get
            {
                return _Type;
            }
            set
            {
                // Type acts as read-only: assigning the current value is a no-op, and any other
                // value throws; for example, setting 2 on a base line whose _Type is 1 throws with
                // 2 in the exception arguments.
                if (_Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.ENTITY_DISCRIMINATOR_INCORRECT, "Invalid Discriminator Value", new object[] { value });
                }
            }
        }
        [global::System.ComponentModel.DataAnnotations.StringLength(1000)]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("Description")]
        [Mapped]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [global::System.ComponentModel.DataAnnotations.Schema.Column("ParentSaleOrderId")]
        [Mapped]
        public int ParentSaleOrderId
        {
            get
            {
                return _ParentSaleOrderId;
            }
            set
            {
                if (_ParentSaleOrderId != value)
                {
                    SendPropertyChanging();
                    _ParentSaleOrderId = value;
                    SendPropertyChanged("ParentSaleOrderId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [global::System.ComponentModel.DataAnnotations.Schema.Column("LineNumber")]
        [Mapped]
        public int LineNumber
        {
            get
            {
                return _LineNumber;
            }
            set
            {
                if (_LineNumber != value)
                {
                    SendPropertyChanging();
                    _LineNumber = value;
                    SendPropertyChanged("LineNumber");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
     
        [Mapped]   

        public SaleOrder SaleOrder
        {
            get
            {
                // Each read first lets the lazy loader fill the navigation, skipping it when null,
                // and then passes the loaded value to the load invoker before returning it.
                _LazyLoader?.Load(this, "SaleOrder");
                _LoadInvoker?.Invoke(_SaleOrder);
                return _SaleOrder;
            }
            set
            {
                SaleOrder oldValue = _SaleOrder;
                // Compares references, not Equals, so assigning a different but equal order object
                // still detaches the line and reattaches it.
                if (!ReferenceEquals(oldValue, value))
                {
                    SendPropertyChanging();
                    if (oldValue != null)
                    {
                        // The field is cleared before the old order's collection drops this line,
                        // so any code reached from that Remove already sees the line as detached.
                        _SaleOrder = null;
                        oldValue.SaleOrderLine.Remove(this);
                    }
                    _SaleOrder = value;
                    if (value != null)
                    {
                        value.SaleOrderLine.Add(this);
                        // The foreign key is written to the field directly, so only the SaleOrder
                        // change is announced and no ParentSaleOrderId notification fires.
                        _ParentSaleOrderId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the order resets the foreign key to 0.
                        _ParentSaleOrderId = default(Int32);
                    }
                    SendPropertyChanged("SaleOrder");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }   

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Always sends the shared empty-name args, whichever property is changing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                // Creates new args on each call, carrying the name passed in by the setter.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Each factory is called only while its field is still null, so services given to the
        /// constructor or set by an earlier call are kept, and their factories are never invoked.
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
        /// After this, SaleOrder reads no longer load and setters no longer force change detection
        /// until SetServices runs again.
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

        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }
        /// <summary>
        /// Writes the field directly, bypassing the RecordID setter, so no events fire and no
        /// change detection is forced.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }


        /// <summary>
        /// Runs the default constructor first, which sets type 1 and subscribes the handler, and
        /// then copies the source's values through CopyEntity.
        /// </summary>
        protected SaleOrderLineBase(SaleOrderLineBase source)
            : this()
        {
            this.Copy(source);
        }
        SaleOrderLineBase ICloneable<SaleOrderLineBase>.Clone()
        {
            return new SaleOrderLineBase(this);
        }
        /// <summary>
        /// Lists twelve discriminator values, 1 to 12, which include this type's 1 and the
        /// template's 5.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> SaleOrderLineBase_TypeIds = new List<int>
    {
        1,
        2,
        3,
        4,
        5,
        6,
        7,
        8,
        9,
        10,
        11,
        12
    };
        ILine ICloneable<ILine>.Clone()
        {
            // Goes through the public virtual Clone, so an override in a derived type decides what
            // this interface returns.
            return (ILine)Clone();
        }
        ILineCollection ILine.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                // The cast throws InvalidCastException for a collection that is not a SaleOrder;
                // null passes through.
                Parent = (SaleOrder)value;
            }
        }

        /// <summary>
        /// Held apart from _SaleOrder: setting Parent changes neither SaleOrder nor
        /// ParentSaleOrderId, and it raises no notifications.
        /// </summary>
        private Entities.SaleOrder _parent;

        public Entities.SaleOrder Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
                // The hook runs after the field is stored and receives the new value, which may be
                // null.
                ResetParent(_parent);
            }
        }

        public virtual ISAPISaleOrderLineBase Clone()
        {    
            return new SaleOrderLineBase(this);
        }

        public override int Id
        {
            get { return RecordID; }
        }
        /// This is called when it is needed to perform custom logic against the Parent when is is set (not loaded).
        protected virtual void ResetParent(SaleOrder newParent)
        {
            // no-op
        }

        protected void Copy(SaleOrderLineBase other)
        {
            this.CopyEntity(other);
        }


        /// <summary>
        /// Sets both fields without touching either order's collection or ParentSaleOrderId, and it
        /// raises no events, forces no change detection and does not call ResetParent.
        /// </summary>
        public void UpdateParent(SaleOrder order)
        {
            _SaleOrder = order;
            this._parent = order;
        }

        /// <summary>
        /// Copies six column values from a runtime-bound object straight into fields, bypassing the
        /// setters, their notifications and the Type check. A missing member or a value that cannot
        /// be converted to the field type throws at run time. SaleOrder and Parent are left
        /// untouched.
        /// </summary>
        protected static void CreateFromDynamic(SaleOrderLineBase line, dynamic dynamicOrderLine)
        {
            line._ChangeCtr = dynamicOrderLine.ChangeCtr;
            line._Description = dynamicOrderLine.Description;
            line._LineNumber = dynamicOrderLine.LineNumber;
            line._ParentSaleOrderId = dynamicOrderLine.ParentSaleOrderId;
            line._RecordID = dynamicOrderLine.RecordID;
            line._Type = dynamicOrderLine.Type;
        }
        
        /// <summary>
        /// Auto-property reachable only through IVoucherLineBase; it raises no notifications and
        /// forces no change detection.
        /// </summary>
        DateTime? IVoucherLineBase.Date { get; set; }
    }
}

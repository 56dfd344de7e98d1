/*
 * Represents a pay-bill line linked to a purchase order, with a nullable PurchaseOrderId column
 * and a private, lazily loaded PurchaseOrder reference that the setter keeps aligned with the key.
 * Changes to either raise changing and changed notifications and then call ForceDetectChanges,
 * while unchanged assignments do nothing. The IPayBillToPurchaseOrderLine view returns the key as
 * a plain int and throws when it is null. The parameterless constructor, reached by every other
 * constructor, sets type code 59 and wires the base change handler.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities;
[global::System.Serializable()]
public class PayBillToPurchaseOrderLine : global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillEventLineBase, VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillToPurchaseOrderLine, VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillEventLineBase, VALNEVIK.Huxley.Services.API.Entities.ISAPIBusinessEventLine, VALNEVIK.Huxley.API.Entities.IBusinessEventLine, VALNEVIK.Huxley.API.Entities.Lines.IBusinessObjectLine, VALNEVIK.Huxley.API.Core.IBusinessObject, VALNEVIK.Huxley.API.Core.IDomainObject, System.IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>, VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, VALNEVIK.Huxley.API.Core.IRowVersion, VALNEVIK.Huxley.BusinessLayer.API.Core.IOrderedItem, VALNEVIK.Huxley.API.Entities.Lines.IPayBillEventLineBase, VALNEVIK.Huxley.API.Entities.IGainLossInfoProvider, VALNEVIK.Huxley.API.Entities.Lines.IAmountsLine, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillEventLineBase>, VALNEVIK.Huxley.API.Entities.Lines.IPayBillToPurchaseOrderLine
{
    private global::System.Nullable<int> _PurchaseOrderId;
    /// <summary>
    /// Not serialized; a deserialized line has only the key and a null reference here.
    /// </summary>
    [global::System.NonSerialized()]
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseOrder _PurchaseOrder;
    /// <summary>
    /// Subscribes the base OnPropertyChangedEvent handler to this line's PropertyChanged event, so
    /// each change notification reaches it.
    /// </summary>
    private void OnCreated()
    { this.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);  }
    /// <summary>
    /// Default Entity constructor. Initialises a new entity with default values.
    /// Call the default constructor when defining eager loading.
    /// </summary>
    public PayBillToPurchaseOrderLine() : base()
    {

        _PurchaseOrder = null;
        // Same value as PayBillToPurchaseOrderLine_TypeId at the end of the class.
        this._Type = 59;
        OnCreated();
    }
    /// <summary>
    /// Constructor for entity creation through lazy loading.
    /// Call this constructor when defining lazy loading.
    /// </summary>
    public PayBillToPurchaseOrderLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
    {
        // Runs after this(), so the type code and change subscription are already set when the
        // loaders are stored.
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }
    [Mapped()]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("PurchaseOrderId")]
    public global::System.Nullable<int> PurchaseOrderId
    {
        get { return _PurchaseOrderId; }
        set
        {
            global::System.Nullable<int> oldValue = _PurchaseOrderId;
            global::System.Nullable<int> newValue = value;
            // An assignment only counts as a change when value or presence differs: null to 0 is a
            // change because HasValue differs, while 7 to 7 raises nothing.
            if( !(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue) )
            {
                // The field still holds the old value during SendPropertyChanging;
                // ForceDetectChanges runs only after PropertyChanged.
                SendPropertyChanging();
                _PurchaseOrderId = value;
                this.SendPropertyChanged("PurchaseOrderId");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseOrder PurchaseOrder
    {
        get
        {
            // Triggers the lazy loader for PurchaseOrder and then hands the field, which may be
            // null, to the load invoker.
            if(_LazyLoader != null) { _LazyLoader.Load(this, "PurchaseOrder"); }
            if(_LoadInvoker != null) { _LoadInvoker.Invoke(_PurchaseOrder); }
            return _PurchaseOrder;
        }
        set
        {
            global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseOrder currentValue = _PurchaseOrder;
            // Compared by reference; assigning the instance already held is a no-op.
            if(currentValue != value)
            {
                SendPropertyChanging();
                _PurchaseOrder = value;
                this.SendPropertyChanged("PurchaseOrder");
                // Keeps the key in step by writing the field directly, so only the PurchaseOrder
                // notification fires; a null order resets the key to null.
                if(value != null)
                {
                    _PurchaseOrderId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                }
                else
                {
                    _PurchaseOrderId = default(global::System.Nullable<int>);
                }
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    /// <summary>
    /// Copy constructor behind Clone; base Copy runs after the defaults from this().
    /// </summary>
    protected PayBillToPurchaseOrderLine(global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillToPurchaseOrderLine source) : this()
    {
        this.Copy(source);
    }

    protected void Copy(global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillToPurchaseOrderLine other)
    {
        base.Copy((global::VALNEVIK.Huxley.BusinessLayer.Entities.BusinessEventLine)other);

    }
    public override global::VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillEventLineBase CreateDuplicate()
    {
        // A fresh default line with type 59 receives this line's values from
        // LinqEntityCopier.CopyValueTypes.
        global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillToPurchaseOrderLine duplicate = new global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillToPurchaseOrderLine();
        global::VALNEVIK.Huxley.DataAccessLayer.Utilities.LinqEntityCopier.CopyValueTypes(duplicate, this, false);
        return duplicate;
    }

    int global::VALNEVIK.Huxley.API.Entities.Lines.IPayBillToPurchaseOrderLine.PurchaseOrderId
    {
        get
        {
            // A null key makes the read throw HuxleyApplicationException with
            // UninitializedProperty; the setter always stores a non-null value through
            // PurchaseOrderId.
            if(PurchaseOrderId != null)
            {
                return PurchaseOrderId.Value;
            }
            else
            {
                throw new VALNEVIK.Huxley.API.HuxleyApplicationException(VALNEVIK.Huxley.API.ExceptionCodes.UninitializedProperty, GetType().ToString() + ": IPayBillToPurchaseOrderLine.PurchaseOrderId Property");
            }
        }
        set
        {
            this.PurchaseOrderId = value;
        }
    }

    /// <summary>
    /// Gets a clone of the instance.
    /// </summary>
    /// <returns>A clone of the instance.</returns>
    public override global::VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillEventLineBase Clone() => new PayBillToPurchaseOrderLine(this);

    /// <summary>
    /// Prepares data for inserting into a data store by setting up references.
    /// </summary>
    public override void PrepareForInsert()
    {
        base.PrepareForInsert();

    }

    /// <summary>
    /// Gets a change-list containing the persistable objects for deleting.
    /// </summary>
    /// <returns>An IChangeList object containing the persistable objects for deleting.</returns>
    public override global::VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
    {
        return base.GetChangeListForDelete();
    }

    /// <summary>
    /// Hides an inherited member through new; holds the type code written to _Type.
    /// </summary>
    [global::System.NonSerialized()]
    public new static int PayBillToPurchaseOrderLine_TypeId = 59;
}

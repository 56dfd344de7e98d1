/*
 * Represents a pay-bill line that points at a purchase event, keeping a nullable foreign key and a
 * lazily loaded, private navigation reference in step. Both setters skip unchanged values, raise
 * the changing and changed notifications, and then request forced change detection. The navigation
 * setter also overwrites the key with the referenced entity's RealId. The integer key views
 * exposed through IPayBillToPurchaseEventLine and TransactionEventId read the same nullable key
 * and throw while it is null. Every constructor passes through the parameterless one, which stamps
 * type code 58 and subscribes the base change handler.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities;
[global::System.Serializable]
public class PayBillToPurchaseEventLine : global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillEventLineBase, VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillToPurchaseEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillEventLineBase, VALNEVIK.Huxley.Services.API.Entities.ISAPIBusinessEventLine, VALNEVIK.Huxley.API.Entities.IBusinessEventLine, VALNEVIK.Huxley.API.Entities.Lines.IBusinessObjectLine, VALNEVIK.Huxley.API.Core.IBusinessObject, VALNEVIK.Huxley.API.Core.IDomainObject, System.IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>, VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, VALNEVIK.Huxley.API.Core.IRowVersion, VALNEVIK.Huxley.BusinessLayer.API.Core.IOrderedItem, VALNEVIK.Huxley.API.Entities.Lines.IPayBillEventLineBase, VALNEVIK.Huxley.API.Entities.IGainLossInfoProvider, VALNEVIK.Huxley.API.Entities.Lines.IAmountsLine, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillEventLineBase>, VALNEVIK.Huxley.API.Entities.Lines.IPayBillToPurchaseEventLine, VALNEVIK.Huxley.API.Entities.Lines.IBusinessEventLineToTransactionEvent
{
    private global::System.Nullable<int> _PurchaseEventId;
    /// <summary>
    /// Excluded from serialization, so after deserialization the line keeps only PurchaseEventId
    /// and this reference is null.
    /// </summary>
    [global::System.NonSerialized()]
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent _PurchaseEvent;
    /// <summary>
    /// Routes this entity's own PropertyChanged events to the base OnPropertyChangedEvent handler.
    /// </summary>
    private void OnCreated()
    { this.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);  }
    /// <summary>
    /// Default Entity constructor. Initialises a new entity with default values.
    /// Call the default constructor when defining eager loading.
    /// </summary>
    public PayBillToPurchaseEventLine() : base()
    {

        _PurchaseEvent = null;
        // Line-type code, the same value as PayBillToPurchaseEventLine_TypeId at the end of the
        // class.
        this._Type = 58;
        OnCreated();
    }
    /// <summary>
    /// Constructor for entity creation through lazy loading.
    /// Call this constructor when defining lazy loading.
    /// </summary>
    public PayBillToPurchaseEventLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
    {
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }
    [Mapped()]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("PurchaseEventId")]
    public global::System.Nullable<int> PurchaseEventId
    {
        get { return _PurchaseEventId; }
        set
        {
            global::System.Nullable<int> oldValue = _PurchaseEventId;
            global::System.Nullable<int> newValue = value;
            // Null and zero count as different: old null and new 0 both give GetValueOrDefault 0
            // but differ in HasValue, so the change goes through; old 5 and new 5 raise nothing.
            if( !(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue) )
            {
                SendPropertyChanging();
                _PurchaseEventId = value;
                this.SendPropertyChanged("PurchaseEventId");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent PurchaseEvent
    {
        get
        {
            // Asks the lazy loader to load the PurchaseEvent navigation, then passes the field,
            // possibly still null, to the load invoker before returning it.
            if(_LazyLoader != null) { _LazyLoader.Load(this, "PurchaseEvent"); }
            if(_LoadInvoker != null) { _LoadInvoker.Invoke(_PurchaseEvent); }
            return _PurchaseEvent;
        }
        set
        {
            global::VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseEvent currentValue = _PurchaseEvent;
            if(currentValue != value)
            {
                SendPropertyChanging();
                _PurchaseEvent = value;
                this.SendPropertyChanged("PurchaseEvent");
                // The key follows the link: a linked event supplies its RealId, and unlinking sets
                // the key to null, not 0. Writing the field directly raises no PurchaseEventId
                // notification.
                if(value != null)
                {
                    _PurchaseEventId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                }
                else
                {
                    _PurchaseEventId = default(global::System.Nullable<int>);
                }
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    protected PayBillToPurchaseEventLine(global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillToPurchaseEventLine source) : this()
    {
        this.Copy(source);
    }

    protected void Copy(global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillToPurchaseEventLine other)
    {
        // The cast selects the base Copy overload that takes a BusinessEventLine.
        base.Copy((global::VALNEVIK.Huxley.BusinessLayer.Entities.BusinessEventLine)other);

    }
    /// <summary>
    /// Starts from the parameterless constructor, so the duplicate has type 58 and no loader or
    /// load invoker before LinqEntityCopier.CopyValueTypes copies this line's values into it.
    /// </summary>
    public override global::VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillEventLineBase CreateDuplicate()
    {
        global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillToPurchaseEventLine duplicate = new global::VALNEVIK.Huxley.BusinessLayer.Entities.PayBillToPurchaseEventLine();
        global::VALNEVIK.Huxley.DataAccessLayer.Utilities.LinqEntityCopier.CopyValueTypes(duplicate, this, false);
        return duplicate;
    }

    /// <summary>
    /// Gets a clone of the instance.
    /// </summary>
    /// <returns>A clone of the instance.</returns>
    public override global::VALNEVIK.Huxley.Services.API.Events.ISAPIPayBillEventLineBase Clone() => new PayBillToPurchaseEventLine(this);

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
    /// Reading while PurchaseEventId is null throws HuxleyApplicationException with
    /// UninitializedProperty and the runtime type name; writing goes through the nullable setter
    /// and its change test.
    /// </summary>
    [global::VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom("PurchaseEventId")]
    int global::VALNEVIK.Huxley.API.Entities.Lines.IPayBillToPurchaseEventLine.PurchaseEventId
    {
        get
        {
            if(PurchaseEventId != null)
            {
                return PurchaseEventId.Value;
            }
            else
            {
                throw new VALNEVIK.Huxley.API.HuxleyApplicationException(VALNEVIK.Huxley.API.ExceptionCodes.UninitializedProperty, GetType().ToString() + ": IPayBillToPurchaseEventLine.PurchaseEventId Property");
            }
        }
        set
        {
            this.PurchaseEventId = value;
        }
    }
    /// <summary>
    /// Both accessors go through the explicit interface key, so reading throws the same
    /// UninitializedProperty exception while no purchase event id is set.
    /// </summary>
    public int TransactionEventId
    {
        get { return ((VALNEVIK.Huxley.API.Entities.Lines.IPayBillToPurchaseEventLine)this).PurchaseEventId; }
        set { ((VALNEVIK.Huxley.API.Entities.Lines.IPayBillToPurchaseEventLine)this).PurchaseEventId = value; }
    }

    /// <summary>
    /// Hides an inherited member through new and holds the same type code the constructor writes to
    /// _Type.
    /// </summary>
    [global::System.NonSerialized()]
    public new static int PayBillToPurchaseEventLine_TypeId = 58;
}

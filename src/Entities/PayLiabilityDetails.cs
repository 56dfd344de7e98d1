/*
 * Holds one amount row tied to an employee payment event, one of that event's lines, and a parent
 * pay-liability line, mapped to the PayLiabilityDetails table with RecordID as key and ChangeCtr
 * as the row-version timestamp. Each mapped setter skips unchanged values; otherwise it raises
 * PropertyChanging, stores, raises PropertyChanged and calls ForceDetectChanges, which reaches the
 * context only after SetServices has supplied an IForceDetectChanges. Navigation getters trigger
 * the lazy loader and load invoker before returning the backing field, and navigation setters copy
 * the referenced entity's RealId into the matching integer key. The parent-line setter also moves
 * this row between the Record collections of the old and new parent. Amount is range-checked
 * against a decimal(19,6) shape and is also exposed as an IMutableAmount wrapper that is rebuilt
 * on construction and after deserialization.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities;
[global::System.Serializable()]
[global::System.ComponentModel.DataAnnotations.Schema.Table("PayLiabilityDetails")]
public class PayLiabilityDetails : global::VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, global::VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, global::VALNEVIK.Huxley.Utilities.Context.IEntity, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, global::VALNEVIK.Huxley.Utilities.Context.IEntityServices, global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIPayLiabilityDetails, global::VALNEVIK.Huxley.API.Entities.PayrollAU.IPayLiabilityDetails, global::VALNEVIK.Huxley.API.Core.IBusinessObject, global::VALNEVIK.Huxley.API.Core.IDomainObject, System.IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>, global::VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged, global::VALNEVIK.Huxley.API.Core.IEntity, global::VALNEVIK.Huxley.API.Core.IRowVersion, global::VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIPayLiabilityDetails>, global::VALNEVIK.Huxley.BusinessLayer.API.ILine<global::VALNEVIK.Huxley.BusinessLayer.Entities.PayLiabilityEventLineBase>, global::VALNEVIK.Huxley.BusinessLayer.API.ILine, global::VALNEVIK.Huxley.API.Core.ICloneable<global::VALNEVIK.Huxley.BusinessLayer.API.ILine>
{
    private int _RecordID;
    /// <summary>
    /// Row-version bytes; the Timestamp attribute marks the column as the concurrency token.
    /// </summary>
    private byte[] _ChangeCtr;
    private int _EmployeePaymentEventId;
    private int _EmployeePaymentEventLineId;
    private int _ParentBusinessEventLineId;
    private decimal _Amount;
    /// <summary>
    /// Set by the lazy-loading constructor or by SetServices; navigation getters call it when it is
    /// non-null.
    /// </summary>
    [global::System.NonSerialized()]
    protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
    /// <summary>
    /// Gets or sets the Load Invoker, which is needed internally by the eager loading framework.<br/><br/>
    /// [DO NOT USE]
    /// </summary>
    [global::System.NonSerialized()]
    protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
    /// <summary>
    /// Gets or sets the force detect changes interface, which is needed for the entity to notify property changes to the parent context.
    /// </summary>
    [global::System.NonSerialized()]
    protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;
    /// <summary>
    /// Navigation caches for the payment event and its line, both private and excluded from
    /// serialization; their integer key fields are serialized.
    /// </summary>
    [global::System.NonSerialized()]
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEvent _EmployeePaymentEvent;
    [global::System.NonSerialized()]
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventLineBase _EmployeePaymentEventLine;
    /// <summary>
    /// Unlike the two navigation fields above, this parent-line reference has no NonSerialized
    /// attribute, so it is serialized with the row.
    /// </summary>
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.PayLiabilityEventLineBase _ParentBusinessEventLine;
    /// <summary>
    /// Amount wrapper built by InitializeAmount; not serialized, so OnDeserialized rebuilds it.
    /// </summary>
    [global::System.NonSerialized()]
    private global::VALNEVIK.Huxley.API.Core.IMutableAmount _amount;
    /// <summary>
    /// One shared args instance with an empty property name, so every PropertyChanging event from
    /// this class carries no property name and allocates nothing.
    /// </summary>
    private static readonly global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(string.Empty);
    /// <summary>
    /// Called at the end of the parameterless constructor, which every other constructor chains to.
    /// </summary>
    private void OnCreated()
    {
        this.PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        //Set the defaults.
        Amount = decimal.Zero;
        // Builds the IMutableAmount view over Amount. The zero assigned just above changes
        // nothing, because _Amount already starts at zero, so no events fire.
        this.InitializeAmount();
    }

    /// <summary>
    /// Default Entity constructor. Initialises a new entity with default values.
    /// Call the default constructor when defining eager loading.
    /// </summary>
    public PayLiabilityDetails() : base()
    {

        _EmployeePaymentEvent = null;
        _EmployeePaymentEventLine = null;
        _ParentBusinessEventLine = null;
        OnCreated();
    }
    /// <summary>
    /// Constructor for entity creation through lazy loading.
    /// Call this constructor when defining lazy loading.
    /// </summary>
    public PayLiabilityDetails(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
    {
        // this() has already run OnCreated, so defaults and the amount wrapper exist before the
        // loaders are stored; SetServices later keeps these because it only fills null slots.
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }

    [Mapped()]
    [global::System.ComponentModel.DataAnnotations.Key()]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
    public int RecordID
    {
        get { return _RecordID; }
        set
        {
            if(_RecordID != value)
            {
                SendPropertyChanging();
                _RecordID = value;
                this.SendPropertyChanged("RecordID");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    [global::System.ComponentModel.DataAnnotations.Timestamp()]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
    public byte[] ChangeCtr
    {
        get { return _ChangeCtr; }
        set
        {
            if(_ChangeCtr != value)
            {
                SendPropertyChanging();
                _ChangeCtr = value;
                this.SendPropertyChanged("ChangeCtr");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("EmployeePaymentEventId")]
    public int EmployeePaymentEventId
    {
        get { return _EmployeePaymentEventId; }
        set
        {
            if(_EmployeePaymentEventId != value)
            {
                SendPropertyChanging();
                _EmployeePaymentEventId = value;
                this.SendPropertyChanged("EmployeePaymentEventId");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("EmployeePaymentEventLineId")]
    public int EmployeePaymentEventLineId
    {
        get { return _EmployeePaymentEventLineId; }
        set
        {
            if(_EmployeePaymentEventLineId != value)
            {
                SendPropertyChanging();
                _EmployeePaymentEventLineId = value;
                this.SendPropertyChanged("EmployeePaymentEventLineId");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("ParentBusinessEventLineId")]
    public int ParentBusinessEventLineId
    {
        get { return _ParentBusinessEventLineId; }
        set
        {
            if(_ParentBusinessEventLineId != value)
            {
                SendPropertyChanging();
                _ParentBusinessEventLineId = value;
                this.SendPropertyChanged("ParentBusinessEventLineId");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("Amount")]
    public decimal Amount
    {
        get { return _Amount; }
        set
        {
            // Unchanged values return early, before the range check and events.
            if(_Amount != value)
            {
                try
                {
                    // Range check only; the converted value is discarded. Precision 19 with scale
                    // 6 leaves 13 digits before the decimal point, so 1234567890123.5 passes while
                    // 12345678901234 throws and is rethrown below as ValueOutOfRange.
                    global::System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new global::System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                }
                catch(global::System.Exception ex)
                {
                    // The check runs before SendPropertyChanging, so a rejected value leaves
                    // _Amount unchanged and raises no events; the caught exception is handed to
                    // HuxleyDataException with the ValueOutOfRange code.
                    throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.ValueOutOfRange, ex);
                }
                SendPropertyChanging();
                _Amount = value;
                this.SendPropertyChanged("Amount");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEvent EmployeePaymentEvent
    {
        get
        {
            // Lazy-loads the EmployeePaymentEvent navigation, then passes the field, possibly
            // null, to the load invoker.
            if(_LazyLoader != null) { _LazyLoader.Load(this, "EmployeePaymentEvent"); }
            if(_LoadInvoker != null) { _LoadInvoker.Invoke(_EmployeePaymentEvent); }
            return _EmployeePaymentEvent;
        }
        set
        {
            global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEvent currentValue = _EmployeePaymentEvent;
            if(currentValue != value)
            {
                SendPropertyChanging();
                _EmployeePaymentEvent = value;
                this.SendPropertyChanged("EmployeePaymentEvent");
                // Copies the linked event's RealId into the key field without raising an
                // EmployeePaymentEventId notification; unlinking sets the key to 0 since it is not
                // nullable.
                if(value != null)
                {
                    _EmployeePaymentEventId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                }
                else
                {
                    _EmployeePaymentEventId = 0;
                }
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [Mapped()]
    private global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventLineBase EmployeePaymentEventLine
    {
        get
        {
            if(_LazyLoader != null) { _LazyLoader.Load(this, "EmployeePaymentEventLine"); }
            if(_LoadInvoker != null) { _LoadInvoker.Invoke(_EmployeePaymentEventLine); }
            return _EmployeePaymentEventLine;
        }
        set
        {
            global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEventLineBase currentValue = _EmployeePaymentEventLine;
            if(currentValue != value)
            {
                SendPropertyChanging();
                _EmployeePaymentEventLine = value;
                this.SendPropertyChanged("EmployeePaymentEventLine");
                // Same key synchronisation for the payment line: RealId when linked, 0 when
                // cleared.
                if(value != null)
                {
                    _EmployeePaymentEventLineId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                }
                else
                {
                    _EmployeePaymentEventLineId = 0;
                }
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    /// <summary>
    /// The only public navigation; besides the key it also keeps the Record collections of the old
    /// and new parent lines in step.
    /// </summary>
    [Mapped()]
    public global::VALNEVIK.Huxley.BusinessLayer.Entities.PayLiabilityEventLineBase ParentBusinessEventLine
    {
        get
        {
            if(_LazyLoader != null) { _LazyLoader.Load(this, "ParentBusinessEventLine"); }
            if(_LoadInvoker != null) { _LoadInvoker.Invoke(_ParentBusinessEventLine); }
            return _ParentBusinessEventLine;
        }
        set
        {
            global::VALNEVIK.Huxley.BusinessLayer.Entities.PayLiabilityEventLineBase to = _ParentBusinessEventLine;
            if(to != value)
            {
                SendPropertyChanging();
                if(to != null)
                {
                    // The field is cleared before Remove is called on the old parent's Record, so
                    // anything Remove reaches that reads this field already sees no parent.
                    _ParentBusinessEventLine = null;
                    to.Record.Remove(this);
                }
                _ParentBusinessEventLine = value;
                if(value != null)
                {
                    // Added to the new parent's Record only after the field points at it; for
                    // example, moving from line A to B removes the row from A.Record, adds it to
                    // B.Record and sets the key to B's RealId.
                    value.Record.Add(this);
                    _ParentBusinessEventLineId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                }
                else
                {
                    _ParentBusinessEventLineId = 0;
                }
                // Unlike the other setters, PropertyChanged fires only after the collections and
                // key are updated.
                this.SendPropertyChanged("ParentBusinessEventLine");
                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
        }
    }
    /// <summary>
    /// RealId is the RecordID field, the value other entities copy into their keys when they link
    /// to this row.
    /// </summary>
    int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
    {
        get { return _RecordID; }
    }



    /// <summary>
    /// Occurs when a property value is changing.
    /// </summary>
    [field: global::System.NonSerialized()]
    public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

    /// <summary>
    /// Occurs when a property value has changed.
    /// </summary>
    [field: global::System.NonSerialized()]
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises the notification event when the property value is changing.
    /// </summary>
    protected virtual void SendPropertyChanging()
    {
        // Copies the delegate to a local before the null check so an unsubscribe between check and
        // call cannot leave a null invoke.
        global::System.ComponentModel.PropertyChangingEventHandler eventHandler = this.PropertyChanging;
        if(eventHandler != null)
        {
            eventHandler(this, emptyChangingEventArgs);
        }
    }

    /// <summary>
    /// Raises the notification event when the property value has changed.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    protected virtual void SendPropertyChanged(string propertyName)
    {
        global::System.ComponentModel.PropertyChangedEventHandler eventHandler = this.PropertyChanged;
        if(eventHandler != null)
        {
            // A new args object per call carries the property name, unlike the shared changing
            // args.
            eventHandler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Sets the entity services.
    /// A lazy loader is needed for the lazy loading framework.
    /// A load invoker is needed for eager loading.
    /// A force detect changes interface is for notifying the parent context of changes.
    /// </summary>
    /// <param name="lazyLoader">The lazy loader.</param>
    /// <param name="loadInvoker">The load invoker.</param>
    /// <param name="forceDetectChanges">The force detect changes interface.</param>
    void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(global::System.Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, global::System.Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, global::System.Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
    {
        // Each slot is filled only while null, so services from the lazy-loading constructor
        // survive and a factory is invoked only for an empty slot.
        if(_LazyLoader is null)
        {
            _LazyLoader = lazyLoader();
        }

        if(_LoadInvoker is null)
        {
            _LoadInvoker = loadInvoker();
        }

        if(_ForceDetectChanges is null)
        {
            _ForceDetectChanges = forceDetectChanges();
        }
    }

    /// <summary>
    /// Clears any entity services.
    /// </summary>
    void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
    {
        // After clearing, navigation getters return their fields without loading, and
        // ForceDetectChanges does nothing until SetServices runs again.
        _LazyLoader = null;
        _LoadInvoker = null;
        _ForceDetectChanges = null;
    }

    /// <summary>
    /// Forces detection of changes by invoking the force detect changes interface.
    /// </summary>
    void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
    {
        // With no IForceDetectChanges set this is a no-op, which is the state right after the
        // parameterless constructor.
        if(_ForceDetectChanges != null)
        {
            _ForceDetectChanges.ForceDetectChanges();
        }
    }

    /// <summary>
    /// Resets the entity Id
    /// </summary>
    void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
    {
        // Zeros the key field directly, so no change events or forced detection follow; RealId and
        // Id read 0 afterwards.
        _RecordID = 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:PayLiabilityDetails"/> class.
    /// Copy constructor for cloning object.
    /// </summary>
    /// <param name="source">The source instance.</param>
    protected PayLiabilityDetails(global::VALNEVIK.Huxley.BusinessLayer.Entities.PayLiabilityDetails source) : this()
    {
        // this() runs first, so the new row has its amount wrapper before CopyEntity copies the
        // source.
        this.Copy(source);
    }

    /// <summary>
    /// Gets or sets the Parent line collection.
    /// </summary>
    /// <value>The Parent collection.</value>
    public VALNEVIK.Huxley.BusinessLayer.Entities.PayLiabilityEventLineBase Parent { get; set; }
    /// <summary>
    /// Explicit ILine view of Parent; setting it casts to PayLiabilityEventLineBase, so another
    /// ILineCollection type throws InvalidCastException while null passes. Parent is separate from
    /// ParentBusinessEventLine, and setting one does not touch the other.
    /// </summary>
    VALNEVIK.Huxley.BusinessLayer.API.ILineCollection VALNEVIK.Huxley.BusinessLayer.API.ILine.Parent
    {
        get => Parent;
        set => Parent = (VALNEVIK.Huxley.BusinessLayer.Entities.PayLiabilityEventLineBase)value;
    }
    /// <summary>
    /// Clone returns a PayLiabilityDetails, which implements ILine, so this cast succeeds.
    /// </summary>
    VALNEVIK.Huxley.BusinessLayer.API.ILine VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>.Clone()
        => (VALNEVIK.Huxley.BusinessLayer.API.ILine)Clone();

    /// <summary>
    /// Id exposes the same RecordID key that RealId reads.
    /// </summary>
    public override int Id => RecordID;
    /// <summary>
    /// Returns the wrapper, so reads and writes through IMutableAmount use the Amount property,
    /// range check and notifications included.
    /// </summary>
    VALNEVIK.Huxley.API.Core.IMutableAmount VALNEVIK.Huxley.API.Entities.PayrollAU.IPayLiabilityDetails.Amount => _amount;
    void VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIPayLiabilityDetails.Reverse()
    {
        // Negates through the setter, so 150.25 becomes -150.25 with full notifications, while 0
        // stays 0 and raises nothing.
        this.Amount = -Amount;
    }

    /// <summary>
    /// Gets a clone of the instance.
    /// </summary>
    /// <returns>A clone of the instance.</returns>
    public VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIPayLiabilityDetails Clone() => new PayLiabilityDetails(this);

    /// <summary>
    /// Copies the properties from the source instance.
    /// </summary>
    /// <param name="other">The source instance.</param>
    protected void Copy(global::VALNEVIK.Huxley.BusinessLayer.Entities.PayLiabilityDetails other)
    {
        // All copying is left to CopyEntity from the base class.
        this.CopyEntity(other);

    }
    private void InitializeAmount()
    {
        // The lambdas read and write Amount through the property rather than the field, so the
        // wrapper shares the range check and events.
        _amount = new VALNEVIK.Huxley.BusinessLayer.Utilities.MutableAmount(getter: () => Amount, setter: _v => Amount = _v);
    }

    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "This is a code generated method.")]
    [global::System.Runtime.Serialization.OnDeserialized()]
    private void OnDeserialized(global::System.Runtime.Serialization.StreamingContext streamingContext)
    {
        // The formatter does not run constructors, so the NonSerialized wrapper is null after
        // deserialization until this callback rebuilds it.
        this.InitializeAmount();
    }
}

/*
 * Models one journal line of a general accounting event as a change-tracked entity. The IsCredit,
 * UnitCount, ParentBusinessEventId and BusinessEvent setters ignore unchanged values; otherwise
 * they raise changing and changed notifications and force change detection. Each instance owns a
 * TaxTransactionFacet through which the tax transaction is read, written and persisted. The facet
 * is created during construction and rebuilt for copies, and the insert, update, attach and delete
 * hooks combine the base class's work with the facet's. The explicitly implemented interfaces all
 * funnel into the IGeneralAccountingEventLine members. Their Amount is a lazily built wrapper over
 * the base Amount property.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
/// <summary>
/// Represents a line within a <see cref="GeneralAccountingEvent"/>.
/// </summary>
[Serializable()]
public class GeneralAccountingEventLine : VALNEVIK.Huxley.BusinessLayer.Entities.BusinessEventLine, VALNEVIK.Huxley.BusinessLayer.API.ILine<VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEvent>, VALNEVIK.Huxley.BusinessLayer.API.ILine, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEventLine>, VALNEVIK.Huxley.Services.API.Entities.ISAPIGeneralAccountingEventLine, VALNEVIK.Huxley.API.Entities.IGeneralAccountingEventLine, VALNEVIK.Huxley.BusinessLayer.API.ITaxableLine, VALNEVIK.Huxley.BusinessLayer.API.IFinanceLine, VALNEVIK.Huxley.BusinessLayer.API.IDescriptionLine, VALNEVIK.Huxley.API.Entities.Lines.IAmountsLine
{
#region Methods

    /// <summary>
    /// Runs at the end of the parameterless constructor, so every construction path, copies and
    /// CreateFromDynamic included, starts as a credit line of zero amount with its own tax
    /// transaction facet.
    /// </summary>
    private void OnCreated()
    {
        // Goes through the setter, and the field starts out false, so a new line already raises an
        // IsCredit change notification.
        this.IsCredit = true;
        this.Amount = decimal.Zero;
        
        // Without this the facet field stays null, and every interface access to TaxTransaction
        // and every persistence hook below would throw.
        this.CreateTrackedTaxTransaction();
    }

    public GeneralAccountingEventLine()
        : base()
    {
        this._BusinessEvent = null;
        // Subclasses such as GeneralAccountingEventRoundingLine overwrite this discriminator after
        // this constructor returns.
        this._Type = 2;
        this.OnCreated();
    }
#endregion
#region Constructors

    /// <summary>
    /// In this class the loader and invoker are used only by the BusinessEvent getter.
    /// </summary>
    public GeneralAccountingEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
        : this()
    {
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }

#endregion

#region Members

    private bool _IsCredit;
    [MappedAttribute()]
    [System.ComponentModel.DataAnnotations.Schema.Column("IsCredit")]
    public bool IsCredit
    {
        get {
            return this._IsCredit;
        }
        set {
            if ((this._IsCredit != value)) 
            {
                this.SendPropertyChanging();
                this._IsCredit = value;
                this.SendPropertyChanged("IsCredit");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
    private System.Nullable<int> _ParentBusinessEventId;
    [MappedAttribute()]
    [System.ComponentModel.DataAnnotations.Schema.Column("ParentBusinessEventId")]
    public System.Nullable<int> ParentBusinessEventId
    {
        get {
            return this._ParentBusinessEventId;
        }
        set {
            if ((this._ParentBusinessEventId != value)) 
            {
                this.SendPropertyChanging();
                this._ParentBusinessEventId = value;
                this.SendPropertyChanged("ParentBusinessEventId");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
    private Nullable<decimal> _UnitCount;
    [MappedAttribute()]
    [System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
    public Nullable<decimal> UnitCount
    {
        get {
            return this._UnitCount;
        }
        set {
            if ((this._UnitCount != value))
            {
                try
                {
                    // A trial conversion to decimal(19,6) whose result is discarded; it checks
                    // only that the value fits, which leaves 13 digits before the point, so
                    // 1234567890123.5 passes while 10000000000000 fails.
                    if (value.HasValue) { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6); }
                }
                catch (Exception _e)
                {
                    // Thrown before any notification or assignment, so a rejected value leaves
                    // UnitCount and change tracking untouched.
                    throw new HuxleyDataException(ExceptionCodes.ValueTruncated, _e);
                }
                
                this.SendPropertyChanging();
                this._UnitCount = value;
                this.SendPropertyChanged("UnitCount");
                ((IEntityServices)this).ForceDetectChanges();                
            }
        }
    }
    private VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEvent _BusinessEvent;
    [MappedAttribute()]
    public VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEvent BusinessEvent
    {
        get {
            // Both hooks are optional; when the line was built without them the getter just
            // returns the field.
            _LazyLoader?.Load(this, "BusinessEvent");
            _LoadInvoker?.Invoke(_BusinessEvent);
            return this._BusinessEvent;
        }
        set {
            if ((object.ReferenceEquals(this._BusinessEvent, value) != true))
            {
                this.SendPropertyChanging();
                VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEvent _previousValue = this._BusinessEvent;
                if ((_previousValue != null))
                {
                    // The field is cleared first, so during Remove this line already reports no
                    // event.
                    this._BusinessEvent = null;
                    _previousValue.BusinessEventLine.Remove(this);
                }
                this._BusinessEvent = value;
                if ((value != null)) {
                    // Keeps the event's BusinessEventLine collection in step with this reference;
                    // UpdateParent exists for callers that must set the reference without this
                    // add.
                    value.BusinessEventLine.Add(this);
                    // The foreign key goes straight into its field from the event's RealId, so no
                    // ParentBusinessEventId notification is raised.
                    this._ParentBusinessEventId = ((IEntityServices)value).RealId;
                }
                else 
                {
                    this._ParentBusinessEventId = default(System.Nullable<int>);
                }
                this.SendPropertyChanged("BusinessEvent");
                ((IEntityServices)this).ForceDetectChanges();                
            }
        }
    }

    /// <summary>
    /// The effective tax amount for this journal.
    /// Account tax situations affect the taxable amount on a line, so we can't rely on the "Amount"
    /// for this value.
    /// </summary>
    public IAmount EffectiveTaxAmount { get; set; }

    [NonSerialized]
    public static IEnumerable<int> GeneralAccountingEventLine_TypeIds = new System.Collections.Generic.List<int>
    (
        new int[]
        {
            2,
            VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEventRoundingLine.GeneralAccountingEventRoundingLine_TypeId,
            38
        }
    );
#endregion

#region Constructors

    /// <summary>
    /// Chains to the parameterless constructor first, so the copy starts from OnCreated's defaults
    /// and facet before Copy runs.
    /// </summary>
    protected GeneralAccountingEventLine(GeneralAccountingEventLine other) : this()
    {
        this.Copy(other);
    }

    protected void Copy(GeneralAccountingEventLine other)
    {
        base.Copy(other);
        // Replaces the facet made by OnCreated with one built from the source's facet but bound to
        // this line's own TaxTransaction getter and setter.
        this._taxTransactionFacet = new TaxTransactionFacet<GeneralAccountingEvent>(other._taxTransactionFacet, this, () => this.TaxTransaction, tt => this.TaxTransaction = tt);
    }
#endregion

#region ICloneable Members


    /// <summary>
    /// Creates a new <see cref="ISAPIGeneralAccountingEventLine"/> instance from this <see cref="GeneralAccountingEventLine"/>.
    /// </summary>
    /// <returns>An new <see cref="ISAPIGeneralAccountingEventLine"/> instance sharing its contents with this <see cref="GeneralAccountingEventLine"/>.</returns>
    public ISAPIGeneralAccountingEventLine Clone()
    {
        return new GeneralAccountingEventLine(this);
    }

#endregion
    
    #region ISAPIGeneralAccountingEventLine Members

    /// <summary>
    /// Reverses the transaction on this line.
    /// </summary>
    public void Reverse()
    {
        // A credit of 3 units becomes a debit of -3 units; a null UnitCount stays null, and Amount
        // is left as it is.
        IsCredit = !IsCredit;
        UnitCount = -UnitCount;
    }

    [MapPropertyFrom("Amount")]
    IMutableAmount IGeneralAccountingEventLine.Amount
    {
        get
        {
            // Built on first use; the field is not serialized, so OnDeserialized rebuilds it too.
            if (_amount == null)
            {
                InitializeAmount();
            }

            return _amount;
        }
    }

    private void InitializeAmount()
    {
        // The wrapper stores nothing itself: each read goes to Amount.Value and each write goes
        // through the Amount setter.
        _amount =
            new MutableAmount
            (
                () => Amount.Value,
                _v => Amount = _v
            );
    }

    [OnDeserialized]
    private void OnDeserialized(StreamingContext streamingContext)
    {
        // After deserialization the wrapper is null, and the facet's delegates must point at this
        // restored instance, so both are rebuilt here.
        InitializeAmount();
        _taxTransactionFacet.InjectFuncDelegates(() => TaxTransaction, tt => TaxTransaction = tt);
    }

    ITaxTransaction IGeneralAccountingEventLine.TaxTransaction
    {
        get { return _taxTransactionFacet.TaxTransaction.Value; }
        set { _taxTransactionFacet.TaxTransaction.Value = value; }
    }
    
    int? IGeneralAccountingEventLine.AccountId
    {
        get { return AccountId; }
        set { AccountId = value; }
    }

    /// <summary>
    /// IAmountsLine, ITaxableLine and IFinanceLine all forward to the IGeneralAccountingEventLine
    /// members, so those members hold the behaviour for all of them.
    /// </summary>
    IMutableAmount IAmountsLine.Amount
    {
        get { return ((IGeneralAccountingEventLine)this).Amount; }
    }
    
    ITaxTransaction ITaxableLine.TaxTransaction
    {
        get { return ((IGeneralAccountingEventLine)this).TaxTransaction; }
        set { ((IGeneralAccountingEventLine)this).TaxTransaction = value; }
    }
    
    int? IFinanceLine.AccountId
    {
        get { return ((IGeneralAccountingEventLine)this).AccountId; }
        set { ((IGeneralAccountingEventLine)this).AccountId = value; }
    }


    ILine ICloneable<ILine>.Clone()
    {
        return (ILine)Clone();
    }

    ILineCollection ILine.Parent
    {
        get { return Parent; }
        // The cast throws InvalidCastException for any collection that is not a
        // GeneralAccountingEvent; null passes through.
        set { Parent = (GeneralAccountingEvent)value; }
    }

    /// <summary>
    /// Held in its own field and not kept in step with BusinessEvent or ParentBusinessEventId.
    /// </summary>
    public GeneralAccountingEvent Parent
    {
        get { return _parent; }
        set { _parent = value; }
    }


    private GeneralAccountingEvent _parent;
    private TaxTransactionFacet<GeneralAccountingEvent> _taxTransactionFacet;
    [NonSerialized]
    private IMutableAmount _amount;

    GeneralAccountingEventLine ICloneable<GeneralAccountingEventLine>.Clone()
    {
        return new GeneralAccountingEventLine(this);
    }

    protected override void CreateTrackedTaxTransaction()
    {
        _taxTransactionFacet = new TaxTransactionFacet<GeneralAccountingEvent>(this, ()=> this.TaxTransaction, tt => TaxTransaction = tt);
    }
   

    public override void PrepareForInsert()
    {
        base.PrepareForInsert();

        // Base preparation runs before the facet's, for insert and update alike.
        _taxTransactionFacet.PrepareForInsert();
    }

    public override void PrepareForUpdate()
    {
        base.PrepareForUpdate();

        _taxTransactionFacet.PrepareForUpdate();
    }

    public override IEnumerable<IPersistable> GetListForAttach()
    {
        // Base entities come first, followed by those of the tax transaction facet.
        return base.GetListForAttach().Concat(_taxTransactionFacet.GetListForAttach());
    }

    public override IChangeList<IPersistable> GetChangeListForUpdate()
    {
        // The facet's change list is taken before the base one and merged into it; delete merges
        // the same way.
        IChangeList<IPersistable> temp = _taxTransactionFacet.GetChangeListForUpdate();

        return base.GetChangeListForUpdate().MergeWith(temp);
    }

    public override IChangeList<IPersistable> GetChangeListForDelete()
    {
        return base.GetChangeListForDelete().MergeWith(_taxTransactionFacet.GetChangeListForDelete());
    }
    #endregion


    /// <summary>
    /// Leaves the event's collection, ParentBusinessEventId and change notifications untouched.
    /// </summary>
    public void UpdateParent(GeneralAccountingEvent evt)
    {
        var cast = evt;

        // Set via the field because otherwise it will attempt to re-add the GeneralAccountingEventLine from within its own setter,
        // armed with the thought that it's not already added.
        _BusinessEvent = cast;
    }

    public static GeneralAccountingEventLine CreateFromDynamic(dynamic eventLineDynamic, TaxTransaction taxTransaction)
    {
        GeneralAccountingEventLine gaeLine = new GeneralAccountingEventLine();

        BusinessEventLine.CreateFromDynamic(gaeLine, eventLineDynamic, taxTransaction);
        
        // Written straight to the fields, so no notifications are raised and UnitCount skips the
        // decimal(19,6) check; a missing or mistyped member on the dynamic object fails only at
        // runtime.
        gaeLine._UnitCount = eventLineDynamic.UnitCount;
        gaeLine._IsCredit = eventLineDynamic.IsCredit;
        gaeLine._ParentBusinessEventId = eventLineDynamic.ParentBusinessEventId;

        return gaeLine;
    }

}
}

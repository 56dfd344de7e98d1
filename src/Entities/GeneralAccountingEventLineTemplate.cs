/*
 * Models one line of a general accounting event template. It uses the same change-tracked setter
 * pattern as the event line: unchanged values are ignored, otherwise changing and changed
 * notifications are raised and change detection is forced. Unlike the event line, it carries no
 * tax transaction facet. Copying takes IsCredit and UnitCount as well as the base fields. The
 * amount exposed through IGeneralAccountingEventLineTemplate and IAmountsLine is a lazily built
 * wrapper over the base Amount property, recreated after deserialization.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Templates;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
/// <summary>
/// Represents a line within a <see cref="GeneralAccountingEventTemplate"/>.
/// </summary>
[Serializable()]
public class GeneralAccountingEventLineTemplate : BusinessEventLineTemplate, ISAPIGeneralAccountingEventLineTemplate, IFinanceTaxCodeLine, IAmountsLine
{
    /// <summary>
    /// Called at the end of the parameterless constructor, so every template line, clones included,
    /// starts as a credit of zero amount.
    /// </summary>
    private void OnCreated()
    {
        this.IsCredit = true;
        this.Amount = decimal.Zero;
    }

    public GeneralAccountingEventLineTemplate()
        : base()
    {
        this._BusinessEventTemplate = null;
        // The same discriminator 2 that GeneralAccountingEventLine uses, and the value held in
        // GeneralAccountingEventLineTemplate_TypeId.
        this._Type = 2;
        this.OnCreated();
    }

    public GeneralAccountingEventLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
        : this()
    {
        this._LazyLoader = lazyLoader;
        this._LoadInvoker = loadInvoker;
    }

    protected void Copy(GeneralAccountingEventLineTemplate other)
    {
        base.Copy(other);
        // Copied field to field, so these two values raise no notifications on the copy and
        // UnitCount is not checked again.
        this._IsCredit = other._IsCredit;
        this._UnitCount = other._UnitCount;
    }

    private bool _IsCredit;
    [MappedAttribute()]
    [Column("IsCredit")]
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
    private Nullable<decimal> _UnitCount;
    [MappedAttribute()]
    [Column("UnitCount")]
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
                    // Only a fit check against decimal(19,6), which allows at most 13 digits
                    // before the point; on failure ValueTruncated is thrown before anything
                    // changes.
                    if (value.HasValue) { SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6); }
                }
                catch (Exception _e)
                {
                    throw new HuxleyDataException(ExceptionCodes.ValueTruncated, _e);
                }
                
                this.SendPropertyChanging();
                this._UnitCount = value;
                this.SendPropertyChanged("UnitCount");
                ((IEntityServices)this).ForceDetectChanges();                
            }
        }
    }
    private System.Nullable<int> _BusinessEventTemplateId;
    [MappedAttribute()]
    [Column("BusinessEventTemplateId")]
    public System.Nullable<int> BusinessEventTemplateId
    {
        get {
            return this._BusinessEventTemplateId;
        }
        set {
            if ((this._BusinessEventTemplateId != value)) 
            {
                this.SendPropertyChanging();
                this._BusinessEventTemplateId = value;
                this.SendPropertyChanged("BusinessEventTemplateId");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
    private VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEventTemplate _BusinessEventTemplate;
    [MappedAttribute()]
    public VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEventTemplate BusinessEventTemplate
    {
        get {
            // Both hooks are optional; without them the getter just returns the field.
            _LazyLoader?.Load(this, "BusinessEventTemplate");
            _LoadInvoker?.Invoke(_BusinessEventTemplate);
            return this._BusinessEventTemplate;
        }
        set {
            if ((object.ReferenceEquals(this._BusinessEventTemplate, value) != true))
            {
                this.SendPropertyChanging();
                VALNEVIK.Huxley.BusinessLayer.Entities.GeneralAccountingEventTemplate _previousValue = this._BusinessEventTemplate;
                if ((_previousValue != null))
                {
                    // Cleared first, so the line already reports no template while the old
                    // template's collection drops it.
                    this._BusinessEventTemplate = null;
                    _previousValue.BusinessEventLineTemplate.Remove(this);
                }
                this._BusinessEventTemplate = value;
                if ((value != null)) {
                    value.BusinessEventLineTemplate.Add(this);
                    // Taken from the template's RealId and written to the field, so no
                    // BusinessEventTemplateId notification is raised.
                    this._BusinessEventTemplateId = ((IEntityServices)value).RealId;
                }
                else 
                {
                    this._BusinessEventTemplateId = default(System.Nullable<int>);
                }
                this.SendPropertyChanged("BusinessEventTemplate");
                ((IEntityServices)this).ForceDetectChanges();                
            }
        }
    }

    [NonSerialized]
    public static int GeneralAccountingEventLineTemplate_TypeId = 2;

    /// <summary>
    /// Nothing in this class keeps this in step with BusinessEventTemplate.
    /// </summary>
    public IBusinessEventTemplate ParentTemplate { get; set; }

    int? IGeneralAccountingEventLineTemplate.AccountId
    {
        get { return AccountId; }
        set { AccountId = value; }
    }

    IMutableAmount IAmountsLine.Amount
    {
        // Forwards to the IGeneralAccountingEventLineTemplate member, so both interfaces share one
        // wrapper; IFinanceLine's AccountId forwards the same way.
        get { return ((IGeneralAccountingEventLineTemplate)this).Amount; }
    }

    int? IFinanceLine.AccountId
    {
        get { return ((IGeneralAccountingEventLineTemplate)this).AccountId; }
        set { ((IGeneralAccountingEventLineTemplate)this).AccountId = value; }
    }

    IMutableAmount IGeneralAccountingEventLineTemplate.Amount
    {
        get
        {
            if (_amount == null)
            {
                InitializeAmount();
            }

            return _amount;
        }
    }

    private void InitializeAmount()
    {
        // The wrapper stores nothing: reads go to Amount.Value and writes go through the Amount
        // setter.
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
        // The wrapper field is not serialized, so it is recreated for the restored instance.
        InitializeAmount();
    }

    /// <summary>
    /// Starts from the parameterless constructor's defaults, which Copy then overwrites with the
    /// source's values.
    /// </summary>
    protected GeneralAccountingEventLineTemplate(GeneralAccountingEventLineTemplate other) : this()
    {
        this.Copy(other);
    }

    /// <summary>
    /// Creates a new <see cref="GeneralAccountingEventLineTemplate"/> instance from this <see cref="GeneralAccountingEventLineTemplate"/>.
    /// </summary>
    /// <returns>An new <see cref="ISAPIGeneralAccountingEventLineTemplate"/> instance sharing its contents with this <see cref="GeneralAccountingEventLineTemplate"/>.</returns>
    public ISAPIGeneralAccountingEventLineTemplate Clone()
    {
        return new GeneralAccountingEventLineTemplate(this);
    }

    /// <summary>
    /// The effective tax amount for this journal.
    /// Account tax situations affect the taxable amount on a line, so we can't rely on the "Amount"
    /// for this value.
    /// </summary>
    public IAmount EffectiveTaxAmount { get; set; }

    [NonSerialized]
    private IMutableAmount _amount;
}
}

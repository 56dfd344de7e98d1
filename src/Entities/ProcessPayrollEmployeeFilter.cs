/*
 * Maps the ProcessPayrollEmployeeFilter table: an employment type and status stored as ints, an
 * identifiers string, and three child collections of pay runs, custom list values and employee
 * classifications. The constructor wraps each child collection in a NotifyingHashSet whose attach
 * and detach callbacks set or clear the child's back-reference. OnCreated then builds two
 * LineCollectionFacets over the custom-list-value and classification collections, which back
 * CustomListValues, EmploymentClassifications and the ILineCollection views. The persistence
 * overrides run the base step first, then the custom-list-value facet, then the classification
 * facet, and merge the resulting lists. The copy constructor and OnDeserialized rebind the facets
 * so their accessors point at this instance.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
/// <summary>
/// Scalar setters raise change events and trigger change detection. Collection setters only replace
/// the set and re-inject services; membership changes raise PropertyChanging through the attach and
/// detach callbacks.
/// </summary>
[Serializable()]
[Table("ProcessPayrollEmployeeFilter")]
public class ProcessPayrollEmployeeFilter : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIProcessPayrollEmployeeFilter, IProcessPayrollEmployeeFilter,
    ILineCollection<IPayRunCustomListValue, ISAPIPayRunCustomListValue, PayRunCustomListValue>, ILineCollection,
    ILineCollection<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification>
{

	private int _RecordID;
    private byte[] _ChangeCtr;
    private int _EmploymentType;
    private int _EmploymentStatus;
    private string _Identifiers;

    /// <summary>
    /// The pay-run collection has no line facet, so it takes no part in the insert, update, delete
    /// or attach overrides below.
    /// </summary>
    private ICollection<PayRun> _PayRun;
	
    private ICollection<PayRunCustomListValue> _PayRunCustomListValue;
	
    private ICollection<PayRunEmployeeClassification> _PayRunEmployeeClassification;
	

    /// <summary>
    /// These fields are not serialized and stay null until injected. The lazy-load and
    /// change-detection calls check for null, so they quietly do nothing without services.
    /// </summary>
    [NonSerialized]
    protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;


    private LineCollectionFacet<IPayRunCustomListValue, ISAPIPayRunCustomListValue, PayRunCustomListValue> _customListValueLineCollectionFacet;
    private LineCollectionFacet<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification> _classificationLineCollectionFacet;
    /// <summary>
    /// Subscribes this entity's own property-changed handler. Each facet gets delegates rather than
    /// the collections themselves, so each read of the lines goes through the current property
    /// getter, including its lazy load, and reads the current dirty-property names.
    /// </summary>
    private void OnCreated()
    {
        PropertyChanged += OnPropertyChangedEvent;
        _customListValueLineCollectionFacet = new LineCollectionFacet<IPayRunCustomListValue, ISAPIPayRunCustomListValue, PayRunCustomListValue>((ILineCollection<IPayRunCustomListValue, ISAPIPayRunCustomListValue, PayRunCustomListValue>)this, () => PayRunCustomListValue, () => DirtyPropertyNames);
        _classificationLineCollectionFacet = new LineCollectionFacet<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification>((ILineCollection<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification>)this, () => PayRunEmployeeClassification, () => DirtyPropertyNames);

    }

    public ProcessPayrollEmployeeFilter()
    {
        
        // Every set is created with this owner and a pair of callbacks, so adding or removing a
        // child runs the matching attach or detach method below.
        _PayRun = new NotifyingHashSet<PayRun>(this, attach_PayRun, detach_PayRun);
		
        _PayRunCustomListValue = new NotifyingHashSet<PayRunCustomListValue>(this, attach_PayRunCustomListValue, detach_PayRunCustomListValue);
		
        _PayRunEmployeeClassification = new NotifyingHashSet<PayRunEmployeeClassification>(this, attach_PayRunEmployeeClassification, detach_PayRunEmployeeClassification);
		
        // Runs after the sets exist, so the facets it builds read them through their delegates.
        OnCreated();
    }

    /// <summary>
    /// Sets the loader and invoker after this() has built the sets and facets. The change detector
    /// is left null until SetServices.
    /// </summary>
    public ProcessPayrollEmployeeFilter(
        Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
        ILoadInvoker loadInvoker) : this()
    {
        _LazyLoader = lazyLoader;
        _LoadInvoker = loadInvoker;
    }

    [MappedAttribute()]
    [Key, Column("RecordID")]
    public int RecordID
    {
        get { return _RecordID; }
        set
        {
            // Unchanged values return early: no events fire and no change detection runs.
            if (_RecordID != value)
            {
                SendPropertyChanging();
                _RecordID = value;
                SendPropertyChanged("RecordID");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    [Column("ChangeCtr"), Timestamp]
    public byte[] ChangeCtr
    {
        get { return _ChangeCtr; }
        set
        {
            // The byte arrays are compared by reference, so a new array with equal contents is
            // still treated as a change.
            if (_ChangeCtr != value)
            {
                SendPropertyChanging();
                _ChangeCtr = value;
                SendPropertyChanged("ChangeCtr");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    [Column("EmploymentType")]
    public int EmploymentType
    {
        get { return _EmploymentType; }
        set
        {
            if (_EmploymentType != value)
            {
                SendPropertyChanging();
                _EmploymentType = value;
                SendPropertyChanged("EmploymentType");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    [Column("EmploymentStatus")]
    public int EmploymentStatus
    {
        get { return _EmploymentStatus; }
        set
        {
            if (_EmploymentStatus != value)
            {
                SendPropertyChanging();
                _EmploymentStatus = value;
                SendPropertyChanged("EmploymentStatus");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    [StringLength(255)]
    [Column("Identifiers")]
    public string Identifiers
    {
        get { return _Identifiers; }
        set
        {
            if (_Identifiers != value)
            {
                SendPropertyChanging();
                _Identifiers = value;
                SendPropertyChanged("Identifiers");
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }

    [MappedAttribute()]
    public ICollection<PayRun> PayRun
    {
        get
        {
            // Every read first asks the lazy loader to load the navigation named PayRun, then
            // passes the set to the load invoker. Both steps are skipped when the services are
            // null, and the current set is returned either way.
            _LazyLoader?.Load(this, "PayRun");
            _LoadInvoker?.Invoke(_PayRun);
                
            return _PayRun;
        }
        set
        {
            // Replacing the set raises no PropertyChanging or PropertyChanged. Services are
            // injected only when the new value is a NotifyingHashSet; any other collection type is
            // stored as is.
            _PayRun = value;
            (value as NotifyingHashSet<PayRun>)?.InjectEntityServices(this);
            ((IEntityServices)this).ForceDetectChanges();
        }
    }
	
    [MappedAttribute()]
    public ICollection<PayRunCustomListValue> PayRunCustomListValue
    {
        get
        {
            _LazyLoader?.Load(this, "PayRunCustomListValue");
            _LoadInvoker?.Invoke(_PayRunCustomListValue);
                
            return _PayRunCustomListValue;
        }
        set
        {
            _PayRunCustomListValue = value;
            (value as NotifyingHashSet<PayRunCustomListValue>)?.InjectEntityServices(this);
            ((IEntityServices)this).ForceDetectChanges();
        }
    }
	
    [MappedAttribute()]
    public ICollection<PayRunEmployeeClassification> PayRunEmployeeClassification
    {
        get
        {
            _LazyLoader?.Load(this, "PayRunEmployeeClassification");
            _LoadInvoker?.Invoke(_PayRunEmployeeClassification);
                
            return _PayRunEmployeeClassification;
        }
        set
        {
            _PayRunEmployeeClassification = value;
            (value as NotifyingHashSet<PayRunEmployeeClassification>)?.InjectEntityServices(this);
            ((IEntityServices)this).ForceDetectChanges();
        }
    }
	

    int IEntityServices.RealId => _RecordID;

    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void SendPropertyChanging()
    {
        if (PropertyChanging != null)
            PropertyChanging(this, emptyChangingEventArgs);
    }

    protected virtual void SendPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Raises PropertyChanging before pointing the child's back-reference at this filter. The
    /// detach callbacks do the same but set the reference to null.
    /// </summary>
    private void attach_PayRun(PayRun entity)
    {
        SendPropertyChanging();
        entity.ProcessPayrollEmployeeFilter = this;
    }

    private void detach_PayRun(PayRun entity)
    {
        SendPropertyChanging();
        entity.ProcessPayrollEmployeeFilter = null;
    }
    private void attach_PayRunCustomListValue(PayRunCustomListValue entity)
    {
        SendPropertyChanging();
        entity.ProcessPayrollEmployeeFilter = this;
    }

    private void detach_PayRunCustomListValue(PayRunCustomListValue entity)
    {
        SendPropertyChanging();
        entity.ProcessPayrollEmployeeFilter = null;
    }
    private void attach_PayRunEmployeeClassification(PayRunEmployeeClassification entity)
    {
        SendPropertyChanging();
        entity.ProcessPayrollEmployeeFilter = this;
    }

    private void detach_PayRunEmployeeClassification(PayRunEmployeeClassification entity)
    {
        SendPropertyChanging();
        entity.ProcessPayrollEmployeeFilter = null;
    }
    
    void IEntityServices.SetServices(
        Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,
        Func<ILoadInvoker> loadInvoker,
        Func<IForceDetectChanges> forceDetectChanges)
    {
        // Only empty slots are filled, so a service passed to the constructor is never replaced,
        // and each factory runs only when its slot is null.
        if (_LazyLoader == null)
            _LazyLoader = lazyLoader();
        if (_LoadInvoker == null)
            _LoadInvoker = loadInvoker();
        if (_ForceDetectChanges == null)
            _ForceDetectChanges = forceDetectChanges();
    }

    void IEntityServices.ClearServices()
    {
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
        // Sets the field directly, bypassing notifications and change detection.
        _RecordID = 0;
    }
    
    public override int Id => _RecordID;

    /// <summary>
    /// The interface exposes the stored int as an enum by a plain cast with no range check. For
    /// example, a stored value that matches no member of the enum is returned unchanged as that
    /// number, and setting Basis goes through the EmploymentType setter, so events fire.
    /// </summary>
    [MapPropertyFrom(nameof(EmploymentType))]
    ProcessPayrollEmploymentType IProcessPayrollEmployeeFilter.Basis
    {
        get { return (ProcessPayrollEmploymentType)EmploymentType; }
        set { EmploymentType = (int)value; }
    }

    [MapPropertyFrom(nameof(EmploymentStatus))]
    ProcessPayrollEmploymentStatus IProcessPayrollEmployeeFilter.Status
    {
        get { return (ProcessPayrollEmploymentStatus)EmploymentStatus; }
        set { EmploymentStatus = (int)value; }
    }

    /// <summary>
    /// Both public line lists come from their facet's Lines. The facet reads the child collections
    /// through the delegates given when it was built.
    /// </summary>
    public IList<IPayRunCustomListValue> CustomListValues => _customListValueLineCollectionFacet.Lines;


    public IList<IPayRunEmployeeClassification> EmploymentClassifications => _classificationLineCollectionFacet.Lines;



	
	/// <summary>
	/// this() has already built fresh facets in OnCreated. After CopyEntity runs, those facets are
	/// replaced by ones built from the source's facets but bound to this instance's collections and
	/// dirty-property names.
	/// </summary>
	public ProcessPayrollEmployeeFilter(ProcessPayrollEmployeeFilter other) : this()
	{
        Copy(other);
        _customListValueLineCollectionFacet = new LineCollectionFacet<IPayRunCustomListValue, ISAPIPayRunCustomListValue, PayRunCustomListValue>(other._customListValueLineCollectionFacet, (ILineCollection<IPayRunCustomListValue, ISAPIPayRunCustomListValue, PayRunCustomListValue>)this, () => PayRunCustomListValue, () => DirtyPropertyNames);
        _classificationLineCollectionFacet = new LineCollectionFacet<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification>(other._classificationLineCollectionFacet, (ILineCollection<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification>)this, () => PayRunEmployeeClassification, () => DirtyPropertyNames);

	}
	
	protected void Copy (ProcessPayrollEmployeeFilter other)
	{
       CopyEntity(other);
	}
	
	public ISAPIProcessPayrollEmployeeFilter Clone()
	{
        return new ProcessPayrollEmployeeFilter(this);
	}


    /// <summary>
    /// After deserialization, hands both facets accessors bound to this deserialized instance, so
    /// their reads go to its own collections and dirty-property names.
    /// </summary>
    [OnDeserialized()]
    private void OnDeserialized(StreamingContext context)
    {
        _classificationLineCollectionFacet.InjectFuncDelegates(() => PayRunEmployeeClassification, () => DirtyPropertyNames);
        _customListValueLineCollectionFacet.InjectFuncDelegates(() => PayRunCustomListValue, () => DirtyPropertyNames);
    }

    EntityTrackingCollection<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification> ILineCollection<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification>.Lines => _classificationLineCollectionFacet.Lines;
    /// <summary>
    /// The non-generic ILineCollection view resolves to the classification lines only, so callers
    /// using that interface never see custom list values.
    /// </summary>
    IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IPayRunEmployeeClassification, ISAPIPayRunEmployeeClassification, PayRunEmployeeClassification>)this).Lines;
    EntityTrackingCollection<IPayRunCustomListValue, ISAPIPayRunCustomListValue, PayRunCustomListValue> ILineCollection<IPayRunCustomListValue, ISAPIPayRunCustomListValue, PayRunCustomListValue>.Lines => _customListValueLineCollectionFacet.Lines;

    /// <summary>
    /// Order matters: the base entity is prepared first, then the custom list values, then the
    /// classifications. PrepareForUpdate follows the same order.
    /// </summary>
    public override void PrepareForInsert()
    {
        base.PrepareForInsert();
        _customListValueLineCollectionFacet.PrepareForInsert();
        _classificationLineCollectionFacet.PrepareForInsert();
    }

    public override IEnumerable<IPersistable> GetListForAttach()
    {
        // The result starts with the base list, then the custom-list-value facet's entries, then
        // the classification facet's entries.
        return base.GetListForAttach().
            Concat(_customListValueLineCollectionFacet.GetListForAttach()).
            Concat(_classificationLineCollectionFacet.GetListForAttach());
    }

    public override IChangeList<IPersistable> GetChangeListForDelete()
    {
        // Nested merges: the classification list merges with the base list first, and the
        // custom-list-value list then merges with that result. The update change list below is
        // built the same way.
        return
            _customListValueLineCollectionFacet.GetChangeListForDelete().MergeWith(
            _classificationLineCollectionFacet.GetChangeListForDelete().MergeWith(
            base.GetChangeListForDelete()));
    }

    public override void PrepareForUpdate()
    {
        base.PrepareForUpdate();
        _customListValueLineCollectionFacet.PrepareForUpdate();
        _classificationLineCollectionFacet.PrepareForUpdate();
    }

    public override IChangeList<IPersistable> GetChangeListForUpdate()
    {
        return
            _customListValueLineCollectionFacet.GetChangeListForUpdate().MergeWith(
            _classificationLineCollectionFacet.GetChangeListForUpdate().MergeWith(
            base.GetChangeListForUpdate()));
    }

    /// <summary>
    /// This one shared instance, with an empty property name, serves every PropertyChanging raised
    /// by the setters and the attach and detach callbacks.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
}
}

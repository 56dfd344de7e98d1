/*
 * Represents one row of the PayrollCategory table as an entity with the fixed discriminator value
 * 12. Each scalar setter raises PropertyChanging and PropertyChanged and then asks the injected
 * change detector to rescan. Three navigation collections are NotifyingHashSets owned by this
 * instance. Before each read, a navigation getter asks the lazy loader and the load invoker to
 * fill its collection. The loader, invoker and detector come from the constructor or from
 * IEntityServices.SetServices, and every use of them is null-guarded, so the entity still works
 * when it is detached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

#region Framework Classes

/// <summary>
/// Entity
/// </summary>
[global::System.Serializable]
[global::System.ComponentModel.DataAnnotations.Schema.Table("PayrollCategory")]
public partial class PayrollCategoryBase : global::VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, global::VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, global::VALNEVIK.Huxley.Utilities.Context.IEntity, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, global::VALNEVIK.Huxley.Utilities.Context.IEntityServices
{
    protected global::System.Int32 _RecordID;
    private byte[] _ChangeCtr;
    protected int _Type;
    private global::System.String _Description;
    private global::System.Boolean _IsSystem;
    private global::System.Nullable<global::System.Guid> _UID;
    private global::System.DateTime _LastModified;
    private global::System.Int32 _StpCategory;
    private global::System.Int32 _Stp2Category;
    private global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptPayrollCategoryMap> _ExemptPayrollCategoryMap;
    private global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollHistoryPayrollCategory> _EmployeePayrollHistoryPayrollCategory;
    private global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptPayrollCategoryMap> _ExemptPayrollCategoryMap_ExemptPayrollCategoryId;

    /// <summary>
    /// A single shared instance with an empty property name is used, so PropertyChanging listeners
    /// are told that something will change but not which property.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    public PayrollCategoryBase()
    {
        // The collections are built before OnCreated runs. That way they already exist when
        // OnCreated subscribes OnPropertyChangedEvent and assigns UID and LastModified straight to
        // their fields, which raises no events.
        _ExemptPayrollCategoryMap = new NotifyingHashSet<ExemptPayrollCategoryMap>(this, attach_ExemptPayrollCategoryMap, detach_ExemptPayrollCategoryMap);		
		// This set gets no attach or detach callbacks, so adding an item here does not set any
		// back-reference on that item.
		_EmployeePayrollHistoryPayrollCategory = new NotifyingHashSet<EmployeePayrollHistoryPayrollCategory>(this);		
		_ExemptPayrollCategoryMap_ExemptPayrollCategoryId = new NotifyingHashSet<ExemptPayrollCategoryMap>(this, attach_ExemptPayrollCategoryMap_ExemptPayrollCategoryId, detach_ExemptPayrollCategoryMap_ExemptPayrollCategoryId);		
		// The discriminator is written to the field because the Type setter refuses any change.
		// CreateFromDynamic later overwrites this field with the stored value.
		_Type = 12;
        OnCreated();
    }    

    [NonSerialized]
    protected ILazyLoader _LazyLoader;
    
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;

    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;

    /// <summary>
    /// Runs the parameterless constructor first. The change detector stays null until SetServices
    /// supplies it.
    /// </summary>
    public PayrollCategoryBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    {
        _LazyLoader = lazyLoader;
		_LoadInvoker = loadInvoker;
    }

    #region Properties

    /// <summary>
	/// Default Value: 0
    /// </summary>
    [MappedAttribute]
    [global::System.ComponentModel.DataAnnotations.Key]
	[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
	public global::System.Int32 RecordID
	{
		get
		{
			return _RecordID;
		}
		set
		{
			// An equal value returns early and raises no events. Otherwise the order is:
			// PropertyChanging with the old value still in place, then the assignment, then
			// PropertyChanged, then the forced change detection.
			if(_RecordID != value)
			{
				SendPropertyChanging();
				_RecordID = value;
				this.SendPropertyChanged("RecordID");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

    [MappedAttribute]
    [global::System.ComponentModel.DataAnnotations.Timestamp]
	[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
	public byte[] ChangeCtr
	{
		get
		{
			return _ChangeCtr;
		}
		set
		{
			// Arrays are compared by reference. Assigning a new array with identical bytes still
			// counts as a change and raises both events.
			if(_ChangeCtr != value)
			{
				SendPropertyChanging();
				_ChangeCtr = value;
				this.SendPropertyChanged("ChangeCtr");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	/// <summary>
	/// Default Value: 12
    /// </summary>
    [MappedAttribute]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("Type")]
	public int Type
	{
		get
		{
			return _Type;
		}
		set
		{
			// Assigning the current value does nothing, and any other value throws. For example,
			// setting 5 on an instance whose Type is 12 throws
			// EntityDiscriminatorValueChangeAttempted.
			if(_Type != value)
				throw new global::VALNEVIK.Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.EntityDiscriminatorValueChangeAttempted, "Invalid Discriminator Value", value);
		}
	}

	/// <summary>
	/// Default Value: null
    /// </summary>
    [MappedAttribute]
    [global::System.ComponentModel.DataAnnotations.StringLength(255)]
	[global::System.ComponentModel.DataAnnotations.Schema.Column("Description")]
	public global::System.String Description
	{
		get
		{
			return _Description;
		}
		set
		{
			if(_Description != value)
			{
				SendPropertyChanging();
				_Description = value;
				this.SendPropertyChanged("Description");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	/// <summary>
	/// Default Value: false
    /// </summary>
    [MappedAttribute]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("IsSystem")]
	public global::System.Boolean IsSystem
	{
		get
		{
			return _IsSystem;
		}
		set
		{
			if(_IsSystem != value)
			{
				SendPropertyChanging();
				_IsSystem = value;
				this.SendPropertyChanged("IsSystem");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	/// <summary>
	/// This uniquely identifies the entity outside of the local context.
	/// Default Value: null
    /// </summary>
    [MappedAttribute]
	[global::System.ComponentModel.DataAnnotations.Schema.Column("UID")]
	public global::System.Nullable<global::System.Guid> UID
	{
		get
		{
			return _UID;
		}
		set
		{
			// Nullable comparison treats null and any Guid as different, so clearing or first
			// setting the UID raises the events.
			if(_UID != value)
			{
				SendPropertyChanging();
				_UID = value;
				this.SendPropertyChanged("UID");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	/// <summary>
	/// Records the date and time the entity was last modified.
	/// Default Value: 1/1/0001 12:00:00 AM
    /// </summary>
    [MappedAttribute]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("LastModified", TypeName="datetime")]
	public global::System.DateTime LastModified
	{
		get
		{
			return _LastModified;
		}
		set
		{
			if(_LastModified != value)
			{
				// The value must lie within SqlDateTime's range, which starts at 1 January 1753.
				// The documented default of 1/1/0001 would itself be rejected here, so that
				// default can only arrive through the field. For example, new DateTime(1700, 1, 1)
				// throws EntityColumnDateOutOfRange before any event fires.
				if (value < (global::System.DateTime)global::System.Data.SqlTypes.SqlDateTime.MinValue || value > (global::System.DateTime)global::System.Data.SqlTypes.SqlDateTime.MaxValue)
					throw new global::VALNEVIK.Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.EntityColumnDateOutOfRange, "Invalid Date", value);
				SendPropertyChanging();
				_LastModified = value;
				this.SendPropertyChanged("LastModified");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	/// <summary>
	/// Default Value: 0
    /// </summary>
    [MappedAttribute]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("StpCategory")]
	public global::System.Int32 StpCategory
	{
		get
		{
			return _StpCategory;
		}
		set
		{
			if(_StpCategory != value)
			{
				SendPropertyChanging();
				_StpCategory = value;
				this.SendPropertyChanged("StpCategory");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

	/// <summary>
	/// Default Value: 0
    /// </summary>
    [MappedAttribute]
    [global::System.ComponentModel.DataAnnotations.Schema.Column("Stp2Category")]
	public global::System.Int32 Stp2Category
	{
		get
		{
			return _Stp2Category;
		}
		set
		{
			if(_Stp2Category != value)
			{
				SendPropertyChanging();
				_Stp2Category = value;
				this.SendPropertyChanged("Stp2Category");
				((IEntityServices)this).ForceDetectChanges();
			}
		}
	}

    #endregion
    #region Navigation Properties
    
    [MappedAttribute]
    public global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptPayrollCategoryMap> ExemptPayrollCategoryMap
    {
        get
        {
            // Loading runs on every read, not just the first one. The loader fills the collection
            // by navigation name, and the invoker then receives the collection itself. With no
            // services injected, the in-memory set is returned as it stands.
            _LazyLoader?.Load(this, "ExemptPayrollCategoryMap");
            _LoadInvoker?.Invoke(_ExemptPayrollCategoryMap);
            return _ExemptPayrollCategoryMap;
        }
        set
        {
            // Replacing the collection raises no property events. Services are injected only when
            // the new value is a NotifyingHashSet of the matching type; any other ICollection is
            // stored without them.
            _ExemptPayrollCategoryMap = value;
            (value as NotifyingHashSet<ExemptPayrollCategoryMap>)?.InjectEntityServices(this);
            ((IEntityServices)this).ForceDetectChanges();
        }
    }

    [MappedAttribute]
    public global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePayrollHistoryPayrollCategory> EmployeePayrollHistoryPayrollCategory
    {
        get
        {
            _LazyLoader?.Load(this, "EmployeePayrollHistoryPayrollCategory");
            _LoadInvoker?.Invoke(_EmployeePayrollHistoryPayrollCategory);
            return _EmployeePayrollHistoryPayrollCategory;
        }
        set
        {
            _EmployeePayrollHistoryPayrollCategory = value;
            (value as NotifyingHashSet<EmployeePayrollHistoryPayrollCategory>)?.InjectEntityServices(this);
            ((IEntityServices)this).ForceDetectChanges();
        }
    }

    [MappedAttribute]
    public global::System.Collections.Generic.ICollection<global::VALNEVIK.Huxley.BusinessLayer.Entities.ExemptPayrollCategoryMap> ExemptPayrollCategoryMap_ExemptPayrollCategoryId
    {
        get
        {
            _LazyLoader?.Load(this, "ExemptPayrollCategoryMap_ExemptPayrollCategoryId");
            _LoadInvoker?.Invoke(_ExemptPayrollCategoryMap_ExemptPayrollCategoryId);
            return _ExemptPayrollCategoryMap_ExemptPayrollCategoryId;
        }
        set
        {
            _ExemptPayrollCategoryMap_ExemptPayrollCategoryId = value;
            (value as NotifyingHashSet<ExemptPayrollCategoryMap>)?.InjectEntityServices(this);
            ((IEntityServices)this).ForceDetectChanges();
        }
    }
	
    #endregion
	
    #region INotifyPropertyChanged, INotifyPropertyChanging Members

    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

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
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
    #endregion

    #region Foreign Key Attachment/Detachment
    /// <summary>
    /// Passed to the first ExemptPayrollCategoryMap set in the constructor as its attach callback.
    /// It points the item's PayrollCategoryBase reference at this instance, and the matching detach
    /// callback clears it.
    /// </summary>
    private void attach_ExemptPayrollCategoryMap(ExemptPayrollCategoryMap entity)
	{
		SendPropertyChanging();
		entity.PayrollCategoryBase = this;
	}

    private void detach_ExemptPayrollCategoryMap(ExemptPayrollCategoryMap entity)
	{
		SendPropertyChanging();
		entity.PayrollCategoryBase = null;
	}

    /// <summary>
    /// Callbacks for the second ExemptPayrollCategoryMap set. This is the same item type as the
    /// first set, but these write the item's ExemptPayrollCategory reference instead. The two sets
    /// therefore stand for two distinct foreign keys.
    /// </summary>
    private void attach_ExemptPayrollCategoryMap_ExemptPayrollCategoryId(ExemptPayrollCategoryMap entity)
	{
		SendPropertyChanging();
		entity.ExemptPayrollCategory = this;
	}

    private void detach_ExemptPayrollCategoryMap_ExemptPayrollCategoryId(ExemptPayrollCategoryMap entity)
	{
		SendPropertyChanging();
		entity.ExemptPayrollCategory = null;
	}
    #endregion

    #region Service Injection and Detection
    void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
    {
        // Only empty slots are filled, so services passed through the constructor are kept. A
        // factory is called only when its slot is null.
        if (_LazyLoader == null) _LazyLoader = lazyLoader();
        if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
        if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
    }
    
    void IEntityServices.ClearServices()
    {
        // After this call, getters skip loading and setters' change detection becomes a no-op
        // until SetServices runs again.
        _LazyLoader = null;
        _LoadInvoker = null;
        _ForceDetectChanges = null;
    }
    
    void IEntityServices.ForceDetectChanges()
    {
        // Does nothing while no detector is injected.
        _ForceDetectChanges?.ForceDetectChanges();
    }
    #endregion
    
    #region IldEntityServices
    int IEntityServices.RealId { get { return _RecordID; } }
    void IEntityServices.ResetEntityId()
    {
        // Writes the field directly, so unlike the RecordID setter it raises no events and forces
        // no change detection.
        _RecordID = 0;
    }
    #endregion
    
    #region Index and Constructor
    /// <summary>
    /// Abstraction for getting the ID of this particular object.
    /// </summary>
    public override int Id { get { return RecordID; } }
    
    
    #endregion
    #region Copy

    /// <summary>
    /// this() runs first, so the copy gets its own collections, a fresh UID and a fresh
    /// LastModified before CopyEntity applies the source's values.
    /// </summary>
    protected PayrollCategoryBase(PayrollCategoryBase source) : this()
    {
        Copy(source);
    }

    protected void Copy(PayrollCategoryBase other)
    {
        CopyEntity(other);
    }

    #endregion
}
#endregion

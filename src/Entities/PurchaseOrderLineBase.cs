/*
 * Defines the Entity Framework entity for rows of the PurchaseOrderLine table, the base of a line
 * hierarchy told apart by the Type discriminator column. Each mapped setter follows the same path:
 * skip if unchanged, raise PropertyChanging, store the field, raise PropertyChanged, then ask the
 * injected IForceDetectChanges to run change detection. Navigation getters first let the EF Core
 * lazy loader and the load invoker act. Services can be supplied by a constructor or later by
 * SetServices, and are dropped by ClearServices. The line keeps two links to its order:
 * PurchaseOrder, which also maintains the order's line collection and the foreign key, and Parent,
 * which does not.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  #region Entity
  [Serializable]
  [System.ComponentModel.DataAnnotations.Schema.Table("PurchaseOrderLine")]
  public class PurchaseOrderLineBase : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ILine<PurchaseOrder>, ICloneable<PurchaseOrderLineBase>, IDescriptionLine, IOrderedLine, ISAPIPurchaseOrderLineBase
  {
    #region Fields
    protected int _RecordID;
    private byte[] _ChangeCtr;
    /// <summary>
    /// Discriminator value. It is protected so subclass constructors can overwrite it, because the
    /// Type setter never changes it.
    /// </summary>
    protected int _Type;
    private string _Description;
    private int _ParentPurchaseOrderId;
    private int? _ForeignCurrencyId;
    private int _LineNumber;
    private PurchaseOrder _PurchaseOrder;
    /// <summary>
    /// The injected services are not serialized, so a deserialized line has none until SetServices
    /// runs, and calls made through them are skipped meanwhile.
    /// </summary>
    [NonSerialized]
    protected ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;
    private PurchaseOrder _parent;
    /// <summary>
    /// One shared instance with an empty property name is passed to every PropertyChanging event,
    /// so listeners are not told which property is about to change.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
    #endregion
    #region Constructors
    /// <summary>
    /// Every constructor chains to the parameterless one, which runs this. Each instance therefore
    /// subscribes its own OnPropertyChangedEvent and starts with an empty Description rather than
    /// null, set through the setter so the events fire.
    /// </summary>
    private void OnCreated()
    {
      this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
      this.Description = string.Empty;
    }
    public PurchaseOrderLineBase()
    {
      this._PurchaseOrder = null;
      _Type = 1; OnCreated();
    }
    
    /// <summary>
    /// Chains to the parameterless constructor first. Services given here are kept later, because
    /// SetServices only fills fields that are still null.
    /// </summary>
    public PurchaseOrderLineBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }
    #endregion
    #region Properties
    [Key]
    [Column("RecordID")]
    [MappedAttribute()]
    public int RecordID
    {
      get
      {
        return this._RecordID;
      }
      set
      {
        // Equal values return early, so no events fire and change detection is not forced.
        if (this._RecordID != value)
        {
          this.SendPropertyChanging();
          this._RecordID = value;
          SendPropertyChanged("RecordID");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Timestamp()]
    [Column("ChangeCtr")]
    [MappedAttribute()]
    public byte[] ChangeCtr
    {
      get
      {
        return this._ChangeCtr;
      }
      set
      {
        // The arrays are compared by reference, so assigning a different array with equal bytes
        // still counts as a change.
        if (this._ChangeCtr != value)
        {
          this.SendPropertyChanging();
          this._ChangeCtr = value;
          SendPropertyChanged("ChangeCtr");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Column("Type")]
    [MappedAttribute()]
    public int Type
    {
      get
      {
        return this._Type;
      }
      set
      {
        // The discriminator cannot be changed: the same value is accepted and ignored, and any
        // other value throws. Only constructors and CreateFromDynamic set _Type.
        if (this._Type != value)
          throw new HuxleyDataException(ExceptionCodes.DataErr_InvalidDiscriminatorValue,
            "Invalid Discriminator Value", new object[] { value });
      }
    }
    [StringLength(1000)]
    [Column("Description")]
    [MappedAttribute()]
    public string Description
    {
      get
      {
        return this._Description;
      }
      set
      {
        if (this._Description != value)
        {
          this.SendPropertyChanging();
          this._Description = value;
          SendPropertyChanged("Description");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Column("ParentPurchaseOrderId")]
    [MappedAttribute()]
    public int ParentPurchaseOrderId
    {
      get
      {
        return this._ParentPurchaseOrderId;
      }
      set
      {
        if (this._ParentPurchaseOrderId != value)
        {
          this.SendPropertyChanging();
          this._ParentPurchaseOrderId = value;
          SendPropertyChanged("ParentPurchaseOrderId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Column("ForeignCurrencyId")]
    [MappedAttribute()]
    public int? ForeignCurrencyId
    {
      get
      {
        return this._ForeignCurrencyId;
      }
      set
      {
        if (this._ForeignCurrencyId != value)
        {
          this.SendPropertyChanging();
          this._ForeignCurrencyId = value;
          SendPropertyChanged("ForeignCurrencyId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [Column("LineNumber")]
    [MappedAttribute()]
    public int LineNumber
    {
      get
      {
        return this._LineNumber;
      }
      set
      {
        if (this._LineNumber != value)
        {
          this.SendPropertyChanging();
          this._LineNumber = value;
          SendPropertyChanged("LineNumber");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    [MappedAttribute()]
    public PurchaseOrder PurchaseOrder
    {
      get
      {
        // EF Core's lazy loader fills _PurchaseOrder if it is not loaded yet, and then the load
        // invoker is handed the result. Both steps are skipped when no services are set.
        _LazyLoader?.Load(this, "PurchaseOrder");
        _LoadInvoker?.Invoke(_PurchaseOrder);
        return this._PurchaseOrder;
      }
      set
      {
        PurchaseOrder previousValue = this._PurchaseOrder;
        if (previousValue != value)
        {
          this.SendPropertyChanging();
          // The field is cleared before the line is removed from the old order's collection, so
          // during that call the line no longer points at the order it is leaving.
          if (previousValue != null)
          {
            this._PurchaseOrder = null;
            previousValue.PurchaseOrderLine.Remove(this);
          }
          this._PurchaseOrder = value;
          if (value != null)
          {
            value.PurchaseOrderLine.Add(this);
            // The foreign key is written straight to the field, so ParentPurchaseOrderId raises no
            // events of its own. Assigning an order whose RealId is 42 gives ParentPurchaseOrderId
            // 42, and assigning null gives 0.
            this._ParentPurchaseOrderId = ((IEntityServices)value).RealId;
          }
          else
          {
            this._ParentPurchaseOrderId = 0;
          }
          SendPropertyChanged("PurchaseOrder");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    #endregion
    #region IEntityServices
    int IEntityServices.RealId
    {
      get { return this._RecordID; }
    }
    #endregion
    #region Events
    #region INotifyPropertyChanging Members
    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
    #endregion
    #region INotifyPropertyChanged Members
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion
    #region SendPropertyChanging
    protected virtual void SendPropertyChanging()
    {
      if (this.PropertyChanging != null)
      {
        this.PropertyChanging(this, PurchaseOrderLineBase.emptyChangingEventArgs);
      }
    }
    #endregion
    #region SendPropertyChanged
    protected virtual void SendPropertyChanged(string propertyName)
    {
      var handler = this.PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion
    #endregion
    #region IEntityServices Members
    /// <summary>
    /// Each factory is invoked only when its field is null, so services already present, for
    /// example from the lazy-loading constructor, are kept.
    /// </summary>
    void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker,
      Func<IForceDetectChanges> forceDetectChanges)
    {
      if (_LazyLoader is null)
      {
        _LazyLoader = lazyLoader();
      }

      if (_LoadInvoker is null)
      {
        _LoadInvoker = loadInvoker();
      }

      if (_ForceDetectChanges is null)
      {
        _ForceDetectChanges = forceDetectChanges();
      }
    }

    /// <summary>
    /// After this, lazy loading, load invoking and forced change detection all become no-ops until
    /// SetServices runs again.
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

    protected void ForceDetectChanges()
    {
      ((IEntityServices)this).ForceDetectChanges();
    }

    void IEntityServices.ResetEntityId()
    {
      this._RecordID = 0;
    }
    #endregion
    #region Overloaded Constructors
    /// <summary>
    /// this() runs first, so the copy starts with Type 1, an empty Description and its own event
    /// subscription before CopyEntity copies from source.
    /// </summary>
    protected PurchaseOrderLineBase(PurchaseOrderLineBase source)
      : this()
    {
      Copy(source);
    }
    #endregion
    #region Clone
    /// <summary>
    /// Always creates a PurchaseOrderLineBase, even when called on a subclass instance, unlike the
    /// virtual Clone that subclasses may override.
    /// </summary>
    PurchaseOrderLineBase ICloneable<PurchaseOrderLineBase>.Clone()
    {
      return new PurchaseOrderLineBase(this);
    }
    #endregion
    #region ISAPIPurchaseOrderLineBase Cloneable
    public virtual ISAPIPurchaseOrderLineBase Clone()
    {
      return new PurchaseOrderLineBase(this);
    }
    #endregion
    #region override IBusinessObject

    public override int Id
    {
      get { return RecordID; }
    }
    #endregion

    #region ICloneable<ILine> Members

    ILine ICloneable<ILine>.Clone()
    {
      return (ILine)Clone();
    }

    #endregion
    #region ILine Members

    ILineCollection ILine.Parent
    {
      get { return Parent; }
      // The value must be a PurchaseOrder; any other ILineCollection makes the cast throw
      // InvalidCastException.
      set { Parent = (PurchaseOrder)value; }
    }

    public PurchaseOrder Parent
    {
      get
      {
        return _parent;
      }
      // Only _parent changes here. The order's line collection, PurchaseOrder and
      // ParentPurchaseOrderId stay as they are, and subclasses react through ResetParent.
      set
      {
        _parent = value;
        ResetParent(_parent);
      }
    }

    protected virtual void ResetParent(PurchaseOrder newParent)
    {
    }

    public virtual void Reverse()
    {
    }
    #endregion

    #region Copy Method
    protected void Copy(PurchaseOrderLineBase other)
    {
      CopyEntity(other);
    }
    #endregion

    [NonSerialized]
    public static IEnumerable<int> PurchaseOrderLineBase_TypeIds = new List<int>
    {
      1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11
    };

    /// <summary>
    /// Updates the reference to the containing <see cref="PurchaseOrder"/> without updating the collections of either class.
    /// </summary>
    /// <param name="order">The <see cref="PurchaseOrder"/> for which to reset the parent.</param>
    public void UpdateParent(PurchaseOrder order)
    {
      // Neither assignment raises change events or forces change detection, and
      // ParentPurchaseOrderId is left unchanged.
      this._PurchaseOrder = order;
      this._parent = order;
    }

    /// <summary>
    /// Copies values from a dynamic object straight into the fields, so no events fire and Type
    /// bypasses its guard. Each member is bound at run time, so a missing member throws a
    /// RuntimeBinderException. ForeignCurrencyId and both order links are left unchanged.
    /// </summary>
    protected static void CreateFromDynamic(PurchaseOrderLineBase line, dynamic dynamicOrderLine)
    {
      line._ChangeCtr = dynamicOrderLine.ChangeCtr;
      line._Description = dynamicOrderLine.Description;
      line._LineNumber = dynamicOrderLine.LineNumber;
      line._ParentPurchaseOrderId = dynamicOrderLine.ParentPurchaseOrderId;
      line._RecordID = dynamicOrderLine.RecordID;
      line._Type = dynamicOrderLine.Type;
    }

    #region IVoucherLineBase
    DateTime? IVoucherLineBase.Date { get; set; }
    #endregion
  }
  #endregion
}

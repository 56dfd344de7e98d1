/*
 * Defines a persisted inventory transaction that records a quantity and unit amount for an item in
 * an inventory pool. It can be linked to a business event or a non-financial event, to asset and
 * cost-of-sales accounts, and to a transaction it reverses. Every mapped setter follows the same
 * sequence: compare with the current value, raise PropertyChanging, store the value, raise
 * PropertyChanged, then ask the injected change detector to rescan. Navigation setters also copy
 * the related entity's RealId into the matching foreign-key field, and some of them keep the other
 * side's collection in step. Loading and change-detection services can come in through the
 * constructor or through IEntityServices.SetServices, and ClearServices detaches them again.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;
  using System.ComponentModel.DataAnnotations.Schema;
  using System.ComponentModel;
  using System.Data.SqlTypes;
  using VALNEVIK.Huxley.BusinessLayer.Core;
  using VALNEVIK.Huxley.API;
  using VALNEVIK.Huxley.API.Core;
  using VALNEVIK.Huxley.API.Entities;
  using VALNEVIK.Huxley.Services.API.Entities;
  using VALNEVIK.Huxley.Utilities.Collections;
  using VALNEVIK.Huxley.Utilities.Context;
  using Microsoft.EntityFrameworkCore.Infrastructure;

  /// <summary>
  /// Fields marked NonSerialized (three navigation references, the services and the events) are
  /// left out when an instance is binary-serialized, so after deserialization those references and
  /// services are null until they are loaded or injected again.
  /// </summary>
  [Table("InventoryTransaction"), Serializable]
  public class InventoryTransaction : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIInventoryTransaction
  {
    private int _RecordID;
    /// <summary>
    /// Row version used for optimistic concurrency; because it is a byte array, the setter's
    /// inequality test compares references, not contents.
    /// </summary>
    private byte[] _ChangeCtr;
    private string _TransactionIdentifier;
    private DateTime _TransactionDate;
    private string _Memo;
    private int? _BusinessEventId;
    private double _Quantity;
    private decimal _UnitAmount;
    private int _InventoryPoolId;
    private int _ItemId;
    private int _Type;
    private int? _NonFinancialInventoryEventId;
    private int? _ReversedTransactionId;
    private int _AdjustmentType;
    private int? _AssetAccountId;
    private int? _CostOfSalesAccountId;
    private BusinessEvent _BusinessEvent;
    [NonSerialized]
    private Account _Account;
    [NonSerialized]
    private Account _CostOfSalesAccount;
    private InventoryPool _InventoryPool;
    [NonSerialized]
    private Item _Item;
    private NonFinancialInventoryEvent _NonFinancialInventoryEvent;
    private InventoryTransaction _ReversedTransaction;
    /// <summary>
    /// Transactions whose ReversedTransaction points at this one; the constructor wraps it in a
    /// NotifyingHashSet with the attach and detach callbacks so adding or removing sets or clears
    /// that back-reference.
    /// </summary>
    private ICollection<InventoryTransaction> _Record;

    [NonSerialized]
    protected ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;

    public InventoryTransaction()
    {
      _BusinessEvent = null;
      _Account = null;
      _CostOfSalesAccount = null;
      _InventoryPool = null;
      _Item = null;
      _NonFinancialInventoryEvent = null;
      _ReversedTransaction = null;
      // The collection is created in the constructor, so Record is never null on a new instance
      // unless its setter later assigns null.
      _Record = new NotifyingHashSet<InventoryTransaction>(this, attach_Record, detach_Record);
    }

    /// <summary>
    /// Supplies loading services at construction; both fields are non-null afterwards, so
    /// SetServices will not replace them.
    /// </summary>
    public InventoryTransaction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    {
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }

    [Mapped, Key, Column("RecordID")]
    public int RecordID
    {
      get 
      {
        return _RecordID;
      }

      set
      {
        if (_RecordID != value)
        {
          SendPropertyChanging();
          _RecordID = value;
          SendPropertyChanged("RecordID");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Timestamp, Column("ChangeCtr")]
    public byte[] ChangeCtr
    {
      get 
      {
        return _ChangeCtr;
      }

      set
      {
        if (_ChangeCtr != value)
        {
          SendPropertyChanging();
          _ChangeCtr = value;
          SendPropertyChanged("ChangeCtr");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, StringLength(255), Column("TransactionIdentifier")]
    public string TransactionIdentifier
    {
      get 
      {
        return _TransactionIdentifier;
      }

      set
      {
        if (_TransactionIdentifier != value)
        {
          SendPropertyChanging();
          _TransactionIdentifier = value;
          SendPropertyChanged("TransactionIdentifier");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("TransactionDate", TypeName = "datetime")]
    public DateTime TransactionDate
    {
      get 
      {
        return _TransactionDate;
      }

      set
      {
        if (_TransactionDate != value)
        {
          // SqlDateTime's range runs from the year 1753 to 9999, so DateTime.MinValue or any
          // earlier default date is rejected here before any change event is raised.
          if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
          {
            throw new HuxleyDataException(ExceptionCodes.BusinessValidationMessages_Invalid_Date_Error, "Invalid Date", value);
          }
          SendPropertyChanging();
          _TransactionDate = value;
          SendPropertyChanged("TransactionDate");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, StringLength(255), Column("Memo")]
    public string Memo
    {
      get 
      {
        return _Memo;
      }

      set
      {
        if (_Memo != value)
        {
          SendPropertyChanging();
          _Memo = value;
          SendPropertyChanged("Memo");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("BusinessEventId")]
    public int? BusinessEventId
    {
      get 
      {
        return _BusinessEventId;
      }

      set
      {
        if (_BusinessEventId != value)
        {
          SendPropertyChanging();
          _BusinessEventId = value;
          SendPropertyChanged("BusinessEventId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("Quantity")]
    public double Quantity
    {
      get 
      {
        return _Quantity;
      }

      set
      {
        if (_Quantity != value)
        {
          SendPropertyChanging();
          _Quantity = value;
          SendPropertyChanged("Quantity");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("UnitAmount")]
    public decimal UnitAmount
    {
      get 
      {
        return _UnitAmount;
      }

      set
      {
        if (_UnitAmount != value)
        {
          try
          {
            // The conversion result is discarded; the call only checks that the value fits a
            // decimal(19,6) column, which leaves 13 digits before the decimal point, so a value
            // such as 12345678901234m throws and is rewrapped below, leaving the stored field
            // unchanged.
            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
          }
          catch (Exception ex)
          {
            throw new HuxleyDataException(ExceptionCodes.BusinessValidationMessages_Invalid_Date_Error, ex);
          }
          SendPropertyChanging();
          _UnitAmount = value;
          SendPropertyChanged("UnitAmount");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("InventoryPoolId")]
    public int InventoryPoolId
    {
      get 
      {
        return _InventoryPoolId;
      }

      set
      {
        if (_InventoryPoolId != value)
        {
          SendPropertyChanging();
          _InventoryPoolId = value;
          SendPropertyChanged("InventoryPoolId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("ItemId")]
    public int ItemId
    {
      get 
      {
        return _ItemId;
      }

      set
      {
        if (_ItemId != value)
        {
          SendPropertyChanging();
          _ItemId = value;
          SendPropertyChanged("ItemId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("Type")]
    public int Type
    {
      get 
      {
        return _Type;
      }

      set
      {
        if (_Type != value)
        {
          SendPropertyChanging();
          _Type = value;
          SendPropertyChanged("Type");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("NonFinancialInventoryEventId")]
    public int? NonFinancialInventoryEventId
    {
      get 
      {
        return _NonFinancialInventoryEventId;
      }

      set
      {
        if (_NonFinancialInventoryEventId != value)
        {
          SendPropertyChanging();
          _NonFinancialInventoryEventId = value;
          SendPropertyChanged("NonFinancialInventoryEventId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("ReversedTransactionId")]
    public int? ReversedTransactionId
    {
      get 
      {
        return _ReversedTransactionId;
      }

      set
      {
        if (_ReversedTransactionId != value)
        {
          SendPropertyChanging();
          _ReversedTransactionId = value;
          SendPropertyChanged("ReversedTransactionId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("AdjustmentType")]
    public int AdjustmentType
    {
      get 
      {
        return _AdjustmentType;
      }

      set
      {
        if (_AdjustmentType != value)
        {
          SendPropertyChanging();
          _AdjustmentType = value;
          SendPropertyChanged("AdjustmentType");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("AssetAccountId")]
    public int? AssetAccountId
    {
      get 
      {
        return _AssetAccountId;
      }

      set
      {
        if (_AssetAccountId != value)
        {
          SendPropertyChanging();
          _AssetAccountId = value;
          SendPropertyChanged("AssetAccountId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped, Column("CostOfSalesAccountId")]
    public int? CostOfSalesAccountId
    {
      get 
      {
        return _CostOfSalesAccountId;
      }

      set
      {
        if (_CostOfSalesAccountId != value)
        {
          SendPropertyChanging();
          _CostOfSalesAccountId = value;
          SendPropertyChanged("CostOfSalesAccountId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    public BusinessEvent BusinessEvent
    {
      get
      {
        // Reading a navigation property first asks the lazy loader to fill the field from the
        // store and then passes the field to the load invoker, so each read can trigger loading
        // whenever those services are present.
        if (_LazyLoader != null) _LazyLoader.Load(this, "BusinessEvent");
        if (_LoadInvoker != null) _LoadInvoker.Invoke(_BusinessEvent);
        return _BusinessEvent;
      }

      set
      {
        if (_BusinessEvent != value)
        {
          SendPropertyChanging();
          _BusinessEvent = value;
          SendPropertyChanged("BusinessEvent");
          // The foreign key is written straight to the field, so no separate change event is
          // raised for BusinessEventId; the one PropertyChanged("BusinessEvent") and the detection
          // call cover both.
          if (value != null)
          {
            _BusinessEventId = ((IEntityServices)value).RealId;
          }
          else
          {
            _BusinessEventId = null;
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// Private navigation that backs AssetAccountId; assigning it overwrites that id with the
    /// account's RealId, or null when the account is null.
    /// </summary>
    [Mapped]
    private Account Account
    {
      get
      {
        if (_LazyLoader != null) _LazyLoader.Load(this, "Account");
        if (_LoadInvoker != null) _LoadInvoker.Invoke(_Account);
        return _Account;
      }

      set
      {
        if (_Account != value)
        {
          SendPropertyChanging();
          _Account = value;
          SendPropertyChanged("Account");
          if (value != null)
          {
            _AssetAccountId = ((IEntityServices)value).RealId;
          }
          else
          {
            _AssetAccountId = null;
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    private Account CostOfSalesAccount
    {
      get
      {
        if (_LazyLoader != null) _LazyLoader.Load(this, "CostOfSalesAccount");
        if (_LoadInvoker != null) _LoadInvoker.Invoke(_CostOfSalesAccount);
        return _CostOfSalesAccount;
      }

      set
      {
        if (_CostOfSalesAccount != value)
        {
          SendPropertyChanging();
          _CostOfSalesAccount = value;
          SendPropertyChanged("CostOfSalesAccount");
          if (value != null)
          {
            _CostOfSalesAccountId = ((IEntityServices)value).RealId;
          }
          else
          {
            _CostOfSalesAccountId = null;
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    public InventoryPool InventoryPool
    {
      get
      {
        if (_LazyLoader != null) _LazyLoader.Load(this, "InventoryPool");
        if (_LoadInvoker != null) _LoadInvoker.Invoke(_InventoryPool);
        return _InventoryPool;
      }

      set
      {
        if (_InventoryPool != value)
        {
          // The old pool is saved and the field nulled before it is removed from that pool's
          // collection; if that removal calls back into this setter, the field already matches and
          // the equality check stops the loop.
          var obj = _InventoryPool;
          SendPropertyChanging();
          if (obj != null)
          {
            _InventoryPool = null;
            obj.InventoryTransaction.Remove(this);
          }
          // The new value is stored before it is added to the pool's collection for the same
          // reason, so a callback that sets InventoryPool to this pool again finds nothing to
          // change.
          _InventoryPool = value;
          if (value != null)
          {
            value.InventoryTransaction.Add(this);
            _InventoryPoolId = ((IEntityServices)value).RealId;
          }
          else
          {
            // InventoryPoolId is not nullable, so clearing the pool writes 0 rather than null;
            // ItemId below is handled the same way.
            _InventoryPoolId = 0;
          }
          SendPropertyChanged("InventoryPool");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    private Item Item
    {
      get
      {
        if (_LazyLoader != null) _LazyLoader.Load(this, "Item");
        if (_LoadInvoker != null) _LoadInvoker.Invoke(_Item);
        return _Item;
      }

      set
      {
        if (_Item != value)
        {
          var obj = _Item;
          SendPropertyChanging();
          if (obj != null)
          {
            _Item = null;
            obj.InventoryTransaction.Remove(this);
          }
          _Item = value;
          if (value != null)
          {
            value.InventoryTransaction.Add(this);
            _ItemId = ((IEntityServices)value).RealId;
          }
          else
          {
            _ItemId = 0;
          }
          SendPropertyChanged("Item");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    public NonFinancialInventoryEvent NonFinancialInventoryEvent
    {
      get
      {
        if (_LazyLoader != null) _LazyLoader.Load(this, "NonFinancialInventoryEvent");
        if (_LoadInvoker != null) _LoadInvoker.Invoke(_NonFinancialInventoryEvent);
        return _NonFinancialInventoryEvent;
      }

      set
      {
        if (_NonFinancialInventoryEvent != value)
        {
          var obj = _NonFinancialInventoryEvent;
          SendPropertyChanging();
          if (obj != null)
          {
            _NonFinancialInventoryEvent = null;
            obj.InventoryTransaction.Remove(this);
          }
          _NonFinancialInventoryEvent = value;
          if (value != null)
          {
            value.InventoryTransaction.Add(this);
            _NonFinancialInventoryEventId = ((IEntityServices)value).RealId;
          }
          else
          {
            _NonFinancialInventoryEventId = null;
          }
          SendPropertyChanged("NonFinancialInventoryEvent");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    public InventoryTransaction ReversedTransaction
    {
      get
      {
        if (_LazyLoader != null) _LazyLoader.Load(this, "ReversedTransaction");
        if (_LoadInvoker != null) _LoadInvoker.Invoke(_ReversedTransaction);
        return _ReversedTransaction;
      }

      set
      {
        if (_ReversedTransaction != value)
        {
          var obj = _ReversedTransaction;
          SendPropertyChanging();
          if (obj != null)
          {
            _ReversedTransaction = null;
            // Removing from the old target's Record triggers its detach_Record, which sets
            // ReversedTransaction to null; since the field is already null the nested set does
            // nothing.
            obj.Record.Remove(this);
          }
          _ReversedTransaction = value;
          if (value != null)
          {
            // Adding to Record triggers attach_Record, which assigns this same value back; the
            // field was set just before, so that nested call exits at the equality check.
            value.Record.Add(this);
            _ReversedTransactionId = ((IEntityServices)value).RealId;
          }
          else
          {
            _ReversedTransactionId = null;
          }
          SendPropertyChanged("ReversedTransaction");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    public ICollection<InventoryTransaction> Record
    {
      get
      {
        if (_LazyLoader != null) _LazyLoader.Load(this, "Record");
        if (_LoadInvoker != null) _LoadInvoker.Invoke(_Record);
        return _Record;
      }

      set
      {
        // Replaces the whole collection without raising property events; only a NotifyingHashSet
        // gets the entity services, so any other collection type loses the automatic
        // back-reference handling.
        _Record = value;
        (value as NotifyingHashSet<InventoryTransaction>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    int IEntityServices.RealId
    {
      // Exposes the raw key to related entities, which copy it into their foreign-key fields when
      // this transaction is assigned to them.
      get { return _RecordID; }
    }

    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void SendPropertyChanging()
    {
      if (PropertyChanging != null)
      {
        // Every changing notification reuses one shared args object with an empty property name,
        // so handlers cannot tell which property is about to change.
        PropertyChanging(this, emptyChangingEventArgs);
      }
    }

    protected virtual void SendPropertyChanged(String propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Callback run by the Record collection when an entity is added; setting its
    /// ReversedTransaction keeps both sides consistent.
    /// </summary>
    private void attach_Record(InventoryTransaction entity)
    {
      SendPropertyChanging();
      entity.ReversedTransaction = this;
    }

    private void detach_Record(InventoryTransaction entity)
    {
      SendPropertyChanging();
      entity.ReversedTransaction = null;
    }

    /// <summary>
    /// Each service is filled only if its slot is empty, and each factory is invoked only then, so
    /// services injected earlier are kept and a second call changes nothing.
    /// </summary>
    void IEntityServices.SetServices(
      Func<ILazyLoader> lazyLoader,
      Func<ILoadInvoker> loadInvoker,
      Func<IForceDetectChanges> forceDetectChanges)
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
    /// Detaches all three services; afterwards navigation reads return only what is already in
    /// memory, and setters no longer trigger change detection.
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

    void IEntityServices.ResetEntityId()
    {
      // Zeroes the key without raising change events or forcing detection, so listeners and the
      // change detector are not told.
      _RecordID = 0;
    }
    #region Custom code

    /// <summary>
    /// Used by Clone; the parameterless constructor runs first so the new copy gets its own Record
    /// collection before CopyEntity copies values from the source.
    /// </summary>
    protected InventoryTransaction(InventoryTransaction source) : this()
    {
      Copy(source);
    }

    /// <summary>
    /// Gets the total amount, which is the UnitAmount multiplied by the Quantity.
    /// </summary>
    public decimal TotalAmount
    {
      get
      {
        // A zero quantity returns the unit amount alone instead of zero; for example, UnitAmount
        // 2.5 with Quantity 4 gives 10, while Quantity 0 gives 2.5.
        if (this.Quantity != 0)
        {
          // Converting the double to decimal throws OverflowException for NaN, infinity or values
          // outside decimal's range.
          return this.UnitAmount * (decimal)this.Quantity;
        }
        else
        {
          return this.UnitAmount;
        }
      }
    }

    [MapPropertyFrom("Type")]
    public InventoryTransactionTypes InventoryTransactionType
    {
      get
      {
        // A plain cast with no range check, so a stored Type value with no matching enum member
        // comes back as an unnamed enum value.
        return (InventoryTransactionTypes)Type;
      }
      set
      {
        Type = (int)value;
      }
    }

    [MapPropertyFrom("AdjustmentType")]
    public InventoryEntryType EntryType
    {
      get
      {
        return (InventoryEntryType)AdjustmentType;
      }
      set
      {
        // Goes through the AdjustmentType setter, so the usual change events and detection still
        // fire.
        AdjustmentType = (int)value;
      }
    }

    /// <summary>
    /// Tells whether the current <see cref="InventoryTransaction"/> represents a change to a 
    /// QuantityOnHand and subsequent creation of a system cost of goods sold transaction.
    /// </summary>
    public bool IsSystemCostOfGoodsSoldAdjustment
    {
      get
      {
        // True only for that one entry type; any other AdjustmentType value returns false.
        return EntryType == InventoryEntryType.AdjustableItemCreateSystemAdjustment;
      }
    }

    public override int Id
    {
      get { return this.RecordID; }
    }

    public ISAPIInventoryTransaction Clone()
    {
      // Returns a new instance built by the protected copy constructor, typed as the API
      // interface.
      return new InventoryTransaction(this);
    }

    protected void Copy(InventoryTransaction inventoryTransaction)
    {
      CopyEntity(inventoryTransaction);
    }

    public int? NonFinancialEventId
    {
      get
      {
        return NonFinancialInventoryEventId;
      }
      set
      {
        NonFinancialInventoryEventId = value;
      }
    }

    public ISAPIInventoryPool TransactionInventoryPool
    {
      get
      {
        return InventoryPool;
      }
      set
      {
        // Casts to the concrete InventoryPool; null passes through and clears the pool, while any
        // other implementation of the interface throws InvalidCastException.
        InventoryPool = (InventoryPool)value;
      }
    }

    public void SetEvent(IAggregateRoot value)
    {
      //There is only one event that can be set at a time. Before setting the value, the existing value should be removed.
      if (this.BusinessEvent != null)
      {
        this.BusinessEvent = null;
      }
      else if (this.NonFinancialInventoryEvent != null)
      {
        this.NonFinancialInventoryEvent = null;
      }

      // A null value or an object of any other type clears the existing event and sets nothing.
      if (value is BusinessEvent)
      {
        this.BusinessEvent = (BusinessEvent)value;
      }
      else if (value is NonFinancialInventoryEvent)
      {
        this.NonFinancialInventoryEvent = (NonFinancialInventoryEvent)value;
      }
    }

    #endregion Custom code

    /// <summary>
    /// Shared by all instances and created once, because the changing notification never carries a
    /// property name.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
  }
}

/*
 * Holds one row of the Item table as a change-notifying entity and translates separate purchased,
 * sold and inventoried facets into child-entity inserts, attaches and deletes. Each mapped
 * property setter raises PropertyChanging and PropertyChanged and then asks the injected change
 * detector to rescan; navigation getters first ask the lazy loader to fill the field. Alongside
 * the mapped child collections the class keeps transient tracking collections, seeded from the
 * mapped ones on first use or in OnLoaded. Callers edit the tracking collections, and
 * PrepareForInsert or PrepareForUpdate copies their contents into the mapped collections and sets
 * child keys. GetListForAttach, GetChangeListForUpdate and GetChangeListForDelete then read the
 * same tracking state, so edits must go through it before those calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// Scalar columns, account navigations and child collections are mapped here. The facet flags
  /// IsPurchased, IsSold and IsInventoried are derived from the tracking collections, not from the
  /// mapped ones.
  /// </summary>
  [Serializable]
  [Table("Item")]
  public class Item : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIItem, IItem, ICloneable<ISAPIItem>, ILoadable, ILoadExecutor
  {
    #region Fields
    /// <summary>
    /// Backing field for the key. ResetEntityId and CreateFromDynamic write it directly, which
    /// skips the notifications and the change-detector call made by the setter.
    /// </summary>
    private int _RecordID;

    /// <summary>
    /// Every mapped scalar setter below follows this pattern: ignore an equal value, raise
    /// PropertyChanging, assign, raise PropertyChanged with the property name, then ask the change
    /// detector to rescan. Without an injected detector the last step does nothing.
    /// </summary>
    [MappedAttribute]
    [Key]
    [Column("RecordID")]
    public int RecordID 
    {
      get => _RecordID; 
      set 
      {
        if (_RecordID != value)
        {
          // Raised before the assignment, so a PropertyChanging listener still reads the old value
          // from the property.
          this.SendPropertyChanging();

          _RecordID = value;
          this.SendPropertyChanged(nameof(RecordID));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// Concurrency token, held as a byte array.
    /// </summary>
    private byte[] _ChangeCtr;

    [MappedAttribute]
    [Column("ChangeCtr")]
    [Timestamp]
    public byte[] ChangeCtr 
    {
      get => _ChangeCtr; 
      set 
      {
        // The != here compares array references, so assigning a new array with the same bytes
        // still counts as a change and raises both events.
        if (_ChangeCtr != value)
        {
          this.SendPropertyChanging();

          _ChangeCtr = value;
          this.SendPropertyChanged(nameof(ChangeCtr));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// Limited to 255 characters by StringLength; the setter itself does not enforce the length.
    /// </summary>
    private string _ItemNumber;

    [MappedAttribute]
    [StringLength(255)]
    [Column("ItemNumber")]
    public string ItemNumber 
    {
      get => _ItemNumber; 
      set 
      {
        if (_ItemNumber != value)
        {
          this.SendPropertyChanging();

          _ItemNumber = value;
          this.SendPropertyChanged(nameof(ItemNumber));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    private string _ItemName;

    [MappedAttribute]
    [StringLength(255)]
    [Column("ItemName")]
    public string ItemName 
    {
      get => _ItemName; 
      set 
      {
        if (_ItemName != value)
        {
          this.SendPropertyChanging();

          _ItemName = value;
          this.SendPropertyChanged(nameof(ItemName));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    private string _ItemDescription;

    /// <summary>
    /// Limited to 1000 characters by StringLength, unlike the 255 on the name and number columns.
    /// </summary>
    [MappedAttribute]
    [StringLength(1000)]
    [Column("ItemDescription")]
    public string ItemDescription 
    {
      get => _ItemDescription; 
      set 
      {
        if (_ItemDescription != value)
        {
          this.SendPropertyChanging();

          _ItemDescription = value;
          this.SendPropertyChanged(nameof(ItemDescription));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    private bool _IsInactive;

    [MappedAttribute]
    [Column("IsInactive")]
    public bool IsInactive 
    {
      get => _IsInactive; 
      set 
      {
        if (_IsInactive != value)
        {
          this.SendPropertyChanging();

          _IsInactive = value;
          this.SendPropertyChanged(nameof(IsInactive));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    private bool _UseItemDescriptionOnSalesPurchases;

    [MappedAttribute]
    [Column("UseItemDescriptionOnSalesPurchases")]
    public bool UseItemDescriptionOnSalesPurchases 
    {
      get => _UseItemDescriptionOnSalesPurchases; 
      set 
      {
        if (_UseItemDescriptionOnSalesPurchases != value)
        {
          this.SendPropertyChanging();

          _UseItemDescriptionOnSalesPurchases = value;
          this.SendPropertyChanged(nameof(UseItemDescriptionOnSalesPurchases));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// Also written by the ExpenseAccount navigation setter and by BuyAcctId; the navigation setter
    /// writes the field directly and raises no event for this property.
    /// </summary>
    private int? _ExpenseAccountId;

    [MappedAttribute]
    [Column("ExpenseAccountId")]
    public int? ExpenseAccountId 
    {
      get => _ExpenseAccountId; 
      set 
      {
        if (_ExpenseAccountId != value)
        {
          this.SendPropertyChanging();

          _ExpenseAccountId = value;
          this.SendPropertyChanged(nameof(ExpenseAccountId));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// Also written by the IncomeAccount navigation setter and by SellAcctId.
    /// </summary>
    private int? _IncomeAccountId;

    [MappedAttribute]
    [Column("IncomeAccountId")]
    public int? IncomeAccountId 
    {
      get => _IncomeAccountId; 
      set 
      {
        if (_IncomeAccountId != value)
        {
          this.SendPropertyChanging();

          _IncomeAccountId = value;
          this.SendPropertyChanged(nameof(IncomeAccountId));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// Written by the navigation property named Account (not AssetAccount) and by
    /// InventoriedAcctId.
    /// </summary>
    private int? _AssetAccountId;

    [MappedAttribute]
    [Column("AssetAccountId")]
    public int? AssetAccountId 
    {
      get => _AssetAccountId; 
      set 
      {
        if (_AssetAccountId != value)
        {
          this.SendPropertyChanging();

          _AssetAccountId = value;
          this.SendPropertyChanged(nameof(AssetAccountId));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// Also written by the CostOfSalesAccount navigation setter and by BuyAcctId, which clears
    /// ExpenseAccountId when it sets this one.
    /// </summary>
    private int? _CostOfSalesAccountId;

    [MappedAttribute]
    [Column("CostOfSalesAccountId")]
    public int? CostOfSalesAccountId 
    {
      get => _CostOfSalesAccountId; 
      set 
      {
        if (_CostOfSalesAccountId != value)
        {
          this.SendPropertyChanging();

          _CostOfSalesAccountId = value;
          this.SendPropertyChanged(nameof(CostOfSalesAccountId));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// OnCreated fills this with a fresh Guid for every instance built through the parameterless
    /// constructor; CreateFromDynamic then overwrites it.
    /// </summary>
    private Guid? _UID;

    [MappedAttribute]
    [Column("UID")]
    public Guid? UID 
    {
      get => _UID; 
      set 
      {
        if (_UID != value)
        {
          this.SendPropertyChanging();

          _UID = value;
          this.SendPropertyChanged(nameof(UID));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// Stored in a SQL datetime column, so values outside the SqlDateTime range are rejected by the
    /// setter.
    /// </summary>
    private DateTime _LastModified;

    [MappedAttribute]
    [Column("LastModified", TypeName = "datetime")]
    public DateTime LastModified 
    {
      get => _LastModified; 
      set 
      {
        if (_LastModified != value)
        {
          // For example, assigning default(DateTime) throws HuxleyDataException, because it lies
          // below SqlDateTime.MinValue. The check runs before any event, so a rejected value
          // leaves the field unchanged and raises nothing.
          if ((value < (DateTime)SqlDateTime.MinValue) || (value > (DateTime)SqlDateTime.MaxValue))
          {
            throw new HuxleyDataException(ExceptionCodes.ER10012_InvalidDateValue, "Invalid Date", new object[] {value});
          }
          this.SendPropertyChanging();

          _LastModified = value;
          this.SendPropertyChanged(nameof(LastModified));
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }


    /// <summary>
    /// NonSerialized, so after deserialization the navigation is null until it is loaded again.
    /// </summary>
    [NonSerialized]
    private Account _Account;

    /// <summary>
    /// Non-public navigation whose foreign key is AssetAccountId. The getter asks the lazy loader
    /// for the "Account" navigation, passes the current field value to the load invoker, then
    /// returns the field. Both services are optional.
    /// </summary>
    [MappedAttribute]
    Account Account
    {
      get
      { 
        _LazyLoader?.Load(this, "Account");
        _LoadInvoker?.Invoke(_Account);
        return _Account; 
      }
      set
      {
        // Compares references, so a different Account instance with the same id still counts as a
        // change.
        if (!object.ReferenceEquals(_Account , value))
        {
          this.SendPropertyChanging();
          _Account = value;
          this.SendPropertyChanged(nameof(Account));
          if (value != null)
          {
            // Copies the account's RealId into the backing field, bypassing the AssetAccountId
            // setter. PropertyChanged is raised only for Account, not for the id. An account whose
            // RealId is zero sets the key to zero, not null.
            _AssetAccountId = ((IEntityServices)value).RealId;
          }
          else
          {
            // Clearing the navigation also clears the foreign key, so the item ends up with no
            // asset account.
            _AssetAccountId = default(int?);
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [NonSerialized]
    private Account _CostOfSalesAccount;

    /// <summary>
    /// Same pattern as Account, bound to CostOfSalesAccountId.
    /// </summary>
    [MappedAttribute]
    Account CostOfSalesAccount
    {
      get
      { 
        _LazyLoader?.Load(this, "CostOfSalesAccount");
        _LoadInvoker?.Invoke(_CostOfSalesAccount);
        return _CostOfSalesAccount; 
      }
      set
      {
        if (!object.ReferenceEquals(_CostOfSalesAccount , value))
        {
          this.SendPropertyChanging();
          _CostOfSalesAccount = value;
          this.SendPropertyChanged(nameof(CostOfSalesAccount));
          if (value != null)
          {
            _CostOfSalesAccountId = ((IEntityServices)value).RealId;
          }
          else
          {
            _CostOfSalesAccountId = default(int?);
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [NonSerialized]
    private Account _ExpenseAccount;

    /// <summary>
    /// Same pattern as Account, bound to ExpenseAccountId.
    /// </summary>
    [MappedAttribute]
    Account ExpenseAccount
    {
      get
      { 
        _LazyLoader?.Load(this, "ExpenseAccount");
        _LoadInvoker?.Invoke(_ExpenseAccount);
        return _ExpenseAccount; 
      }
      set
      {
        if (!object.ReferenceEquals(_ExpenseAccount , value))
        {
          this.SendPropertyChanging();
          _ExpenseAccount = value;
          this.SendPropertyChanged(nameof(ExpenseAccount));
          if (value != null)
          {
            _ExpenseAccountId = ((IEntityServices)value).RealId;
          }
          else
          {
            _ExpenseAccountId = default(int?);
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    [NonSerialized]
    private Account _IncomeAccount;

    /// <summary>
    /// Same pattern as Account, bound to IncomeAccountId.
    /// </summary>
    [MappedAttribute]
    Account IncomeAccount
    {
      get
      { 
        _LazyLoader?.Load(this, "IncomeAccount");
        _LoadInvoker?.Invoke(_IncomeAccount);
        return _IncomeAccount; 
      }
      set
      {
        if (!object.ReferenceEquals(_IncomeAccount , value))
        {
          this.SendPropertyChanging();
          _IncomeAccount = value;
          this.SendPropertyChanged(nameof(IncomeAccount));
          if (value != null)
          {
            _IncomeAccountId = ((IEntityServices)value).RealId;
          }
          else
          {
            _IncomeAccountId = default(int?);
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// Child collections follow one pattern. The getter lazy-loads by navigation name, then passes
    /// the collection to the load invoker. The setter replaces the collection without raising
    /// property events.
    /// </summary>
    private ICollection<InventoriedItem> _InventoriedItem;

    [MappedAttribute]
    public ICollection<InventoriedItem> InventoriedItem
    {
      get
      { 
        _LazyLoader?.Load(this, "InventoriedItem");
        _LoadInvoker?.Invoke(_InventoriedItem);
        return _InventoriedItem; 
      }
      set
      { 
        // No equality check and no PropertyChanging; only a NotifyingHashSet receives this item's
        // entity services, so any other ICollection is stored as is.
        _InventoriedItem = value;
        (value as NotifyingHashSet<InventoriedItem>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    /// <summary>
    /// Rows linking the item to custom list values. OnLoaded turns them into the id list behind
    /// CustomListValues, and the insert and update preparation methods add new rows from that list.
    /// </summary>
    private ICollection<InventoryCustomListValue> _InventoryCustomListValue;

    [MappedAttribute]
    public ICollection<InventoryCustomListValue> InventoryCustomListValue
    {
      get
      { 
        _LazyLoader?.Load(this, "InventoryCustomListValue");
        _LoadInvoker?.Invoke(_InventoryCustomListValue);
        return _InventoryCustomListValue; 
      }
      set
      { 
        _InventoryCustomListValue = value;
        (value as NotifyingHashSet<InventoryCustomListValue>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<InventoryPool> _InventoryPool;

    [MappedAttribute]
    public ICollection<InventoryPool> InventoryPool
    {
      get
      { 
        _LazyLoader?.Load(this, "InventoryPool");
        _LoadInvoker?.Invoke(_InventoryPool);
        return _InventoryPool; 
      }
      set
      { 
        _InventoryPool = value;
        (value as NotifyingHashSet<InventoryPool>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<InventoryTransaction> _InventoryTransaction;

    [MappedAttribute]
    public ICollection<InventoryTransaction> InventoryTransaction
    {
      get
      { 
        _LazyLoader?.Load(this, "InventoryTransaction");
        _LoadInvoker?.Invoke(_InventoryTransaction);
        return _InventoryTransaction; 
      }
      set
      { 
        _InventoryTransaction = value;
        (value as NotifyingHashSet<InventoryTransaction>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<ItemActivity> _ItemActivity;

    [MappedAttribute]
    public ICollection<ItemActivity> ItemActivity
    {
      get
      { 
        _LazyLoader?.Load(this, "ItemActivity");
        _LoadInvoker?.Invoke(_ItemActivity);
        return _ItemActivity; 
      }
      set
      { 
        _ItemActivity = value;
        (value as NotifyingHashSet<ItemActivity>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<ItemCustomFieldValue> _ItemCustomFieldValue;

    [MappedAttribute]
    public ICollection<ItemCustomFieldValue> ItemCustomFieldValue
    {
      get
      { 
        _LazyLoader?.Load(this, "ItemCustomFieldValue");
        _LoadInvoker?.Invoke(_ItemCustomFieldValue);
        return _ItemCustomFieldValue; 
      }
      set
      { 
        _ItemCustomFieldValue = value;
        (value as NotifyingHashSet<ItemCustomFieldValue>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    /// <summary>
    /// Mapped history lines. ItemHistoryLineCollection is seeded from this set, and
    /// PrepareForInsert adds the tracked lines back into it.
    /// </summary>
    private ICollection<ItemHistoryLine> _ItemHistoryLine;

    [MappedAttribute]
    public ICollection<ItemHistoryLine> ItemHistoryLine
    {
      get
      { 
        _LazyLoader?.Load(this, "ItemHistoryLine");
        _LoadInvoker?.Invoke(_ItemHistoryLine);
        return _ItemHistoryLine; 
      }
      set
      { 
        _ItemHistoryLine = value;
        (value as NotifyingHashSet<ItemHistoryLine>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<ItemRegister> _ItemRegister;

    [MappedAttribute]
    public ICollection<ItemRegister> ItemRegister
    {
      get
      { 
        _LazyLoader?.Load(this, "ItemRegister");
        _LoadInvoker?.Invoke(_ItemRegister);
        return _ItemRegister; 
      }
      set
      { 
        _ItemRegister = value;
        (value as NotifyingHashSet<ItemRegister>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    /// <summary>
    /// Mapped purchased facet. TrackedPurchasedItem is seeded from this set on first access, and
    /// PrepareForInsert copies tracked entries into it.
    /// </summary>
    private ICollection<PurchasedItem> _PurchasedItem;

    [MappedAttribute]
    public ICollection<PurchasedItem> PurchasedItem
    {
      get
      { 
        _LazyLoader?.Load(this, "PurchasedItem");
        _LoadInvoker?.Invoke(_PurchasedItem);
        return _PurchasedItem; 
      }
      set
      { 
        _PurchasedItem = value;
        (value as NotifyingHashSet<PurchasedItem>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<ReceiveItemEventLine> _ReceiveItemEventLine;

    [MappedAttribute]
    public ICollection<ReceiveItemEventLine> ReceiveItemEventLine
    {
      get
      { 
        _LazyLoader?.Load(this, "ReceiveItemEventLine");
        _LoadInvoker?.Invoke(_ReceiveItemEventLine);
        return _ReceiveItemEventLine; 
      }
      set
      { 
        _ReceiveItemEventLine = value;
        (value as NotifyingHashSet<ReceiveItemEventLine>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<ReceiveItemEventLineTemplate> _ReceiveItemEventLineTemplate;

    [MappedAttribute]
    public ICollection<ReceiveItemEventLineTemplate> ReceiveItemEventLineTemplate
    {
      get
      { 
        _LazyLoader?.Load(this, "ReceiveItemEventLineTemplate");
        _LoadInvoker?.Invoke(_ReceiveItemEventLineTemplate);
        return _ReceiveItemEventLineTemplate; 
      }
      set
      { 
        _ReceiveItemEventLineTemplate = value;
        (value as NotifyingHashSet<ReceiveItemEventLineTemplate>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<PurchaseEventItemLine> _PurchaseEventItemLine;

    [MappedAttribute]
    public ICollection<PurchaseEventItemLine> PurchaseEventItemLine
    {
      get
      { 
        _LazyLoader?.Load(this, "PurchaseEventItemLine");
        _LoadInvoker?.Invoke(_PurchaseEventItemLine);
        return _PurchaseEventItemLine; 
      }
      set
      { 
        _PurchaseEventItemLine = value;
        (value as NotifyingHashSet<PurchaseEventItemLine>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<PurchaseEventItemLineTemplate> _PurchaseEventItemLineTemplate;

    [MappedAttribute]
    public ICollection<PurchaseEventItemLineTemplate> PurchaseEventItemLineTemplate
    {
      get
      { 
        _LazyLoader?.Load(this, "PurchaseEventItemLineTemplate");
        _LoadInvoker?.Invoke(_PurchaseEventItemLineTemplate);
        return _PurchaseEventItemLineTemplate; 
      }
      set
      { 
        _PurchaseEventItemLineTemplate = value;
        (value as NotifyingHashSet<PurchaseEventItemLineTemplate>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<PurchaseOrderItemLine> _PurchaseOrderItemLine;

    [MappedAttribute]
    public ICollection<PurchaseOrderItemLine> PurchaseOrderItemLine
    {
      get
      { 
        _LazyLoader?.Load(this, "PurchaseOrderItemLine");
        _LoadInvoker?.Invoke(_PurchaseOrderItemLine);
        return _PurchaseOrderItemLine; 
      }
      set
      { 
        _PurchaseOrderItemLine = value;
        (value as NotifyingHashSet<PurchaseOrderItemLine>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<PurchaseOrderItemLineTemplate> _PurchaseOrderItemLineTemplate;

    [MappedAttribute]
    public ICollection<PurchaseOrderItemLineTemplate> PurchaseOrderItemLineTemplate
    {
      get
      { 
        _LazyLoader?.Load(this, "PurchaseOrderItemLineTemplate");
        _LoadInvoker?.Invoke(_PurchaseOrderItemLineTemplate);
        return _PurchaseOrderItemLineTemplate; 
      }
      set
      { 
        _PurchaseOrderItemLineTemplate = value;
        (value as NotifyingHashSet<PurchaseOrderItemLineTemplate>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<PurchaseQuoteItemLine> _PurchaseQuoteItemLine;

    [MappedAttribute]
    public ICollection<PurchaseQuoteItemLine> PurchaseQuoteItemLine
    {
      get
      { 
        _LazyLoader?.Load(this, "PurchaseQuoteItemLine");
        _LoadInvoker?.Invoke(_PurchaseQuoteItemLine);
        return _PurchaseQuoteItemLine; 
      }
      set
      { 
        _PurchaseQuoteItemLine = value;
        (value as NotifyingHashSet<PurchaseQuoteItemLine>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<PurchaseQuoteItemLineTemplate> _PurchaseQuoteItemLineTemplate;

    [MappedAttribute]
    public ICollection<PurchaseQuoteItemLineTemplate> PurchaseQuoteItemLineTemplate
    {
      get
      { 
        _LazyLoader?.Load(this, "PurchaseQuoteItemLineTemplate");
        _LoadInvoker?.Invoke(_PurchaseQuoteItemLineTemplate);
        return _PurchaseQuoteItemLineTemplate; 
      }
      set
      { 
        _PurchaseQuoteItemLineTemplate = value;
        (value as NotifyingHashSet<PurchaseQuoteItemLineTemplate>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<SaleEventItemLine> _SaleEventItemLine;

    [MappedAttribute]
    public ICollection<SaleEventItemLine> SaleEventItemLine
    {
      get
      { 
        _LazyLoader?.Load(this, "SaleEventItemLine");
        _LoadInvoker?.Invoke(_SaleEventItemLine);
        return _SaleEventItemLine; 
      }
      set
      { 
        _SaleEventItemLine = value;
        (value as NotifyingHashSet<SaleEventItemLine>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<SaleEventItemLineTemplate> _SaleEventItemLineTemplate;

    [MappedAttribute]
    public ICollection<SaleEventItemLineTemplate> SaleEventItemLineTemplate
    {
      get
      { 
        _LazyLoader?.Load(this, "SaleEventItemLineTemplate");
        _LoadInvoker?.Invoke(_SaleEventItemLineTemplate);
        return _SaleEventItemLineTemplate; 
      }
      set
      { 
        _SaleEventItemLineTemplate = value;
        (value as NotifyingHashSet<SaleEventItemLineTemplate>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<SaleOrderItemLine> _SaleOrderItemLine;

    [MappedAttribute]
    public ICollection<SaleOrderItemLine> SaleOrderItemLine
    {
      get
      { 
        _LazyLoader?.Load(this, "SaleOrderItemLine");
        _LoadInvoker?.Invoke(_SaleOrderItemLine);
        return _SaleOrderItemLine; 
      }
      set
      { 
        _SaleOrderItemLine = value;
        (value as NotifyingHashSet<SaleOrderItemLine>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<SaleOrderItemLineTemplate> _SaleOrderItemLineTemplate;

    [MappedAttribute]
    public ICollection<SaleOrderItemLineTemplate> SaleOrderItemLineTemplate
    {
      get
      { 
        _LazyLoader?.Load(this, "SaleOrderItemLineTemplate");
        _LoadInvoker?.Invoke(_SaleOrderItemLineTemplate);
        return _SaleOrderItemLineTemplate; 
      }
      set
      { 
        _SaleOrderItemLineTemplate = value;
        (value as NotifyingHashSet<SaleOrderItemLineTemplate>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<SaleQuoteItemLine> _SaleQuoteItemLine;

    [MappedAttribute]
    public ICollection<SaleQuoteItemLine> SaleQuoteItemLine
    {
      get
      { 
        _LazyLoader?.Load(this, "SaleQuoteItemLine");
        _LoadInvoker?.Invoke(_SaleQuoteItemLine);
        return _SaleQuoteItemLine; 
      }
      set
      { 
        _SaleQuoteItemLine = value;
        (value as NotifyingHashSet<SaleQuoteItemLine>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    private ICollection<SaleQuoteItemLineTemplate> _SaleQuoteItemLineTemplate;

    [MappedAttribute]
    public ICollection<SaleQuoteItemLineTemplate> SaleQuoteItemLineTemplate
    {
      get
      { 
        _LazyLoader?.Load(this, "SaleQuoteItemLineTemplate");
        _LoadInvoker?.Invoke(_SaleQuoteItemLineTemplate);
        return _SaleQuoteItemLineTemplate; 
      }
      set
      { 
        _SaleQuoteItemLineTemplate = value;
        (value as NotifyingHashSet<SaleQuoteItemLineTemplate>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    /// <summary>
    /// Mapped sold facet. New tracked sold items are added here by PrepareForInsert and
    /// PrepareForUpdate together with their price matrix lines.
    /// </summary>
    private ICollection<SoldItem> _SoldItem;

    [MappedAttribute]
    public ICollection<SoldItem> SoldItem
    {
      get
      { 
        _LazyLoader?.Load(this, "SoldItem");
        _LoadInvoker?.Invoke(_SoldItem);
        return _SoldItem; 
      }
      set
      { 
        _SoldItem = value;
        (value as NotifyingHashSet<SoldItem>)?.InjectEntityServices(this);
        ((IEntityServices)this).ForceDetectChanges();
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Runs at the end of the parameterless constructor. The fields are written directly, and the
    /// handler is subscribed afterwards, so the initial UID and timestamp raise no events and do
    /// not reach the change detector.
    /// </summary>
    private void OnCreated()
    {
      _UID = Guid.NewGuid();
      _LastModified = DateUtility.NowForServices();
      PropertyChanged += OnPropertyChangedEvent;
    }

    /// <summary>
    /// Every child collection starts as an empty NotifyingHashSet owned by this item. Nine of them
    /// also receive the attach_ and detach_ methods below, which set or clear the child's Item
    /// reference. The remaining sets get only the owner, and the four account navigations start as
    /// null.
    /// </summary>
    public Item()
    {
      _Account = null;
      _CostOfSalesAccount = null;
      _ExpenseAccount = null;
      _IncomeAccount = null;
      _InventoriedItem = new NotifyingHashSet<InventoriedItem>(this, attach_InventoriedItem, detach_InventoriedItem);
      _InventoryCustomListValue = new NotifyingHashSet<InventoryCustomListValue>(this, attach_InventoryCustomListValue, detach_InventoryCustomListValue);
      _InventoryPool = new NotifyingHashSet<InventoryPool>(this);
      _InventoryTransaction = new NotifyingHashSet<InventoryTransaction>(this);
      _ItemActivity = new NotifyingHashSet<ItemActivity>(this, attach_ItemActivity, detach_ItemActivity);
      _ItemCustomFieldValue = new NotifyingHashSet<ItemCustomFieldValue>(this, attach_ItemCustomFieldValue, detach_ItemCustomFieldValue);
      _ItemHistoryLine = new NotifyingHashSet<ItemHistoryLine>(this, attach_ItemHistoryLine, detach_ItemHistoryLine);
      _ItemRegister = new NotifyingHashSet<ItemRegister>(this);
      _PurchasedItem = new NotifyingHashSet<PurchasedItem>(this, attach_PurchasedItem, detach_PurchasedItem);
      _ReceiveItemEventLine = new NotifyingHashSet<ReceiveItemEventLine>(this);
      _ReceiveItemEventLineTemplate = new NotifyingHashSet<ReceiveItemEventLineTemplate>(this);
      _PurchaseEventItemLine = new NotifyingHashSet<PurchaseEventItemLine>(this, attach_PurchaseEventItemLine, detach_PurchaseEventItemLine);
      _PurchaseEventItemLineTemplate = new NotifyingHashSet<PurchaseEventItemLineTemplate>(this);
      _PurchaseOrderItemLine = new NotifyingHashSet<PurchaseOrderItemLine>(this);
      _PurchaseOrderItemLineTemplate = new NotifyingHashSet<PurchaseOrderItemLineTemplate>(this);
      _PurchaseQuoteItemLine = new NotifyingHashSet<PurchaseQuoteItemLine>(this);
      _PurchaseQuoteItemLineTemplate = new NotifyingHashSet<PurchaseQuoteItemLineTemplate>(this);
      _SaleEventItemLine = new NotifyingHashSet<SaleEventItemLine>(this, attach_SaleEventItemLine, detach_SaleEventItemLine);
      _SaleEventItemLineTemplate = new NotifyingHashSet<SaleEventItemLineTemplate>(this);
      _SaleOrderItemLine = new NotifyingHashSet<SaleOrderItemLine>(this);
      _SaleOrderItemLineTemplate = new NotifyingHashSet<SaleOrderItemLineTemplate>(this);
      _SaleQuoteItemLine = new NotifyingHashSet<SaleQuoteItemLine>(this);
      _SaleQuoteItemLineTemplate = new NotifyingHashSet<SaleQuoteItemLineTemplate>(this);
      _SoldItem = new NotifyingHashSet<SoldItem>(this, attach_SoldItem, detach_SoldItem);
      OnCreated();
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so the collections and OnCreated values exist
    /// before the services are stored. The change detector stays unset until SetServices supplies
    /// it.
    /// </summary>
    public Item(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }

    #endregion

    #region Type-specific Event Subscribers

    /// <summary>
    /// Exposes the raw key to other entities' navigation setters; it stays zero until a key is
    /// assigned.
    /// </summary>
    int IEntityServices.RealId => _RecordID;

    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;


    /// <summary>
    /// Uses the shared static args with an empty property name, so a PropertyChanging listener
    /// cannot tell which property is about to change.
    /// </summary>
    protected virtual void SendPropertyChanging()
    {
      if (PropertyChanging != null)
      {
        PropertyChanging(this, emptyChangingEventArgs);
      }
    }

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Builds new event args on each call, carrying the property name passed by the setter.
    /// </summary>
    protected virtual void SendPropertyChanged(String propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    
    /// <summary>
    /// Raises PropertyChanging on this item, not on the child, before pointing the child's Item at
    /// this instance. Every attach_ and detach_ pair below works the same way for its own child
    /// type.
    /// </summary>
    private void attach_InventoriedItem(InventoriedItem entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    /// <summary>
    /// Clears the child's back-reference, again announcing a change on this item first.
    /// </summary>
    private void detach_InventoriedItem(InventoriedItem entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    
    private void attach_InventoryCustomListValue(InventoryCustomListValue entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    private void detach_InventoryCustomListValue(InventoryCustomListValue entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    
    private void attach_ItemActivity(ItemActivity entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    private void detach_ItemActivity(ItemActivity entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    
    private void attach_ItemCustomFieldValue(ItemCustomFieldValue entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    private void detach_ItemCustomFieldValue(ItemCustomFieldValue entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    
    private void attach_ItemHistoryLine(ItemHistoryLine entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    private void detach_ItemHistoryLine(ItemHistoryLine entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    
    private void attach_PurchasedItem(PurchasedItem entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    private void detach_PurchasedItem(PurchasedItem entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    
    private void attach_PurchaseEventItemLine(PurchaseEventItemLine entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    private void detach_PurchaseEventItemLine(PurchaseEventItemLine entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    
    private void attach_SaleEventItemLine(SaleEventItemLine entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    private void detach_SaleEventItemLine(SaleEventItemLine entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    
    private void attach_SoldItem(SoldItem entity)
    {
      this.SendPropertyChanging();
      entity.Item = this;
    }
    
    private void detach_SoldItem(SoldItem entity)
    {
      this.SendPropertyChanging();
      entity.Item = null;
    }
    #endregion
    
    #region EntityServices
    /// <summary>
    /// Shared by every instance, because the changing args carry no property name and never vary.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

    /// <summary>
    /// NonSerialized, so a deserialized item has no loader and its navigation getters return the
    /// fields as they are.
    /// </summary>
    [NonSerialized]
    protected ILazyLoader _LazyLoader;

    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;

    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;

    /// <summary>
    /// Fills only the services that are still null, and calls each factory only in that case.
    /// Services given to the constructor are kept, and a second call replaces nothing unless
    /// ClearServices ran in between.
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
    /// After this, setters stop notifying the change detector and getters stop lazy loading, until
    /// SetServices is called again.
    /// </summary>
    void IEntityServices.ClearServices()
    {
      _LazyLoader = null;
      _LoadInvoker = null;
      _ForceDetectChanges = null;
    }
 
    /// <summary>
    /// Called by every mapped setter; it is a no-op while no detector is attached.
    /// </summary>
    void IEntityServices.ForceDetectChanges()
    {
      _ForceDetectChanges?.ForceDetectChanges();
    }

    /// <summary>
    /// Writes the field directly, so it raises no property events and does not call the change
    /// detector.
    /// </summary>
    void IEntityServices.ResetEntityId()
    {
      _RecordID = 0;
    }
    #endregion

    #region IBusinessObject transient fields
    private EntityTrackingCollection<IItemHistoryLine, ISAPIItemHistoryLine, ItemHistoryLine> _itemHistoryLineCollection;

    /// <summary>
    /// On first read, builds the tracking collection from the mapped ItemHistoryLine set; that read
    /// goes through the getter and may lazy-load. Assigning null stores a new empty tracking
    /// collection rather than null, so the getter does not seed it again from the mapped set.
    /// </summary>
    private EntityTrackingCollection<IItemHistoryLine, ISAPIItemHistoryLine, ItemHistoryLine> ItemHistoryLineCollection
    {
      get
      {
        if (_itemHistoryLineCollection == null)
        {
          _itemHistoryLineCollection = new EntityTrackingCollection<IItemHistoryLine, ISAPIItemHistoryLine, ItemHistoryLine>(ItemHistoryLine.Cast<IItemHistoryLine>());
        }
        return _itemHistoryLineCollection;
      }
      set
      {
        if (value != null)
        {
          _itemHistoryLineCollection = value;
          return;
        }
        _itemHistoryLineCollection = new EntityTrackingCollection<IItemHistoryLine, ISAPIItemHistoryLine, ItemHistoryLine>();
      }
    }

    private EntityTrackingCollection<IPurchasedItem, ISAPIPurchasedItem, PurchasedItem> _trackedPurchasedItem;

    /// <summary>
    /// Same lazy seeding as the history collection, here from the mapped PurchasedItem set.
    /// IsPurchased and the explicit IItem.PurchasedItem property read through it.
    /// </summary>
    private EntityTrackingCollection<IPurchasedItem, ISAPIPurchasedItem, PurchasedItem> TrackedPurchasedItem
    {
      get
      {
        if (_trackedPurchasedItem == null)
        {
          _trackedPurchasedItem = new EntityTrackingCollection<IPurchasedItem, ISAPIPurchasedItem, PurchasedItem>(PurchasedItem.Cast<IPurchasedItem>());
        }
        return _trackedPurchasedItem;
      }
      set
      {
        if (value != null)
        {
          _trackedPurchasedItem = value;
          return;
        }
        _trackedPurchasedItem = new EntityTrackingCollection<IPurchasedItem, ISAPIPurchasedItem, PurchasedItem>();
      }
    }

    /// <summary>
    /// Replaces the tracking collection with a new one seeded from the current contents of the
    /// mapped PurchasedItem set.
    /// </summary>
    public void ClearPurchasedItemTrackingCollection()
    {
      _trackedPurchasedItem = new EntityTrackingCollection<IPurchasedItem, ISAPIPurchasedItem, PurchasedItem>(PurchasedItem.Cast<IPurchasedItem>());
    }

    private EntityTrackingCollection<ISoldItem, ISAPISoldItem, SoldItem> _trackedSoldItem;

    /// <summary>
    /// Seeded lazily from the mapped SoldItem set; IsSold, SellAcctId and the sold-item handling in
    /// the prepare and change-list methods all read it.
    /// </summary>
    private EntityTrackingCollection<ISoldItem, ISAPISoldItem, SoldItem> TrackedSoldItem
    {
      get
      {
        if (_trackedSoldItem == null)
        {
          _trackedSoldItem = new EntityTrackingCollection<ISoldItem, ISAPISoldItem, SoldItem>(SoldItem.Cast<ISoldItem>());
        }
        return _trackedSoldItem;
      }
      set
      {
        if (value != null)
        {
          _trackedSoldItem = value;
          return;
        }
        _trackedSoldItem = new EntityTrackingCollection<ISoldItem, ISAPISoldItem, SoldItem>();
      }
    }

    private EntityTrackingCollection<IInventoriedItem, ISAPIInventoriedItem, InventoriedItem> _trackedInventoriedItem;

    /// <summary>
    /// Seeded lazily from the mapped InventoriedItem set; IsInventoried, BuyAcctId and
    /// InventoriedAcctId depend on its count.
    /// </summary>
    private EntityTrackingCollection<IInventoriedItem, ISAPIInventoriedItem, InventoriedItem> TrackedInventoriedItem
    {
      get
      {
        if (_trackedInventoriedItem == null)
        {
          _trackedInventoriedItem = new EntityTrackingCollection<IInventoriedItem, ISAPIInventoriedItem, InventoriedItem>(InventoriedItem.Cast<IInventoriedItem>());
        }
        return _trackedInventoriedItem;
      }
      set
      {
        if (value != null)
        {
          _trackedInventoriedItem = value;
          return;
        }
        _trackedInventoriedItem = new EntityTrackingCollection<IInventoriedItem, ISAPIInventoriedItem, InventoriedItem>();
      }
    }

    /// <summary>
    /// Starts empty and is rebuilt from the mapped ItemCustomFieldValue set only by OnLoaded and
    /// Copy, not lazily like the facet collections.
    /// </summary>
    protected EntityTrackingCollection<IItemCustomFieldValue, ISAPIItemCustomFieldValue, ItemCustomFieldValue> _trackedItemCustomFieldValues = new EntityTrackingCollection<IItemCustomFieldValue, ISAPIItemCustomFieldValue, ItemCustomFieldValue>();

    /// <summary>
    /// Holds custom list value ids, not row objects. OnLoaded seeds it from
    /// InventoryCustomListValue, and its Added and Removed ids drive the row inserts and deletes.
    /// </summary>
    private IdTrackingCollection _customListValueIdCollection = new IdTrackingCollection();
    #endregion

    /// <summary>
    /// Exposes the history tracking collection, so edits made through this list are what
    /// PrepareForInsert and GetChangeListForUpdate pick up.
    /// </summary>
    public IList<IItemHistoryLine> HistoryLines => ItemHistoryLineCollection;

    #region IBusinessObject properties

    /// <summary>
    /// Selects the buying account from the facets. Inventoried and sold returns
    /// CostOfSalesAccountId. Purchased but not inventoried returns ExpenseAccountId. Anything else
    /// returns -1; for example, an item that is inventoried and purchased but not sold reads -1.
    /// </summary>
    [PublicAPI]
    public int? BuyAcctId
    {
      get { return (IsInventoried && IsSold ? CostOfSalesAccountId : (IsPurchased && !IsInventoried ? ExpenseAccountId : -1)); }
      // The setter follows the same two cases and clears the other account id. In the -1 case the
      // value is silently ignored.
      set
      {
        if (IsInventoried && IsSold)
        {
          CostOfSalesAccountId = value;
          ExpenseAccountId = null;
        }
        else if (IsPurchased && !IsInventoried)
        {
          ExpenseAccountId = value;
          CostOfSalesAccountId = null;
        }
      }
    }
    
    /// <summary>
    /// Returns IncomeAccountId only when a sold facet is tracked, otherwise -1; the setter ignores
    /// the value in that case.
    /// </summary>
    [PublicAPI]
    public int? SellAcctId
    {
      get { return (IsSold ? IncomeAccountId : -1); }
      set
      {
        if (IsSold)
        {
          IncomeAccountId = value;
        }
      }
    }
    
    /// <summary>
    /// Returns AssetAccountId only when an inventoried facet is tracked, otherwise -1; the setter
    /// likewise ignores the value.
    /// </summary>
    [PublicAPI]
    public int? InventoriedAcctId
    {
      get {return (IsInventoried ? AssetAccountId : -1);}
      set
      {
        if (IsInventoried)
        {
          AssetAccountId = value;
        }
      }
    }

    /// <summary>
    /// Returns the tracking collection itself, so adds and removes made here are recorded in its
    /// Added and Removed lists.
    /// </summary>
    [PublicAPI]
    public IList<IItemCustomFieldValue> CustomFieldValues => _trackedItemCustomFieldValues;

    /// <summary>
    /// Ids added here become InventoryCustomListValue rows on insert or update. Ids removed here
    /// are matched to existing rows for deletion.
    /// </summary>
    [PublicAPI]
    public IList<int> CustomListValues => _customListValueIdCollection;

    /// <summary>
    /// Counts the tracking collection, not the mapped set, so a facet assigned through
    /// IItem.PurchasedItem counts before it is saved.
    /// </summary>
    [PublicAPI]
    public bool IsPurchased => TrackedPurchasedItem.Count > 0;

    /// <summary>
    /// Exposes the purchased facet as a single value, taken as the first tracked entry or null.
    /// </summary>
    IPurchasedItem IItem.PurchasedItem
    {
      get
      {
        return TrackedPurchasedItem.Count > 0 ? _trackedPurchasedItem.FirstOrDefault() : null;
      }
      set
      {
        // Reading through the property first makes sure the tracking collection exists before the
        // field is used directly below. The loop removes every entry one at a time, so each
        // removal goes through RemoveAt.
        if (TrackedPurchasedItem.Count > 0)
        {
          do
          {
            _trackedPurchasedItem.RemoveAt(0);
          } while (_trackedPurchasedItem.Count > 0);
        }

        // Assigning null only clears the facet; a non-null value becomes the single tracked entry.
        if (value != null)
        {
          _trackedPurchasedItem.Add(value);
        }
      }
    }

    [PublicAPI]
    public bool IsSold => TrackedSoldItem.Count > 0;

    /// <summary>
    /// Same single-value view and replace-all setter as IItem.PurchasedItem, over the sold tracking
    /// collection.
    /// </summary>
    ISoldItem IItem.SoldItem
    {
      get
      {
        return TrackedSoldItem.Count > 0 ? _trackedSoldItem.FirstOrDefault() : null;
      }
      set
      {
        if (TrackedSoldItem.Count > 0)
        {
          do
          {
            _trackedSoldItem.RemoveAt(0);
          } while (_trackedSoldItem.Count > 0);
        }
        if (value != null)
        {
          _trackedSoldItem.Add(value);
        }
      }
    }

    [PublicAPI]
    public bool IsInventoried => TrackedInventoriedItem.Count > 0;

    /// <summary>
    /// Same single-value view and replace-all setter, over the inventoried tracking collection.
    /// </summary>
    IInventoriedItem IItem.InventoriedItem
    {
      get
      {
        return TrackedInventoriedItem.Count > 0 ? _trackedInventoriedItem.FirstOrDefault() : null;
      }
      set
      {
        if (TrackedInventoriedItem.Count > 0)
        {
          do
          {
            _trackedInventoriedItem.RemoveAt(0);
          } while (_trackedInventoriedItem.Count > 0);
        }
        if (value != null)
        {
          _trackedInventoriedItem.Add(value);
        }
      }
    }
    #endregion

    #region IBusinessObject methods

    /// <summary>
    /// The business-object Id is the table key, so it is zero for an item that has not been given a
    /// key.
    /// </summary>
    [PublicAPI]
    public override int Id => RecordID;

    #endregion
    
    #region ISAPIItem methods and to support subteting. (the constructor)

    /// <summary>
    /// Runs the parameterless constructor first, so every collection and the OnCreated values exist
    /// before Copy fills them from the source.
    /// </summary>
    protected Item(Item source)
      : this()
    {
      Copy(source);
    }

    /// <summary>
    /// Produces a new Item through the copy constructor; the result is typed as ISAPIItem.
    /// </summary>
    public ISAPIItem Clone()
    {
      return new Item(this);
    }

    /// <summary>
    /// Copies the base entity state, then clones each facet's tracking collection inside a clone
    /// context. The source's first mapped child is resolved through that same context and added to
    /// this item's mapped set. At most one mapped child per facet is carried across, because only
    /// FirstOrDefault is taken.
    /// </summary>
    protected void Copy([NotNull] Item item)
    {
      CopyEntity(item);

      using (var context = item.TrackedPurchasedItem.NewCloneContext())
      {
         _trackedPurchasedItem = item.TrackedPurchasedItem.Clone(context);
         // Reads the source's mapped set through its getter, so the source may lazy-load it here.
         var purchasedItem = item.PurchasedItem.FirstOrDefault();
         if (purchasedItem != null)
           PurchasedItem.Add((PurchasedItem)context.Resolve(purchasedItem));
      }

      using (var context = item.TrackedSoldItem.NewCloneContext())
      {
        _trackedSoldItem = item.TrackedSoldItem.Clone(context);
        var soldItem = item.SoldItem.FirstOrDefault();
        if (soldItem != null)
          SoldItem.Add((SoldItem)context.Resolve(soldItem));
      }

      using (var context = item.TrackedInventoriedItem.NewCloneContext())
      {
        _trackedInventoriedItem = item.TrackedInventoriedItem.Clone(context);
        var inventoriedItem = item.InventoriedItem.FirstOrDefault();
        if (inventoriedItem != null)
          InventoriedItem.Add((InventoriedItem)context.Resolve(inventoriedItem));
      }

      // The custom field tracking collection and the list-id collection are cloned from the
      // source's fields directly, without the lazy seeding used for the facets.
      _trackedItemCustomFieldValues = item._trackedItemCustomFieldValues.Clone();

      _customListValueIdCollection = (IdTrackingCollection)item._customListValueIdCollection.Clone();

      // Goes through the property setter, so a null clone would leave an empty tracking collection
      // rather than null.
      ItemHistoryLineCollection = item.ItemHistoryLineCollection.Clone();

      // Mapped custom field values and history lines are cloned one by one into this item's mapped
      // sets, separately from the tracking clones above.
      foreach (var i in item.ItemCustomFieldValue)
        ItemCustomFieldValue.Add((ItemCustomFieldValue)i.Clone());

      foreach (var i in item.ItemHistoryLine)
        ItemHistoryLine.Add((ItemHistoryLine)i.Clone());
    }

    #endregion
    
    /// <summary>
    /// Rebuilds the custom field tracking collection and the custom list id collection from the
    /// mapped sets; both reads go through getters and may lazy-load. Until this runs,
    /// CustomFieldValues is empty and CustomListValues holds only what Copy or callers put there.
    /// </summary>
    public void OnLoaded()
    {
      _trackedItemCustomFieldValues = new EntityTrackingCollection<IItemCustomFieldValue, ISAPIItemCustomFieldValue, ItemCustomFieldValue>(ItemCustomFieldValue.Cast<IItemCustomFieldValue>());
      _customListValueIdCollection = new IdTrackingCollection(InventoryCustomListValue.Select(listValue => listValue.CustomListValueId));
    }

    /// <summary>
    /// Moves all tracked content into the mapped sets for a new item: purchased facets, sold facets
    /// with their price matrix lines, inventoried facets with their auto builds and build lines,
    /// custom field values, custom list rows and history lines.
    /// </summary>
    public override void PrepareForInsert()
    {
      // Cast<PurchasedItem> throws InvalidCastException on the first tracked entry that is not a
      // PurchasedItem; the same holds for each cast below.
      PurchasedItem.AddRange(TrackedPurchasedItem.Cast<PurchasedItem>());
      foreach (ISoldItem s in TrackedSoldItem)
      {
        // Price matrix lines are copied into the sold item's mapped line set before the sold item
        // itself is added to SoldItem.
        foreach (ISoldItemPriceMatrixLine pm in s.PriceMatrix)
          ((SoldItem)s).SoldItemPriceMatrixLine.Add((SoldItemPriceMatrixLine)pm);
        SoldItem.Add((SoldItem)s);
      }
      InventoriedItem.AddRange(TrackedInventoriedItem.Cast<InventoriedItem>());
      // Each tracked auto build receives its tracked lines before the build is added to the
      // inventoried item's mapped ItemAutoBuild set.
      foreach (InventoriedItem tii in TrackedInventoriedItem)
      {
        foreach (ItemAutoBuild ab in tii.TrackingItemAutoBuild)
        {
          foreach (ItemAutoBuildLine line in ab.TrackingItemAutoBuildLine)
            ab.ItemAutoBuildLine.Add(line);
          tii.ItemAutoBuild.Add(ab);
        }
      }
      ItemCustomFieldValue.AddRange(_trackedItemCustomFieldValues.Cast<ItemCustomFieldValue>());
      // Inserts one row for every listed id, not only the added ones, because a new item has no
      // existing rows.
      InsertCustomListValue();
      ItemHistoryLine.AddRange(ItemHistoryLineCollection.Cast<ItemHistoryLine>());
    }

    private void InsertCustomListValue()
    {
      // Each id yields a new InventoryCustomListValue, so an id listed twice produces two row
      // objects.
      foreach (var customListValueId in CustomListValues)
      {
        var customListValue = new InventoryCustomListValue { CustomListValueId = customListValueId };
        InventoryCustomListValue.Add(customListValue);
      }
    }

    /// <summary>
    /// Readies an existing item for saving. Newly added custom field values, purchased facets and
    /// history lines get ItemId set to RecordID. New sold items are moved into SoldItem with their
    /// price lines, while an existing sold item only has its added lines pointed at it. Then every
    /// tracked sold and inventoried facet is relinked to this item down to its lines.
    /// </summary>
    public override void PrepareForUpdate()
    {
      _trackedItemCustomFieldValues.Added.ForEach(fieldValue => ((ItemCustomFieldValue)fieldValue).ItemId = RecordID);
      TrackedPurchasedItem.Added.ForEach(fieldValue => ((PurchasedItem)fieldValue).ItemId = RecordID);
      ItemHistoryLineCollection.Added.ForEach(itemHistoryLine => ((ItemHistoryLine)itemHistoryLine).ItemId = RecordID);

      // New purchased facets are not added to the mapped set here; they reach the save through the
      // add list in GetChangeListForUpdate.
      foreach (ISoldItem soldItem in TrackedSoldItem)
      {
        if (soldItem.IsNew)
        {
          ((SoldItem)soldItem).SoldItemPriceMatrixLine.AddRange(soldItem.PriceMatrix.Cast<SoldItemPriceMatrixLine>());
          SoldItem.Add((SoldItem)soldItem);
        }
        else
        {
          ((SoldItem)soldItem).TrackingPriceMatrix.Added.Cast<SoldItemPriceMatrixLine>().ForEach(pm => pm.SoldItemId = soldItem.Id);
        }
      }
      
      // Runs over every tracked sold item, new or existing, and sets both the key and the
      // navigation on it and on each tracked price matrix line.
      foreach (SoldItem soldItem in TrackedSoldItem)
      {
        soldItem.ItemId = Id;
        soldItem.Item = this;
        foreach (SoldItemPriceMatrixLine line in soldItem.TrackingPriceMatrix)
        {
          line.SoldItemId = soldItem.Id;
          line.SoldItem = soldItem;
        }
      }

      // Inventoried facets, their auto builds and build lines are relinked by key and navigation
      // at each level. Unlike sold items, no facet is added to a mapped set here.
      foreach (InventoriedItem inventoriedItem in TrackedInventoriedItem)
      {
        inventoriedItem.ItemId = Id;
        inventoriedItem.Item = this;
        
        foreach (ItemAutoBuild autoBuild in inventoriedItem.TrackingItemAutoBuild)
        {
          autoBuild.BuiltInventoriedItemId = inventoriedItem.Id;
          autoBuild.InventoriedItem = inventoriedItem;
          foreach (ItemAutoBuildLine line in autoBuild.TrackingItemAutoBuildLine)
          {
            line.BuiltItemId = autoBuild.Id;
            line.ItemAutoBuild = autoBuild;
          }
        }
      }

      // Adds rows only for ids added since OnLoaded; removed ids become deletes in
      // GetChangeListForUpdate.
      PrepareCustomListValue();
    }

    private void PrepareCustomListValue()
    {
      foreach (var addedCustomListValueId in _customListValueIdCollection.Added)
      {
        var customListValue = new InventoryCustomListValue { CustomListValueId = addedCustomListValueId };
        InventoryCustomListValue.Add(customListValue);
      }
    }

    /// <summary>
    /// Collects tracked children that already exist in storage (IsNew false) to be attached, then
    /// appends them to the base list. For sold items it includes the existing item and its removed
    /// existing price lines. Existing price lines are included for every sold item, new or not.
    /// </summary>
    public override IEnumerable<IPersistable> GetListForAttach()
    {
      var persistables = new List<IPersistable>();
      persistables.AddRange(_trackedItemCustomFieldValues.Where(fieldValue => !fieldValue.IsNew).Cast<IPersistable>());
      persistables.AddRange(TrackedPurchasedItem.Where(fieldValue => !fieldValue.IsNew).Cast<IPersistable>());
      persistables.AddRange(ItemHistoryLineCollection.Where(itemHistoryLine => !itemHistoryLine.IsNew).Cast<IPersistable>());

      foreach (SoldItem soldItem in TrackedSoldItem)
      {
        if (!soldItem.IsNew)
        {
          persistables.Add(soldItem);
          persistables.AddRange(soldItem.TrackingPriceMatrix.Removed.Where(fieldValue => !fieldValue.IsNew).Cast<IPersistable>());
        }
        persistables.AddRange(soldItem.PriceMatrix.Where(fieldValue => !fieldValue.IsNew).Cast<IPersistable>());
      }
      
      foreach (InventoriedItem inventoriedItem in TrackedInventoriedItem)
      {
        // Both variables are deferred LINQ queries, so each later enumeration filters
        // TrackingItemAutoBuild again.
        var removedAutoBuilds = inventoriedItem.TrackingItemAutoBuild.Removed.Where(fieldValue => !fieldValue.IsNew);
        var existingAutoBuilds = inventoriedItem.TrackingItemAutoBuild.Where(fieldValue => !fieldValue.IsNew);
        
        // An existing inventoried facet is attached together with its existing and removed auto
        // builds and those builds' existing and removed lines. The continue skips the block below,
        // which handles new facets.
        if (!inventoriedItem.IsNew)
        {
          persistables.Add(inventoriedItem);
          persistables.AddRange(existingAutoBuilds.Cast<IPersistable>());

          foreach (ItemAutoBuild existingAutoBuild in existingAutoBuilds)
          {
            persistables.AddRange(existingAutoBuild.TrackingItemAutoBuildLine.Where(line => !line.IsNew).Cast<IPersistable>());
            persistables.AddRange(existingAutoBuild.TrackingItemAutoBuildLine.Removed.Where(line => !line.IsNew).Cast<IPersistable>());
          }

          persistables.AddRange(removedAutoBuilds.Cast<IPersistable>());

          foreach (ItemAutoBuild removedAutoBuild in removedAutoBuilds.Cast<ItemAutoBuild>())
          {
            persistables.AddRange(removedAutoBuild.TrackingItemAutoBuildLine.Where(line => !line.IsNew).Cast<IPersistable>());
            persistables.AddRange(removedAutoBuild.TrackingItemAutoBuildLine.Removed.Where(line => !line.IsNew).Cast<IPersistable>());
          }

          continue;
        }

        // A new inventoried facet is not attached itself, but any existing or removed auto builds
        // under it, and their existing lines, still are.
        persistables.AddRange(existingAutoBuilds.Cast<IPersistable>());
        persistables.AddRange(removedAutoBuilds.Cast<IPersistable>());
        foreach (ItemAutoBuild existingAutoBuild in existingAutoBuilds)
        {
          persistables.AddRange(existingAutoBuild.TrackingItemAutoBuildLine.Where(line => !line.IsNew).Cast<IPersistable>());
          persistables.AddRange(existingAutoBuild.TrackingItemAutoBuildLine.Removed.Where(line => !line.IsNew).Cast<IPersistable>());
        }
        foreach (ItemAutoBuild removedAutoBuild in removedAutoBuilds.Cast<ItemAutoBuild>())
        {
          persistables.AddRange(removedAutoBuild.TrackingItemAutoBuildLine.Where(line => !line.IsNew).Cast<IPersistable>());
          persistables.AddRange(removedAutoBuild.TrackingItemAutoBuildLine.Removed.Where(line => !line.IsNew).Cast<IPersistable>());
        }
      }

      return base.GetListForAttach().Concat(persistables);
    }

    /// <summary>
    /// Builds the add and delete lists for an update from the tracking collections' Added and
    /// Removed state, walking down sold facets to price lines and inventoried facets to auto builds
    /// and build lines.
    /// </summary>
    public override IChangeList<IPersistable> GetChangeListForUpdate()
    {
      List<IPersistable> addList = new List<IPersistable>();
      List<IPersistable> deleteList = new List<IPersistable>();

      // Each removed id must match exactly one loaded row. Single throws when it matches none, for
      // example an id added and removed before saving, or when it matches more than one.
      _customListValueIdCollection.Removed.ForEach(r => deleteList.Add(InventoryCustomListValue.Single(listValue => listValue.CustomListValueId == r)));
      
      addList.AddRange(TrackedPurchasedItem.Added.Cast<IPersistable>());
      addList.AddRange(_trackedItemCustomFieldValues.Added.Cast<IPersistable>());
      addList.AddRange(ItemHistoryLineCollection.Added.Cast<IPersistable>());
      deleteList.AddRange(TrackedPurchasedItem.Removed.Cast<IPersistable>());
      deleteList.AddRange(_trackedItemCustomFieldValues.Removed.Cast<IPersistable>());
      deleteList.AddRange(ItemHistoryLineCollection.Removed.Cast<IPersistable>());

      // A new sold item is added; every tracked sold item contributes its new price lines to the
      // add list and its removed lines to the delete list.
      foreach (SoldItem soldItem in TrackedSoldItem)
      {
        if (soldItem.IsNew)
        {
          addList.Add(soldItem);
        }
        addList.AddRange(soldItem.TrackingPriceMatrix.Where(pm => pm.IsNew).Cast<IPersistable>());
        deleteList.AddRange(soldItem.TrackingPriceMatrix.Removed.Cast<IPersistable>());
      }
      // A removed sold item is deleted along with all its price lines, both the ones still tracked
      // and the ones already removed.
      foreach (SoldItem soldItem in TrackedSoldItem.Removed)
      {
        deleteList.Add(soldItem);
        deleteList.AddRange(soldItem.TrackingPriceMatrix.Cast<IPersistable>());
        deleteList.AddRange(soldItem.TrackingPriceMatrix.Removed.Cast<IPersistable>());
      }

      // Mirrors the sold-item handling one level deeper: new facets, new auto builds and new build
      // lines are added, and removed build lines are deleted.
      foreach (InventoriedItem inventoriedItem in TrackedInventoriedItem)
      {
        if (inventoriedItem.IsNew)
        {
          addList.Add(inventoriedItem);
        }
        foreach (ItemAutoBuild autoBuild in inventoriedItem.TrackingItemAutoBuild)
        {
          if (autoBuild.IsNew)
          {
            addList.Add(autoBuild);
          }
          addList.AddRange(autoBuild.TrackingItemAutoBuildLine.Where(abl => abl.IsNew).Cast<IPersistable>());
          deleteList.AddRange(autoBuild.TrackingItemAutoBuildLine.Removed.Cast<IPersistable>());
        }
        // A removed auto build is deleted with all of its lines, tracked and removed.
        foreach (ItemAutoBuild autoBuild in inventoriedItem.TrackingItemAutoBuild.Removed)
        {
          deleteList.Add(autoBuild);
          deleteList.AddRange(autoBuild.TrackingItemAutoBuildLine.Cast<IPersistable>());
          deleteList.AddRange(autoBuild.TrackingItemAutoBuildLine.Removed.Cast<IPersistable>());
        }
      }
      // A removed inventoried facet is deleted together with every auto build it still tracks and
      // every build it had removed, each with all of its lines.
      foreach (InventoriedItem inventoriedItem in TrackedInventoriedItem.Removed)
      {
        deleteList.Add(inventoriedItem);
        foreach (ItemAutoBuild autoBuild in inventoriedItem.TrackingItemAutoBuild)
        {
          deleteList.Add(autoBuild);
          deleteList.AddRange(autoBuild.TrackingItemAutoBuildLine.Cast<IPersistable>());
          deleteList.AddRange(autoBuild.TrackingItemAutoBuildLine.Removed.Cast<IPersistable>());
        }
        foreach (ItemAutoBuild autoBuild in inventoriedItem.TrackingItemAutoBuild.Removed)
        {
          deleteList.Add(autoBuild);
          deleteList.AddRange(autoBuild.TrackingItemAutoBuildLine.Cast<IPersistable>());
          deleteList.AddRange(autoBuild.TrackingItemAutoBuildLine.Removed.Cast<IPersistable>());
        }
      }

      return new ChangeList<IPersistable>(addList, deleteList);
    }


    /// <summary>
    /// Deletes the item and its dependents. The cascade list starts with this item, and the custom
    /// field value and purchased tracking collections fill both lists themselves. Price lines are
    /// listed before their sold item, and build lines before their auto build and inventoried
    /// facet.
    /// </summary>
    public override IChangeList<IPersistable> GetChangeListForDelete()
    {
      List<IPersistable> deleteList = new List<IPersistable>();
      List<IPersistable> toCascadeDelete = new List<IPersistable> {this};

      _trackedItemCustomFieldValues.GetChangeListForDelete(deleteList, toCascadeDelete);
      // Loaded custom list rows and mapped history lines go straight to the cascade list, not
      // through tracking collections.
      toCascadeDelete.AddRange(InventoryCustomListValue);
      toCascadeDelete.AddRange(ItemHistoryLine);
      
      TrackedPurchasedItem.GetChangeListForDelete(deleteList, toCascadeDelete);
      
      foreach (ISoldItem soldItem in TrackedSoldItem)
      {
        toCascadeDelete.AddRange(soldItem.PriceMatrix.Cast<IPersistable>());
        toCascadeDelete.Add((IPersistable)soldItem);
      }
      
      foreach (IInventoriedItem inventoriedItem in TrackedInventoriedItem)
      {
        foreach (IItemAutoBuild autoBuild in ((InventoriedItem)inventoriedItem).TrackingItemAutoBuild)
        {
          toCascadeDelete.AddRange(autoBuild.ItemAutoBuildLine.Cast<IPersistable>());
          toCascadeDelete.Add((IPersistable)autoBuild);
        }
        toCascadeDelete.Add((IPersistable)inventoriedItem);
      }
      return new ChangeList<IPersistable>(deleteList, toCascadeDelete);
      
    }

    /// <summary>
    /// Plain settable flag with no backing logic in this class.
    /// </summary>
    public bool UseSuppliedUid { get; set; }

    /// <summary>
    /// Copies the scalar columns from a dynamic record into the backing fields. This skips the
    /// setters, so no events, no change-detector call and no SqlDateTime check on LastModified. The
    /// UID and timestamp set by the constructor are overwritten. A missing member or an
    /// unconvertible value throws a RuntimeBinderException at run time.
    /// </summary>
    public static Item CreateFromDynamic(dynamic item)
    {
      Item newItem = new Item ();
      newItem._RecordID = item.RecordID;
      newItem._ChangeCtr = item.ChangeCtr;
      newItem._ItemNumber = item.ItemNumber;
      newItem._ItemName = item.ItemName;
      newItem._ItemDescription = item.ItemDescription;
      newItem._IsInactive = item.IsInactive;
      newItem._UseItemDescriptionOnSalesPurchases = item.UseItemDescriptionOnSalesPurchases;
      newItem._ExpenseAccountId = item.ExpenseAccountId;
      newItem._IncomeAccountId = item.IncomeAccountId;
      newItem._AssetAccountId = item.AssetAccountId;
      newItem._CostOfSalesAccountId = item.CostOfSalesAccountId;
      newItem._UID = item.UID;
      newItem._LastModified = item.LastModified;
      return newItem;
    }
    
    /// <summary>
    /// Replaces the mapped inventoried set with a new set that has no owner or attach callbacks,
    /// written to the field so no services are injected and no change detection runs. Null leaves
    /// an empty set. If TrackedInventoriedItem has not been read yet, it will seed from this set.
    /// </summary>
    public void InjectInventoriedItem(InventoriedItem iItem)
    {
      var inventoriedItem = new NotifyingHashSet<InventoriedItem>();
      if (iItem != null)
      {
        iItem.InjectParent(this);
        inventoriedItem.Add(iItem);
      }

      _InventoriedItem = inventoriedItem;
    }
    
    /// <summary>
    /// Like InjectInventoriedItem, but the sold item's OnLoaded is also invoked before it is added,
    /// so its own tracking state is built first.
    /// </summary>
    public void InjectSoldItem(SoldItem soldItem)
    {
      var soldItems = new NotifyingHashSet<SoldItem>();
      if (soldItem != null)
      {
        soldItem.InjectParent(this);
        soldItem.InvokeOnLoaded();
        soldItems.Add(soldItem);
      }

      _SoldItem = soldItems;
    }
    
    /// <summary>
    /// Same as InjectSoldItem for the purchased facet, including the OnLoaded call before the add.
    /// </summary>
    public void InjectPurchasedItem(PurchasedItem purItem)
    {
      var purchasedItem = new NotifyingHashSet<PurchasedItem>();
      if (purItem != null)
      {
        purItem.InjectParent(this);
        purItem.InvokeOnLoaded();
        purchasedItem.Add(purItem);
      }

      _PurchasedItem = purchasedItem;
    }
    
    /// <summary>
    /// Builds the mapped history set from dynamic records, with each line created bound to this
    /// item. Null or empty input leaves an empty set, written to the field without service
    /// injection.
    /// </summary>
    public void InjectHistoryItemLines(IEnumerable<dynamic> historyItemsDynamic)
    {
      var historyLines = new NotifyingHashSet<ItemHistoryLine>();
      if (historyItemsDynamic != null && historyItemsDynamic.Any())
      {
        foreach (var itemHistory in historyItemsDynamic)
        {
          // The Entities qualifier is needed because inside this class ItemHistoryLine names the
          // collection property, not the type.
          historyLines.Add(Entities.ItemHistoryLine.CreateFromDynamic(itemHistory, this));
        }
      }

      _ItemHistoryLine = historyLines;
    }
  }
}

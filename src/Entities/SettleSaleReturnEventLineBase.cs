using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
  /// <summary>
  /// Shared base for sales-return settlement lines. It holds the parent event link, the applied
  /// Amount and the gain/loss account and amount, and its constructor sets discriminator 83 for
  /// itself.
  /// </summary>
  [Serializable]
  public class SettleSaleReturnEventLineBase:
    BusinessEventLine,
    ISAPISettleSaleReturnEventLineBase,
    ISettleSaleReturnEventLineBase,
    IAmountsLine,
    IFinanceLine,
    IDescriptionLine,
    ILine<SettleSaleReturnEvent>,
    ILine,
    ICloneable<ILine>,
    ICloneable<SettleSaleReturnEventLineBase>
  {

    #region Class Member Declarations

    /// <summary>
    /// Every discriminator stored for this family: 46 for sale event lines, 47 for sale order lines
    /// and 83 for the base. A new subtype must add its id here.
    /// </summary>
    [NonSerialized]
    public static IEnumerable<int> SettleSaleReturnEventLineBase_TypeIds = new List<int>(){
      46, 47, 83};

    private int? _ParentBusinessEventId;

    private int? _GainLossAccountId;

    private decimal? _GainLossAmount;

    private SettleSaleReturnEvent _BusinessEvent;

    [NonSerialized]
    private Account _GainLossAccount;

    [NonSerialized]
    private VALNEVIK.Huxley.API.Core.IMutableAmount _amount;

    #endregion
    //-----------------------------------------------------------------------------------------

    #region Default Constructor

    private void OnCreated() {

      // Subscribed before Amount is set, so that initial assignment already goes through the
      // change handler.
      this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
      Amount = default(decimal);

      // The amount wrapper reads and writes Amount through closures, so it needs no copy of the
      // value and is never out of step.
      InitialiseAmount();
    }

    public SettleSaleReturnEventLineBase(): base() {

      _BusinessEvent = null;

      _GainLossAccount = null;

      // Type Discriminator, helps EntityFramework choose type
      _Type= 83;

      OnCreated();
    }

    /// <summary>
    /// Constructor: Allows passing in Lazy Loading and Load Invocation tracking
    /// </summary>
    /// <param name="lazyLoader">Lazy Loader</param>
    /// <param name="loadInvoker">Load Invoker</param>
    public SettleSaleReturnEventLineBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }
    #endregion

    #region Class Property Declarations

    /// <summary>
    /// Maps to database field: BusinessEventLine.ParentBusinessEventId
    /// Description: This is for one to many data
    /// </summary>
    [Mapped()]
    [System.ComponentModel.DataAnnotations.Schema.Column("ParentBusinessEventId")]
    public int? ParentBusinessEventId {
      get { return _ParentBusinessEventId; }
      set {
        int? oldValue = _ParentBusinessEventId;

        int? newValue = value;

        if(oldValue != newValue){
          SendPropertyChanging();

          _ParentBusinessEventId = value;

          SendPropertyChanged("ParentBusinessEventId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    //-----------------------------------------------------------------------------------------    /// <summary>
    /// Maps to database field: SettleSaleReturnEventLineBase.GainLossAccountId
    /// Description: This is for one to one data
    /// </summary>
    [Mapped()]
    [System.ComponentModel.DataAnnotations.Schema.Column("GainLossAccountId")]
    public int? GainLossAccountId {
      get { return _GainLossAccountId; }
      set {
        int? oldValue = _GainLossAccountId;

        int? newValue = value;

        if(oldValue != newValue){
          SendPropertyChanging();

          _GainLossAccountId = value;

          SendPropertyChanged("GainLossAccountId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    //-----------------------------------------------------------------------------------------    /// <summary>
    /// Maps to database field: SettleSaleReturnEventLineBase.GainLossAmount
    /// Description: This is for one to one data
    /// </summary>
    [Mapped()]
    [System.ComponentModel.DataAnnotations.Schema.Column("GainLossAmount")]
    public decimal? GainLossAmount {
        get { return _GainLossAmount; }
        set {
          decimal? oldValue = _GainLossAmount;

          decimal? newValue = value;

          // Precision is checked only when the value changes. Null skips the check and clears the
          // stored amount.
          if(oldValue != newValue){
            if(value != null) {
              try {
                // Conversion to precision 19, scale 6 throws if the value cannot fit the database
                // column. For example 1234567890123.5 fits, while 10^13 would need 14 integer
                // digits and fails. The failure is rethrown as a data-conversion error before any
                // state changes.
                var sqlDecimal = new System.Data.SqlTypes.SqlDecimal((decimal)value);
                System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(sqlDecimal, 19, 6);
              } catch(Exception e) {
            throw new HuxleyDataException(Huxley.API.ExceptionCodes.DataAccessDataConversion, e);
              }
            }
            SendPropertyChanging();

            _GainLossAmount = value;

            SendPropertyChanged("GainLossAmount");
            ((IEntityServices)this).ForceDetectChanges();
          }
        }
    }
    //-----------------------------------------------------------------------------------------    /// <summary>
    /// Maps to database field: BusinessEventLine.ParentBusinessEventId
    /// Description: This is for one to many data
    /// </summary>
    [Mapped()]
    public SettleSaleReturnEvent BusinessEvent {
      get {
        if(_LazyLoader!=null)
          _LazyLoader.Load(this, "BusinessEvent");
        if(_LoadInvoker!=null)
          _LoadInvoker.Invoke( _BusinessEvent);
        return _BusinessEvent;
      }
      set {
        SettleSaleReturnEvent oldValue = _BusinessEvent;
        SettleSaleReturnEvent newValue = value;

        // Reassigning the same event does nothing. Without this check the line would be removed
        // from the event's line collection and then added again.
        if(oldValue != newValue) {
          SendPropertyChanging();
          // First, clean any assignment out of the child.
          if(oldValue != null) {
            // The field is cleared before Remove so that any code reacting to the removal sees the
            // line as already detached.
            _BusinessEvent = null;
            oldValue.BusinessEventLine.Remove(this);
          }

          _BusinessEvent = value;
          if(value != null) {
            // Keeps both sides in step: the line is added to the new event's BusinessEventLine
            // collection. The foreign key takes the event's RealId, and the field is written
            // directly so no ParentBusinessEventId event is raised.
            value.BusinessEventLine.Add(this);
            // Also set the foreign key:
            _ParentBusinessEventId = ((IEntityServices)value).RealId;
          } else {
            _ParentBusinessEventId = null;
          }

          SendPropertyChanged("BusinessEvent");
          ((IEntityServices)this).ForceDetectChanges();
        }

      }
    }
    //-----------------------------------------------------------------------------------------    /// <summary>
    /// Maps to database field: SettleSaleReturnEventLineBase.GainLossAccountId
    /// Description: This is for one to one data
    /// </summary>
    [Mapped()]
    private Account GainLossAccount {
      get {
        if(_LazyLoader!=null)
          _LazyLoader.Load(this, "GainLossAccount");
        if(_LoadInvoker!=null)
          _LoadInvoker.Invoke( _GainLossAccount);
        return _GainLossAccount;
      }
      set {
        if(_GainLossAccount !=value) {
          SendPropertyChanging();

          _GainLossAccount = value;

          SendPropertyChanged("GainLossAccount");
          // Same rule as the other navigation setters. The account's RealId is copied into the key
          // field directly, and null clears the key.
          if(value != null) {
            _GainLossAccountId =  ((IEntityServices)value).RealId;
          } else {
            _GainLossAccountId = null;
          }

          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    #endregion

    #region Class Method Declarations

    /// <summary>
    /// CopyForWriteVersion method. Used to make a new object be persisted with the data of this one.
    /// </summary>
    /// <param name="source">Source.</param>
    protected SettleSaleReturnEventLineBase(SettleSaleReturnEventLineBase source): this() {
      Copy(source);
    }

    /// <summary>
    /// Copy method. Used to copy data from one object to another.
    /// </summary>
    /// <remarks>You need to implement this method if you want the generic clonability of the system to work.</remarks>
    /// <param name="other">Other.</param>
    protected void Copy(SettleSaleReturnEventLineBase other) {
      base.Copy(other);
      _ParentBusinessEventId = other._ParentBusinessEventId;
      _GainLossAccountId = other._GainLossAccountId;
      _GainLossAmount = other._GainLossAmount;
    }

    #region IAmountsLine

    VALNEVIK.Huxley.API.Core.IMutableAmount IAmountsLine.Amount {
      get {
        InitialiseAmount();
        return _amount;
      }
    }

    /// <summary>
    /// Lazy guard. Objects that bypass the constructor, as in unit tests or NewFrom copies, still
    /// get a wrapper on first use.
    /// </summary>
    private void InitialiseAmount() {
      if(_amount == null) {
        // call constructor-useful for unit testing and NewFrom situations
        InitializeAmount();
      }
    }

    /// <summary>
    /// The wrapper field is NonSerialized, so it must be rebuilt after deserialization or
    /// IAmountsLine.Amount would fall back to the lazy guard.
    /// </summary>
    [OnDeserialized]
    void OnDeserialized(StreamingContext streamingContext) {
      // call initialise
      InitializeAmount();
    }

    private void InitializeAmount() {
      // The getter reads Amount.Value, so it throws when Amount is null.
      _amount = new MutableAmount(
          getter: () => Amount.Value,
          setter: (_v) => this.Amount = _v
      );
    }

    #endregion

    int? ISettleSaleReturnEventLineBase.AccountId {
      get { return AccountId;}
      set {AccountId= value;}
    }

    int? IFinanceLine.AccountId {
      get { return AccountId;}
      set {AccountId= value;}
    }

    /// <summary>
    /// This is a hook which is called when the Transaction Layer loads the
    /// Transaction from the database.
    /// </summary>
    public override void OnLoaded() {
      base.OnLoaded();
      // Records the amount as loaded, with null treated as 0, so later code can compare it against
      // edits made in memory.
      FirstLoadedLineAmount= Amount.HasValue? Amount.Value: 0;
    }

    public virtual ISAPISettleSaleReturnEventLineBase Clone() {
      throw new NotSupportedException("Can't create SettleSaleReturnEventLineBase.");
    }

    /// <summary>
    /// PrepareForInsert method. Used to do any preparation work before the Transaction object is inserted into the repository (database).
    /// </summary>
    public override void PrepareForInsert() {
      base.PrepareForInsert();
    }

    /// <summary>
    /// GetChangeList method. Used to get the list of objects that are being deleted.
    /// </summary>
    /// <remarks>You need to implement this method if you want any child objects to get deleted along with this object.</remarks>
    /// <returns></returns>
    /// <exception cref="NotImplementedException"></exception>
    public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete() {
      throw new System.NotImplementedException("SettleSaleReturnEventLineBase.GetChangeListForDelete() not implemented");
    }

    /// <summary>
    /// Reverse method. Used to reverse the direction of influence of this line-i.e. amounts are negated.
    /// </summary>
    /// <remarks>You need to implement this method if you want the correct behaviour when a Transaction
    /// is Reversed.</remarks>
    public virtual void Reverse() {
      // Nullable arithmetic keeps null values null. For example, Amount 150 becomes -150 and
      // GainLossAmount null stays null. Each setter still runs its own change tracking and, for
      // GainLossAmount, its precision check.
      Amount= Amount * -1;
      AmountForeign= AmountForeign * -1;
      GainLossAmount= GainLossAmount * -1;
    }

    #endregion

    #region Implicit Interfaces

    #region ISAPISettleSaleReturnEventLineBase Members

    public virtual ISAPISettleSaleReturnEventLineBase CreateDuplicate() {
      throw new NotSupportedException();
    }

    #endregion

    public decimal FirstLoadedLineAmount { get; set; }

    ILine ICloneable<ILine>.Clone() {
      return (ILine)this.Clone();
    }

    ILineCollection ILine.Parent {
      get { return Parent; }
      // The cast throws InvalidCastException for any collection that is not a
      // SettleSaleReturnEvent.
      set { Parent = (SettleSaleReturnEvent)value; }
    }

    /// <summary>
    /// An in-memory parent only. It is independent of the mapped BusinessEvent and is not kept in
    /// step with it.
    /// </summary>
    public SettleSaleReturnEvent Parent { get; set; }

    SettleSaleReturnEventLineBase ICloneable<SettleSaleReturnEventLineBase>.Clone() {
      // Uses the copy constructor, so the result has discriminator 83 even when the line is a
      // subtype.
      return new SettleSaleReturnEventLineBase(this);
    }
    #endregion
  }
}

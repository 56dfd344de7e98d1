/*
 * Defines the entity for a sale order line that carries a money amount, with an optional
 * foreign-currency amount, date, account, job and tax transaction. The mapped scalar setters check
 * the value's range, then raise change notifications and force change detection. The navigation
 * setters also overwrite the matching foreign-key field from the target's RealId. A
 * TaxTransactionFacet holds get/set delegates for TaxTransaction; the insert, update, delete and
 * attach steps pass through it, and its change lists are merged into the base lists. After
 * deserialization, after cloning and after a parent change, the delegate-based helpers are rebuilt
 * or re-pointed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using System.Reflection.Emit;
using System.Transactions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [Serializable()] 
  public class SaleOrderFinancialLine : SaleOrderLineBase, ISAPISaleOrderFinancialLine, ISaleOrderFinancialLine, ITaxableLine, IFinanceLine, IDescriptionLine, ILoadable
{ 
    // Enumerable containing TypeIds to identify SaleOrderFinancialLines in Queries
    [NonSerialized()]public static IEnumerable<Int32> SaleOrderFinancialLine_TypeIds = new List<Int32>
      {
        4,
        5,
        6,
        7,
        8,
        9,
        10,
        11,
        12
      };

    #region Protected Fields

    /// <summary>
    /// The backing fields are also written directly by the navigation setters and by
    /// CreateFromDynamic, which skips the property setters' checks and notifications.
    /// </summary>
    private Int32? _AccountId;
    private Decimal? _Amount;
    private Decimal? _AmountForeign;
    private DateTime? _Date;
    private Int32? _JobId;
    private Int32? _TaxTransactionId;
    #endregion

    #region Protected Goto Properties

    [NonSerialized()] private Account _Account = null;
    [NonSerialized()] private Job _Job = null;
    private TaxTransaction _TaxTransaction = null;
    #endregion

    /// <summary>
    /// This wrapper is not serialized; it is rebuilt in OnCreated, OnDeserialized and on every read
    /// of IAmountsLine.Amount.
    /// </summary>
    [NonSerialized()] private IMutableAmount _amount;
    /// <summary>
    /// This wraps TaxTransaction through delegates that capture this instance, so a copy or a
    /// deserialized object must re-point them (see Copy and OnDeserialized).
    /// </summary>
    private TaxTransactionFacet<SaleOrder> _taxTransactionFacet;
	
    void OnCreated()
    {
      // The facet reads and writes TaxTransaction only through these lambdas, so tax changes made
      // through the facet still pass through the property setter below.
      _taxTransactionFacet = new TaxTransactionFacet<SaleOrder>(
        this, 
        () => this.TaxTransaction, 
        tt => this.TaxTransaction = tt);

      // The handler is attached before Amount is set, so the Amount = 0 step below already raises
      // PropertyChanged through it.
      PropertyChanged += OnPropertyChangedEvent;
      
      
      // A new line starts at 0 instead of null. The setter sees null != 0, so change notification
      // and change detection run once during construction.
      this.Amount = 0;
      InitializeAmount();
    }
        
		
    #region Public Properties
    /// <summary>
    /// The default constructor. 
    /// </summary>
    public SaleOrderFinancialLine() : base()
    {     
      this._Account = null;
      this._Job = null;
      this._TaxTransaction = null;
      
      // Set after base() so this default type id overrides whatever the base constructor left; it
      // is one of the ids in SaleOrderFinancialLine_TypeIds.
      this._Type = 4;

      OnCreated();
    }
    
    /// <summary>
    /// The lazy loading constructor
    /// </summary>
    public SaleOrderFinancialLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    {
      // OnCreated has already run through this(), so any navigation read during construction
      // happens before the loader is attached.
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }

    /// <summary>
    /// AccountId 
    /// 
    /// This is a reference to the Account this SaleOrderFinancialLine is for. AccountId identifies the foreign key value.
    /// 
    /// Required:False
    /// Maximum Length:.
    /// </summary>
    [Column("AccountId")]
    [MappedAttribute()]
    public int? AccountId
    {
      get { return _AccountId; }
      set
      {
        // Assigning the same value is a no-op, so no notification or change detection is raised.
        if (_AccountId != value)
        {
          SendPropertyChanging();
          _AccountId = value;
          SendPropertyChanged("AccountId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
   
    /// <summary>
    /// Amount 
    /// 
    /// This represents the total value of this SaleOrderFinancialLine. Amount type is Money.
    /// 
    /// Required:False
    /// Maximum Length:19.
    /// </summary>
    [Column("Amount")]
    [MappedAttribute()]
    public decimal? Amount
    {
      get { return _Amount; }
      set
      {      
        if (_Amount != value)
        {
         if (value.HasValue)
         {
            try
            { 				   			
               // This is a range check only, and the converted result is discarded. A value whose
               // integer part needs more than 13 digits (precision 19 minus scale 6) fails, and
               // the failure is rethrown as HuxleyDataException E10012. The stored value keeps its
               // original scale.
               System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
            }
            catch (Exception ex)
            {
            	throw new HuxleyDataException(ExceptionCodes.E10012, ex);
            }
         }

         SendPropertyChanging();
         _Amount = value;
         SendPropertyChanged("Amount");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
   
    /// <summary>
    /// AmountForeign 
    /// 
    /// This is the amount foreign currency. Total value of this SaleOrderFinancialLine in foreign currency of the parent entity. AmountForeign type is Money.
    /// 
    /// Required:False
    /// Maximum Length:19.
    /// </summary>
    [Column("AmountForeign")]
    [MappedAttribute()]
    public decimal? AmountForeign
    {
      get { return _AmountForeign; }
      set
      {      
        if (_AmountForeign != value)
        {
         if (value.HasValue)
         {
            try
            { 				   			
               // This is the same precision 19, scale 6 range check as Amount; the converted value
               // is discarded.
               System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
            }
            catch (Exception ex)
            {
            	throw new HuxleyDataException(ExceptionCodes.E10012, ex);
            }
         }

         SendPropertyChanging();
         _AmountForeign = value;
         SendPropertyChanged("AmountForeign");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
   
    /// <summary>
    /// JobId 
    /// 
    /// This is a reference to the Job this SaleOrderFinancialLine is for. JobId identifies the foreign key value.
    /// 
    /// Required:False
    /// Maximum Length:.
    /// </summary>
    [Column("JobId")]
    [MappedAttribute()]
    public int? JobId
    {
      get { return _JobId; }
      set
      {
        if (_JobId != value)
        {
          SendPropertyChanging();
          _JobId = value;
          SendPropertyChanged("JobId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
   
    /// <summary>
    /// TaxTransactionId 
    /// 
    /// This is a reference to the TaxTransaction this SaleOrderFinancialLine is for. TaxTransactionId identifies the foreign key value.
    /// 
    /// Required:False
    /// Maximum Length:.
    /// </summary>
    [Column("TaxTransactionId")]
    [MappedAttribute()]
    public int? TaxTransactionId
    {
      get { return _TaxTransactionId; }
      set
      {
        if (_TaxTransactionId != value)
        {
          SendPropertyChanging();
          _TaxTransactionId = value;
          SendPropertyChanged("TaxTransactionId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// Date 
    /// 
    /// This is the date of this SaleOrderFinancialLine.
    /// 
    /// Required:False
    /// </summary>
    [Column("Date", TypeName="datetime")]
    [MappedAttribute()]
    public DateTime? Date
    {
      get { return _Date; }
      set
      {
        if (_Date != value)
        {
          if (value.HasValue)
          {
            // This rejects values outside the range of SQL Server's datetime type before they are
            // stored.
            if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
            {
              throw new HuxleyDataException(ExceptionCodes.E10012, "Invalid Date", new object[] { value });
            }
          }

          SendPropertyChanging();
          _Date = value;
          SendPropertyChanged("Date");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    #endregion

    #region Protected Properties
    /// <summary>
    /// Account 
    /// 
    /// This is the Account this SaleOrderFinancialLine is for.
    /// 
    /// Required:False.
    /// </summary>
    [MappedAttribute()]
    private Account Account
    {
      // Each read asks the lazy loader to load the reference, then passes the current value to the
      // load invoker. Both steps are skipped when those services were not supplied.
      get { _LazyLoader?.Load(this, nameof(Account)); _LoadInvoker?.Invoke(_Account); return _Account; }
      set
      {
        if (_Account != value)
        {
          SendPropertyChanging();
          _Account = value;
          SendPropertyChanged("Account");

          if (value != null)
          {
            // The foreign key is written to the field, not to AccountId, so no separate AccountId
            // change notification is raised. Clearing the reference also clears the key.
            _AccountId = ((IEntityServices)value).RealId;
          }
          else
          {
            _AccountId = null;
          }

          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// Job 
    /// 
    /// This is the Job this SaleOrderFinancialLine is for.
    /// 
    /// Required:False.
    /// </summary>
    [MappedAttribute()]
    private Job Job
    {
      get { _LazyLoader?.Load(this, nameof(Job)); _LoadInvoker?.Invoke(_Job); return _Job; }
      set
      {
        if (_Job != value)
        {
          SendPropertyChanging();
          _Job = value;
          SendPropertyChanged("Job");

          if (value != null)
          {
            // The key is kept in step with the reference: RealId of the new job, or null when the
            // job is cleared.
            _JobId = ((IEntityServices)value).RealId;
          }
          else
          {
            _JobId = null;
          }

          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// TaxTransaction 
    /// 
    /// This is the TaxTransaction this SaleOrderFinancialLine is for.
    /// 
    /// Required:False.
    /// </summary>
    [MappedAttribute()]
    public TaxTransaction TaxTransaction
    {
      get { _LazyLoader?.Load(this, nameof(TaxTransaction)); _LoadInvoker?.Invoke(_TaxTransaction); return _TaxTransaction; }
      set
      {
        if (_TaxTransaction != value)
        {
          SendPropertyChanging();
          _TaxTransaction = value;
          SendPropertyChanged("TaxTransaction");

          if (value != null)
          {
            // This keeps TaxTransactionId consistent with the reference. This setter is also what
            // the facet's setter delegate calls.
            _TaxTransactionId = ((IEntityServices)value).RealId;
          }
          else
          {
            _TaxTransactionId = null;
          }

          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    #endregion

    /// <summary>
    ///
    /// For copy constructor
    /// 
    /// </summary>
    protected SaleOrderFinancialLine(SaleOrderFinancialLine source) : this()
	  {
      // This() has already built a facet in OnCreated; Copy replaces it with one derived from the
      // source's facet.
      Copy(source);
    }

    /// <summary>
    /// Clone 
    /// 
    /// Override the clone function to call the copy-constructor to avoid hidden changes.
    /// 
    /// </summary>
    public override ISAPISaleOrderLineBase Clone()
    {
      return new SaleOrderFinancialLine(this);
    }

    public bool IsTaxBasePrice { get; set; }

    ITaxTransaction IFinancialLineBase.TaxTransaction
    {
      get
      {
        // This reads through the facet, whose getter delegate reads TaxTransaction and so may
        // trigger lazy loading.
        return _taxTransactionFacet.TaxTransaction.Value;
      }
      set
      {
        _taxTransactionFacet.TaxTransaction.Value = value;
        // After the facet stores the value, the resulting TaxTransaction is tied to this line's
        // current Parent as its aggregate root. A null value skips this step.
        if (this.TaxTransaction != null)
        {
          this.TaxTransaction.SetAggregateRoot(Parent);
        }
      }
    }
    ITaxTransaction ITaxableLine.TaxTransaction
    {
      // This forwards to the IFinancialLineBase implementation, so both interfaces share the facet
      // and the aggregate-root step.
      get { return ((IFinancialLineBase)this).TaxTransaction; }
      set { ((IFinancialLineBase)this).TaxTransaction = value; }
    }

    IMutableAmount IAmountsLine.Amount
    {
      get
      {
        // The wrapper is recreated on every read. Each wrapper reads Amount with null mapped to 0
        // and writes back through the Amount setter, so range checks still apply.
        InitializeAmount();

        return _amount;
      }
    }

    private void InitializeAmount()
    {
      _amount = new MutableAmount(() => (Amount ?? 0.0m), v => Amount = v);
    }

    [OnDeserialized]
    void OnDeserialized(StreamingContext streamingContext)
    {
      InitializeAmount();

      // This re-points the deserialized facet's delegates at this instance's TaxTransaction
      // property.
      _taxTransactionFacet.InjectFuncDelegates(() => this.TaxTransaction, tt => this.TaxTransaction = tt);
    }


    public override void PrepareForInsert()
    {
      base.PrepareForInsert();

      // The base step runs first, then the facet prepares its tax transaction for insert.
      _taxTransactionFacet.PrepareForInsert();
    }

    public override IEnumerable<IPersistable> GetListForAttach()
    {
      // The entities to attach are the base list followed by the facet's tax-related entities.
      return Enumerable.Concat<IPersistable>(base.GetListForAttach(), _taxTransactionFacet.GetListForAttach());
    }


    public override void PrepareForUpdate()
    {
      base.PrepareForUpdate();

      _taxTransactionFacet.PrepareForUpdate();
    }

    public override IChangeList<IPersistable> GetChangeListForUpdate()
    {
      // The facet's changes are merged into the base change list, so tax transaction updates are
      // saved together with the line.
      IChangeList<IPersistable> taxList = _taxTransactionFacet.GetChangeListForUpdate();

      return base.GetChangeListForUpdate().MergeWith(taxList);
    }

    public override IChangeList<IPersistable> GetChangeListForDelete()
    {
      // This merges the facet's delete changes into the base delete list in the same way as the
      // update step.
      return base.GetChangeListForDelete().MergeWith(_taxTransactionFacet.GetChangeListForDelete());
    }

    public void OnLoaded()
    {
      // Reading the property runs the lazy loader and load invoker for TaxTransaction; the value
      // itself is discarded.
      var dummy = this.TaxTransaction;
    }

    protected void Copy(SaleOrderFinancialLine other)
    {
      // Parent is assigned before CopyEntity and before the facet is built, so the copied state
      // and facet belong to the same parent as the source.
      Parent = other.Parent;
      CopyEntity(other);
      
      // The new facet is built from the source's facet but with delegates bound to this copy.
      // Reusing the source facet would read and write the source line's TaxTransaction.
      _taxTransactionFacet = new TaxTransactionFacet<SaleOrder>(other._taxTransactionFacet, this,
                                                       () => this.TaxTransaction,
                                                       tt => this.TaxTransaction = tt);
    }

    protected override void ResetParent(SaleOrder newParent)
    {
      // This drops the amount wrapper; IAmountsLine.Amount recreates it on the next read.
      _amount = null;

      if (this.TaxTransaction != null)
      {
        // An existing tax transaction is moved to the new parent's aggregate root; a line without
        // one needs no change here.
        this.TaxTransaction.SetAggregateRoot(newParent);
      }
    }

    /// <summary>
    /// 
    /// This method is only used by the Api library and should not be used by developers for anything else.
    /// 
    /// </summary>
    public static new SaleOrderFinancialLine CreateFromDynamic(dynamic dynamicQuoteLine) 
    {				
      SaleOrderFinancialLine line = new SaleOrderFinancialLine();
      // The static overload below fills the new instance, which already carries the constructor
      // defaults (type id 4, Amount 0) until they are overwritten.
      CreateFromDynamic(line, dynamicQuoteLine);
      return line;
    }

    /// <summary>
    /// 
    /// This method is only used by the Api library and should not be used by developers for anything else.
    /// 
    /// </summary>
    protected static new void CreateFromDynamic (SaleOrderFinancialLine line, dynamic dynamicQuoteLine)
    {
      // The base fields are populated first, then this class's columns.
      SaleOrderLineBase.CreateFromDynamic(line, dynamicQuoteLine);
      line._AccountId = dynamicQuoteLine.AccountId;
      // This assignment bypasses the Amount setter, so no precision check, change event or change
      // detection occurs. A null dynamic member leaves the field null, overwriting the 0 set in
      // OnCreated.
      line._Amount = dynamicQuoteLine.Amount;
      line._AmountForeign = dynamicQuoteLine.AmountForeign;
      // The dynamic value is stored without the SQL datetime range check that the Date setter
      // applies.
      line._Date = dynamicQuoteLine.Date;
      line._JobId = dynamicQuoteLine.JobId;
      line._TaxTransactionId = dynamicQuoteLine.TaxTransactionId;
    }

  }
}

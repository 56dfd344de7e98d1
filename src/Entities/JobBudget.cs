using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.General;
using Microsoft.EntityFrameworkCore.Infrastructure;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{

  /// <summary>
  /// Per job and account budget; besides the mapped fields it keeps the budget as first loaded and
  /// tracked copies of both foreign keys.
  /// </summary>
  [Serializable]
  [Table("JobBudget")]
  public class JobBudget : BusinessObject, IBusinessEntity, IJobBudget, ISAPIJobBudget, ILoadable
  {
    private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

    #region Private fields
    private int _RecordID;
    private byte[] _ChangeCtr;
    private int _JobId;
    private int _AccountId;
    private decimal _Budget;

    [NonSerialized]
    private Account _Account;
    private Job _Job;
    #endregion

    #region GoF Design Pattern - Template Method
    private void OnCreated()
    {
      // The amount wrapper must exist before first use; the first-loaded budget here falls back to
      // the current Budget, which is 0 on a new instance.
      InitializeBudgetAmount();
      InitializeFirstLoadedBudget();
    }
    #endregion


    /// <summary>
    /// Initializes a new instance of the <see cref="JobBudget"/> class.
    /// For internal use only. If you wish to create an instance of this class, it is recommended to use the ObjectFactory.
    /// If you use this constructor to create an instance of the class, you will need to set any Key or ManyValued Dynamic 
    /// Link Core Properties yourselves. Any OneValued Dynamic Link Core Properties must also be set yourselves. 
    /// </summary>
    public JobBudget()
    {
      _Account = default(Account);
      _Job = default(Job);
      OnCreated();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JobBudget"/> class.
    /// For internal use only.
    /// </summary>
    /// <param name="lazyLoader">The lazy loader.</param>
    /// <param name="loadInvoker">The load invoker.</param>
    public JobBudget(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }

    // cached copies of FK properties for change tracking
    private VALNEVIK.Huxley.Utilities.General.TrackingReference<int> _trackedJobId = new TrackingReference<int>();
    /// <summary>
    /// Tracked copies start with the default value until OnLoaded replaces them with the loaded
    /// keys.
    /// </summary>
    private VALNEVIK.Huxley.Utilities.General.TrackingReference<int> _trackedAccountId = new TrackingReference<int>();

    #region Mapped Properties

    /// <summary>
    /// Mapped Primary Key Field, For internal use only.
    /// </summary>
    [MappedAttribute]
    [Key]
    [Column("RecordID")]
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

    /// <summary>
    /// Mapped Field, For internal use only.
    /// </summary>
    [MappedAttribute]
    [Timestamp]
    [Column("ChangeCtr")]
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

    /// <summary>
    /// Mapped Foreign Key Field, For internal use only.
    /// </summary>
    [MappedAttribute]
    [Column("JobId")]
    public int JobId
    {
      get
      {
        return _JobId;
      }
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
    /// Mapped Foreign Key Field, For internal use only.
    /// </summary>
    [MappedAttribute]
    [Column("AccountId")]
    public int AccountId
    {
      get
      {
        return _AccountId;
      }
      set
      {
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
    /// Mapped Field, For internal use only.
    /// </summary>
    [MappedAttribute]
    [Column("Budget")]
    public decimal Budget
    {
      get
      {
        return _Budget;
      }
      set
      {
        if (_Budget != value)
        {
          try
          {
            SqlDecimal sqlDecimal = new SqlDecimal(value);
            // Budget must fit 19 digits with 6 after the point; otherwise DecimalTruncated is
            // thrown and nothing changes.
            SqlDecimal.ConvertToPrecScale(sqlDecimal, 19, 6);
          }
          catch (Exception ex)
          {
            throw new HuxleyDataException(ExceptionCodes.DecimalTruncated, ex);
          }
          SendPropertyChanging();
          _Budget = value;
          SendPropertyChanged("Budget");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// Mapped One-Valued Dynamic Link Core Property, For internal use only. 
    /// </summary>
    [MappedAttribute]
    private Account Account
    {
      get
      {
        if (_LazyLoader != null)
          _LazyLoader.Load(this, "Account");
        _LoadInvoker?.Invoke(_Account);
        return _Account;
      }
      set
      {
        if (!ReferenceEquals(_Account, value))
        {
          SendPropertyChanging();
          _Account = value;
          SendPropertyChanged("Account");
          if (value != null)
          {
            // Set by field, so the tracked AccountId copy is not updated by this setter.
            _AccountId = ((IEntityServices)value).RealId;
          }
          else
          {
            _AccountId = 0;
          }
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// Mapped One-Valued Dynamic Link Core Property, For internal use only. 
    /// </summary>
    [MappedAttribute]
    public Job Job
    {
      get
      {
        if (_LazyLoader != null)
          _LazyLoader.Load(this, "Job");
        _LoadInvoker?.Invoke(_Job);
        return _Job;
      }
      set
      {
        var value1 = _Job;
        if (!ReferenceEquals(value1, value))
        {
          SendPropertyChanging();
          if (value1 != null)
          {
            // Cleared first so a callback from the old job's collection into this setter sees no
            // job and does not remove twice.
            _Job = default(Job);
            value1.JobBudget.Remove(this);
          }
          _Job = value;
          if (value != null)
          {
            value.JobBudget.Add(this);
            _JobId = ((IEntityServices)value).RealId;
          }
          else
          {
            _JobId = 0;
          }
          SendPropertyChanged("Job");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    #endregion

    #region Extended Properties

    /// <summary>
    /// Returns the value of the entity's actual RealId, regardless of whether the entity inherits DomainTransientObject.
    /// </summary>
    int IEntityServices.RealId
    {
      get { return this._RecordID; }
    }

    #endregion

    #region Event Methods
    /// <summary>Raised when a Property is changing.</summary>
    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
    /// <summary>Raised when a Property is changed.</summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the <see cref="INotifyPropertyChanging.PropertyChanging"/> event.
    /// </summary>
    protected virtual void SendPropertyChanging()
    {
      if (this.PropertyChanging != null)
        this.PropertyChanging(this, emptyChangingEventArgs);
    }
    /// <summary>
    /// Raises the <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
    /// </summary>
    /// <param name="propertyName">Name of the changed property.</param>
    protected virtual void SendPropertyChanged(String propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
    #region Lazy Loaders

    [NonSerialized]
    protected ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;

    /// <summary>
    /// Sets service properties on the DAL.
    /// </summary>
    /// <param name="lazyLoader"></param>
    /// <param name="loadInvoker"></param>
    /// <param name="forceDetectChanges"></param>
    void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
    {
      if (_LazyLoader == null)
        _LazyLoader = lazyLoader.Invoke();
      if (_LoadInvoker == null)
        _LoadInvoker = loadInvoker.Invoke();
      if (_ForceDetectChanges == null)
        _ForceDetectChanges = forceDetectChanges.Invoke();
    }

    /// <summary>
    /// Clears service properties on the DAL.
    /// </summary>
    void IEntityServices.ClearServices()
    {
      _LazyLoader = null;
      _LoadInvoker = null;
      _ForceDetectChanges = null;
    }

    /// <summary>
    /// If detect changes is disabled, forces the ChangeTracker to detect all outstanding changes for this entity using delicate change tracking.
    /// </summary>
    void IEntityServices.ForceDetectChanges()
    {
      if (_ForceDetectChanges != null)
      {
        _ForceDetectChanges.ForceDetectChanges();
      }
    }

    /// <summary>
    /// Resets the entity id.
    /// </summary>
    void IEntityServices.ResetEntityId()
    {
      this._RecordID = 0;
    }

    #endregion



    protected JobBudget(JobBudget source) : this()
    {
      this.CopyEntity(source);
      // The source's tracked key objects are shared by reference, so changing one clone's tracked
      // key also changes the source's.
      _firstLoadedBudget = source._firstLoadedBudget;
      // The new object's own tracked keys are kept only if the source lacks them.
      if (source._trackedAccountId != null)
      {
        _trackedAccountId = source._trackedAccountId;
      }
      if (source._trackedJobId != null)
      {
        _trackedJobId = source._trackedJobId;
      }
    }

    #region Domain Object

    public override int Id => RecordID;

    #endregion
    #region YODA Value

    [NonSerialized]
    private IMutableAmount _budgetAmount;
    IMutableAmount IJobBudget.Budget
    {
      get
      {
        if (_budgetAmount == null)
        {
          InitializeBudgetAmount();
        }
        return _budgetAmount;
      }
    }

    private void InitializeBudgetAmount()
    {
      // The wrapper reads and writes through the Budget property, so writes via IJobBudget.Budget
      // keep the 19,6 check and change events.
      _budgetAmount = new MutableAmount(() => Budget, value => Budget = value);
    }

    [System.Runtime.Serialization.OnDeserialized]
    void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
    {
      InitializeBudgetAmount();
      // Binary deserialization leaves non-serialized amounts null; a missing first-loaded value
      // becomes 0 here, not the deserialized Budget.
      if (!_firstLoadedAmountDecimal.HasValue)
      {
        _firstLoadedAmountDecimal = 0;
      }

      InitializeFirstLoadedBudget();
    }

    #endregion
    #region Persisted First Loaded Budget

    [NonSerialized]
    private IAmount _firstLoadedBudget;
    public IAmount FirstLoadedBudget
    {
      get
      {
        if (_firstLoadedBudget == null)
        {
          InitializeFirstLoadedBudget();
        }
        return _firstLoadedBudget;
      }
    }

    private decimal? _firstLoadedAmountDecimal;

    private void InitializeFirstLoadedBudget()
    {
      // Once OnLoaded has run, the first-loaded budget stays at the loaded value however Budget
      // changes afterwards.
      if (_firstLoadedAmountDecimal.HasValue)
      {
        _firstLoadedBudget = new AmountValue(_firstLoadedAmountDecimal.Value);
      }
      else
      {
        _firstLoadedBudget = new AmountValue(Budget);
      }
    }

    #endregion
    #region FK properties

    int IJobBudget.AccountId
    {
      get { return this.AccountId; }
      // Only this interface setter updates the tracked copy; setting AccountId directly leaves it
      // at the loaded value.
      set { AccountId = value; TrackAccountId.Value = value; }
    }

    int IJobBudget.JobId
    {
      get { return this.JobId; }
      // As with AccountId, the tracked JobId follows only changes made through IJobBudget.
      set { JobId = value; TrackJobId.Value = value; }
    }

    public VALNEVIK.Huxley.Utilities.General.TrackingReference<int> TrackAccountId
    {
      get { return _trackedAccountId; }
    }

    public VALNEVIK.Huxley.Utilities.General.TrackingReference<int> TrackJobId
    {
      get { return _trackedJobId; }
    }

    #endregion
    #region Cloning

    public ISAPIJobBudget Clone()
    {
      return new JobBudget(this);
    }

    #endregion
    #region Loadable

    public void OnLoaded()
    {
      // New tracking objects replace, not update, the old ones, so clones that shared the earlier
      // ones stop following this entity.
      _trackedJobId = new TrackingReference<int>(this.JobId);
      _trackedAccountId = new TrackingReference<int>(this.AccountId);
      // Records the stored budget and rebuilds the cached FirstLoadedBudget from it.
      _firstLoadedAmountDecimal = this.Budget;
      InitializeFirstLoadedBudget();
    }

    #endregion
  }

}

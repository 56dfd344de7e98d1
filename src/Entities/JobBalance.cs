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
  /// One row per job and account, holding the opening and current balance; setters raise change
  /// events and ask the data layer to detect changes after each real change.
  /// </summary>
  [Serializable]
  [Table("JobBalance")]
  public class JobBalance : BusinessObject, IBusinessEntity, IJobBalance, ISAPIJobBalance
  {
    /// <summary>
    /// One shared instance with an empty property name is raised for every change, so handlers of
    /// PropertyChanging cannot tell which property is about to change.
    /// </summary>
    private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

    #region Private fields
    private int _RecordID;
    private byte[] _ChangeCtr;
    private int _JobId;
    private int _AccountId;
    private decimal _OpeningBalance;
    private decimal _CurrentBalance;

    [NonSerialized]
    private Account _Account;
    private Job _Job;
    #endregion

    #region GoF Design Pattern - Template Method
    private void OnCreated()
    {
      // The class handles its own PropertyChanged; this runs from the parameterless constructor,
      // so every other constructor that chains to it gets the subscription too.
      this.PropertyChanged += OnPropertyChangedEvent;
    }
    #endregion


    /// <summary>
    /// Initializes a new instance of the <see cref="JobBalance"/> class.
    /// For internal use only. If you wish to create an instance of this class, it is recommended to use the ObjectFactory.
    /// If you use this constructor to create an instance of the class, you will need to set any Key or ManyValued Dynamic 
    /// Link Core Properties yourselves. Any OneValued Dynamic Link Core Properties must also be set yourselves. 
    /// </summary>
    public JobBalance()
    {
      // Navigation fields start null so the Job setter's first assignment sees a change and links
      // this row into the job's collection.
      _Account = default(Account);
      _Job = default(Job);
      OnCreated();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JobBalance"/> class.
    /// For internal use only.
    /// </summary>
    /// <param name="lazyLoader">The lazy loader.</param>
    /// <param name="loadInvoker">The load invoker.</param>
    public JobBalance(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }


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
        // Byte arrays compare by reference here, so assigning a new array with equal contents
        // still counts as a change.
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
    [Column("OpeningBalance")]
    public decimal OpeningBalance
    {
      get
      {
        return _OpeningBalance;
      }
      set
      {
        if (_OpeningBalance != value)
        {
          try
          {
            // SqlDecimal.ConvertToPrecScale throws when the value does not fit 19 digits with 6
            // after the point, for example 12345678901234.5 has 14 integer digits against the 13
            // allowed; that failure is rethrown as DecimalTruncated before any field or event is
            // touched.
            SqlDecimal sqlDecimal = new SqlDecimal(value);
            SqlDecimal.ConvertToPrecScale(sqlDecimal, 19, 6);
          }
          catch (Exception ex)
          {
            throw new HuxleyDataException(ExceptionCodes.DecimalTruncated, ex);
          }
          SendPropertyChanging();
          _OpeningBalance = value;
          SendPropertyChanged("OpeningBalance");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// Mapped Field, For internal use only.
    /// </summary>
    [MappedAttribute]
    [Column("CurrentBalance")]
    public decimal CurrentBalance
    {
      get
      {
        return _CurrentBalance;
      }
      set
      {
        if (_CurrentBalance != value)
        {
          try
          {
            // Same 19,6 range check as OpeningBalance; an out-of-range value leaves CurrentBalance
            // and its events untouched.
            SqlDecimal sqlDecimal = new SqlDecimal(value);
            SqlDecimal.ConvertToPrecScale(sqlDecimal, 19, 6);
          }
          catch (Exception ex)
          {
            throw new HuxleyDataException(ExceptionCodes.DecimalTruncated, ex);
          }
          SendPropertyChanging();
          _CurrentBalance = value;
          SendPropertyChanged("CurrentBalance");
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
            // The foreign key is written straight to the field, bypassing the AccountId setter, so
            // no AccountId change event fires; the id is the account's RealId, 0 when the account
            // is not yet saved.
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
            // The field is cleared before removing from the old job's collection so that, if that
            // collection calls back into this setter, the reference check sees no job and does not
            // remove again.
            _Job = default(Job);
            value1.JobBalance.Remove(this);
          }
          _Job = value;
          if (value != null)
          {
            // Adding to the new job's collection and copying its id keeps both ends of the link
            // and JobId in step; JobId is set by field, so only a Job change event is raised.
            value.JobBalance.Add(this);
            _JobId = ((IEntityServices)value).RealId;
          }
          else
          {
            // Detaching from a job leaves JobId at 0 rather than the previous job's id.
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
      // Services already set, for example by the lazy-loading constructor, are kept; only missing
      // ones are taken from the factories, and each factory runs only when needed.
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
      // After clearing, navigation getters no longer load and setters no longer force change
      // detection.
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
      // Only the field is reset, with no change events, so a saved copy can be inserted as a new
      // row.
      this._RecordID = 0;
    }

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="JobBalance"/> class.
    /// Use this constructor if you wish to create a new instance while setting the Key Core Properties for the object. 
    /// All Non-key Fields will be initialised to their Default Values, and Dynamic Link Core Properties will not be set.
    /// This is the preferred way to create new instances of the entity in your code.
    /// </summary>
    /// <param name="jobId">Initial value of the <see cref="JobId"/> property.</param>
    /// <param name="accountId">Initial value of the <see cref="AccountId"/> property.</param>
    public JobBalance(int jobId, int accountId)
      : this()
    {
      // Keys go through the property setters, so change events fire and detection is forced when
      // services are present.
      this.JobId = jobId;
      this.AccountId = accountId;
    }

    /// <summary>
    /// Returns the immutable business key of this instance.
    /// This key is invariant between  all instances of the same persistent data entity.
    /// </summary>
    /// <returns>An instance of JobBalanceKey containing the unique identifier of this instance.</returns>
    public JobBalanceKey GetKey()
    {
      // The key is built from JobId and AccountId, not RecordID, so a copy with the same job and
      // account has the same key.
      return new JobBalanceKey(this.JobId, this.AccountId);
    }
    #region Cloning

    /// <summary>
    /// Initializes a new instance of the <see cref="JobBalance"/> class.
    /// Use this clone constructor if you wish to create a new instance as a copy of an existing entity. 
    /// All fields will be copied from the source object, and Dynamic Link Core Properties in the new instance will not be set.
    /// Calling Save() or SaveChanges() will then insert a new row in the database, rather then updating the (source) existing row.
    /// </summary>
    /// <param name="source">A JobBalance object to copy.</param>
    protected JobBalance(JobBalance source) : this()
    {
      // Navigation properties are not copied, so the copy is not in any job's JobBalance
      // collection.
      Copy(source);
    }

    /// <summary>
    /// Copies the contents of a JobBalance
    /// </summary>
    /// <param name="other">The source to copy.</param>
    protected void Copy(JobBalance other)
    {
      this.CopyEntity(other);
    }

    /// <summary>
    /// Provides a means to create a copy of this instance. 
    /// All scalar properties of the new instance will be initialised to the value of the same property of the source instance. 
    /// This includes the value for the primary key.
    /// All dynamic link core properties (one-valued and many-valued) are not initialised, and hence null.
    /// </summary>
    /// <returns>A <see cref="JobBalance"/> that may be used to insert a new record into the underlying database.</returns>
    public ISAPIJobBalance Clone()
    {
      return new JobBalance(this);
    }

    #endregion

    #region Other methods

    public void AddToCurrentBalance(decimal value)
    {
      // Goes through the CurrentBalance setter, so a sum outside 19,6 throws DecimalTruncated and
      // leaves the balance unchanged.
      CurrentBalance += value;
    }
    #endregion
    #region Domain Object

    public override int Id => RecordID;

    #endregion
  }

}

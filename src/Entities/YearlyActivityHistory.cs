/*
 * Persisted row of YearlyActivityHistory that links an activity id to a year, keyed by RecordID,
 * with ChangeCtr as the row-version timestamp. Each mapped setter acts only on a real change: it
 * raises PropertyChanging, then PropertyChanged, then asks the attached change-detection service
 * to run. The private Activity navigation lazy loads on read and copies the related entity's id
 * into ActivityId on write. The data layer attaches or removes the loading and change-detection
 * services through the explicit IEntityServices methods.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [Serializable]
  [Table("YearlyActivityHistory")]
  public class YearlyActivityHistory : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
  {
    /// <summary>
    /// One shared instance with an empty name is reused for every PropertyChanging, so listeners
    /// are not told which property is changing.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
    private int _RecordID;
    private byte[] _ChangeCtr;
    private int _ActivityId;
    private int _Year;
    [NonSerialized]
    private Activity _Activity;
    /// <summary>
    /// Services are skipped by serialization, so a deserialized copy has none until SetServices
    /// runs again.
    /// </summary>
    [NonSerialized]
    protected ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;

    /// <summary>
    /// The field: target keeps event subscribers out of the serialized data.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    public YearlyActivityHistory()
    {
      _Activity = null;
    }

    public YearlyActivityHistory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
      : this()
    {
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }

    [Mapped]
    [Key]
    [Column("RecordID")]
    public int RecordID
    {
      get => this._RecordID;
        
      set
      {
        if (this._RecordID != value)
        {
          this.SendPropertyChanging();
          this._RecordID = value;
          this.SendPropertyChanged(nameof (RecordID));
          ((IEntityServices) this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    [Timestamp]
    [Column("ChangeCtr")]
    public byte[] ChangeCtr
    {
      get => this._ChangeCtr;
        
      set
      {
        // Arrays compare by reference here, so assigning a new array with the same bytes still
        // counts as a change.
        if ((this._ChangeCtr != value))
        {
          this.SendPropertyChanging();
          this._ChangeCtr = value;
          this.SendPropertyChanged(nameof (ChangeCtr));
          ((IEntityServices) this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    [Column("ActivityId")]
    public int ActivityId
    {
      get => this._ActivityId;
        
      set
      {
        if (this._ActivityId != value)
        {
          this.SendPropertyChanging();
          this._ActivityId = value;
          this.SendPropertyChanged(nameof (ActivityId));
          ((IEntityServices) this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    [Column("Year")]
    public int Year
    {
      get => this._Year;
        
      set
      {
        if (this._Year != value)
        {
          this.SendPropertyChanging();
          this._Year = value;
          this.SendPropertyChanged(nameof (Year));
          ((IEntityServices) this).ForceDetectChanges();
        }
      }
    }

    [Mapped]
    private Activity Activity
    {
      get
      {
        // The loader fills _Activity before the invoker is handed it and the field is returned.
        this._LazyLoader?.Load((object) this, nameof (Activity));
        this._LoadInvoker?.Invoke((object) this._Activity);
        return this._Activity;
      }
      set
      {
        if (this._Activity != value)
        {
          this.SendPropertyChanging();
          this._Activity = value;
          this.SendPropertyChanged(nameof (Activity));
          // Keeps ActivityId in step with the related entity, using 0 for null, by writing the
          // field without an ActivityId notification.
          if (value != null)
            this._ActivityId = ((IEntityServices) value).RealId;
          else
            this._ActivityId = 0;
          ((IEntityServices) this).ForceDetectChanges();
        }
      }
    }

    /// <summary>
    /// RealId reads the raw key field and triggers no notification.
    /// </summary>
    int IEntityServices.RealId => this._RecordID;

    protected virtual void SendPropertyChanging()
    {
      if (this.PropertyChanging == null)
        return;
      this.PropertyChanging((object) this, YearlyActivityHistory.emptyChangingEventArgs);
    }

    protected virtual void SendPropertyChanged(string propertyName)
    {
      if (this.PropertyChanged == null)
        return;
      this.PropertyChanged((object) this, new PropertyChangedEventArgs(propertyName));
    }

    void IEntityServices.SetServices(
      Func<ILazyLoader> lazyLoader,
      Func<ILoadInvoker> loadInvoker,
      Func<IForceDetectChanges> forceDetectChanges)
    {
      // Only services that are still null get filled, so only their factories are called; services
      // already present are kept.
      if (this._LazyLoader == null)
        this._LazyLoader = lazyLoader();
      if (this._LoadInvoker == null)
        this._LoadInvoker = loadInvoker();
      if (this._ForceDetectChanges != null)
        return;
      this._ForceDetectChanges = forceDetectChanges();
    }

    /// <summary>
    /// After clearing, ForceDetectChanges does nothing and the Activity getter no longer lazy
    /// loads.
    /// </summary>
    void IEntityServices.ClearServices()
    {
      this._LazyLoader = (ILazyLoader) null;
      this._LoadInvoker = (ILoadInvoker) null;
      this._ForceDetectChanges = (IForceDetectChanges) null;
    }

    void IEntityServices.ForceDetectChanges()
    {
      if (this._ForceDetectChanges == null)
        return;
      this._ForceDetectChanges.ForceDetectChanges();
    }

    void IEntityServices.ResetEntityId()
    {
      // Zeroes the key directly, with no change notification or change detection.
      _RecordID = 0;
    }
  }
}

/*
 * Entity row linking one employee payment financial line to one job, with an optional amount and a
 * reimbursed flag. Each scalar setter does nothing when the value is unchanged; otherwise it
 * raises PropertyChanging, stores the value, raises PropertyChanged with the property name and
 * asks the injected change-detection service to run. The two navigation properties load their
 * target through the injected lazy loader and keep both ends of the association in step: they
 * remove this entity from the old parent's collection, add it to the new one and copy the parent's
 * RealId into the matching foreign-key field. Services come from the second constructor or from
 * SetServices and are dropped by ClearServices; while they are null, loading and change detection
 * are skipped. Clone builds a copy through CopyEntity, and the Duplicate path also resets RecordID
 * to 0.
 */
using System;
using System.ComponentModel;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
  
  
  /// <summary>
  /// Metadata: Entity EmployeePaymentEventFinancialLineJobAllocation.
  /// </summary>
  /// <remarks>
  /// TransientToDB:No
  /// </remarks>
  [global::System.Serializable]
  [Table("EmployeePaymentEventFinancialLineJobAllocation")]
  public class EmployeePaymentEventFinancialLineJobAllocation : DatabaseEntityBase, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<EmployeePaymentEventFinancialLineJobAllocation>
  {
    /// <summary>
    /// Primary key backing field; IEntityServices.RealId returns it and ResetEntityId sets it to 0
    /// without raising events.
    /// </summary>
    private int _RecordID;
    /// <summary>
    /// Row-version token; the setter compares byte arrays by reference, so assigning a new array
    /// with identical bytes still counts as a change and raises both events.
    /// </summary>
    private byte[] _ChangeCtr;
    /// <summary>
    /// Foreign key to the financial line; the EmployeePaymentEventLine setter also writes this
    /// field directly, with the parent's RealId or 0, without raising events for this property.
    /// </summary>
    private int _EmployeePaymentLineId;
    private int _JobId;
    /// <summary>
    /// Null means no amount; a non-null value must fit SQL decimal(19,6) or the setter throws.
    /// </summary>
    private decimal? _Amount;
    private bool _IsReimbursed;
    /// <summary>
    /// Cached navigation targets; they are filled by the lazy loader or by the navigation setters,
    /// and the constructor starts both as null.
    /// </summary>
    private EmployeePaymentEventFinancialLine _EmployeePaymentEventLine;
    private Job _Job;

    /// <summary>
    /// Services are not serialized, so a deserialized instance has none until SetServices runs.
    /// </summary>
    [NonSerialized]
    protected ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;
    
    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Builds an entity with no services, so until SetServices is called the navigation getters
    /// return only what is already cached and ForceDetectChanges does nothing.
    /// </summary>
    public EmployeePaymentEventFinancialLineJobAllocation()
    {
      this._EmployeePaymentEventLine = null;
      this._Job = null;
    }

    /// <summary>
    /// Takes the loader and invoker only; _ForceDetectChanges stays null here and can still be
    /// filled later by SetServices.
    /// </summary>
    public EmployeePaymentEventFinancialLineJobAllocation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this()
    {
      this._LazyLoader = lazyLoader;
      this._LoadInvoker = loadInvoker;
    }
			
    /// <summary>
    ///  Metadata: Property RecordID.
    /// </summary>
    [Mapped]
    [Key]
    [Column("RecordID")]
    public int RecordID
    {
      get { return this._RecordID; }
      set
      {
        // Skipping equal values keeps redundant assignments from raising events or triggering
        // change detection.
        if (this._RecordID != value)
        {
          // Changing is raised before the store and Changed after it, so listeners see the old
          // value and then the new one.
          this.SendPropertyChanging();
          this._RecordID = value;
          this.SendPropertyChanged("RecordID");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    /// <summary>
    ///  Metadata: Property ChangeCtr.
    /// </summary>
    /// <remarks>
    /// Concurrency Std::ChangeCtrIdNoDirty[IdConcurrencyType]
    /// </remarks>
    [Mapped]
    [Timestamp]
    [Column("ChangeCtr")]
    public byte[] ChangeCtr
    {
      get { return this._ChangeCtr; }
      set
      {
        // Reference comparison: the same array instance is skipped, but any other array instance
        // counts as different.
        if (this._ChangeCtr != value)
        {
          this.SendPropertyChanging();
          this._ChangeCtr = value;
          this.SendPropertyChanged("ChangeCtr");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    /// <summary>
    ///  Metadata: Property EmployeePaymentLineId.
    /// </summary>
    [Mapped]
    [Column("EmployeePaymentLineId")]
    public int EmployeePaymentLineId
    {
      get { return this._EmployeePaymentLineId; }
      set
      {
        if (this._EmployeePaymentLineId != value)
        {
          this.SendPropertyChanging();
          this._EmployeePaymentLineId = value;
          this.SendPropertyChanged("EmployeePaymentLineId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    /// <summary>
    ///  Metadata: Property JobId.
    /// </summary>
    [Mapped]
    [Column("JobId")]
    public int JobId
    {
      get { return this._JobId; }
      set
      {
        if (this._JobId != value)
        {
          this.SendPropertyChanging();
          this._JobId = value;
          this.SendPropertyChanged("JobId");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    /// <summary>
    ///  Metadata: Property Amount.
    /// </summary>
    [Mapped]
    [Column("Amount")]
    public decimal? Amount
    {
      get { return this._Amount; }
      set
      {
        // Nullable comparison, so null to null is skipped and null to 0 counts as a change.
        if (this._Amount != value)
        {
          // Null needs no range check and is stored directly.
          if (value.HasValue)
          {
            try
            {
              // The converted result is discarded; the call only checks that the value fits 19
              // digits with 6 after the point, so anything needing more than 13 digits before the
              // point (for example 10000000000000, which has 14) makes it throw.
              System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((decimal)value), 19, 6);
            }
            catch (Exception e)
            {
              // Any conversion failure becomes HuxleyDataException with code I10012 and the
              // original as inner exception; the field and events are left untouched.
              throw new HuxleyDataException(ExceptionCodes.I10012, e);
            }
          }
         

          this.SendPropertyChanging();
          this._Amount = value;
          this.SendPropertyChanged("Amount");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    /// <summary>
    ///  Metadata: Property IsReimbursed.
    /// </summary>
    [Mapped]
    [Column("IsReimbursed")]
    public bool IsReimbursed
    {
      get { return this._IsReimbursed; }
      set
      {
        if (this._IsReimbursed != value)
        {
          this.SendPropertyChanging();
          this._IsReimbursed = value;
          this.SendPropertyChanged("IsReimbursed");
          ((IEntityServices)this).ForceDetectChanges();
        }
      }
    }
    /// <summary>
    /// Metadata: Relationship 1:m EmployeePaymentEventFinancialLineJobAllocation -> EmployeePaymentEventFinancialLine.
    /// </summary>
    [Mapped]
    public EmployeePaymentEventFinancialLine EmployeePaymentEventLine
    {
      get
      {
        // The name passed to Load must match this property's name, because the loader resolves the
        // navigation by that string.
        if (this._LazyLoader != null)
        {
          this._LazyLoader.Load(this, "EmployeePaymentEventLine");
        }
        if(this._LoadInvoker != null)
        {
          // The invoker receives whatever is cached after loading, which can still be null.
          this._LoadInvoker.Invoke(this._EmployeePaymentEventLine);
        }
        return this._EmployeePaymentEventLine;
      }
      set
      {
        // The old parent is captured first because the field is overwritten before the new value
        // is assigned.
        EmployeePaymentEventFinancialLine previous = this._EmployeePaymentEventLine;
        if (previous != value)
        {
          this.SendPropertyChanging();
          //actions when OLD value is unassigned
          if(previous != null)
          {
            // The field is cleared before Remove runs, so during the removal this entity no longer
            // points at the old parent.
            this._EmployeePaymentEventLine = null;
            previous.EmployeePaymentEventFinancialLineJobAllocation.Remove(this);
          }
          //assign
          this._EmployeePaymentEventLine = value;
          if(value != null)
          {
            // Adding to the new parent's collection keeps the inverse side consistent, then the
            // parent's RealId is copied into the foreign key; no PropertyChanged is raised for
            // EmployeePaymentLineId.
            value.EmployeePaymentEventFinancialLineJobAllocation.Add(this);
            this._EmployeePaymentLineId = ((IEntityServices)value).RealId;
          }
          else
          {
            // Detaching from any parent resets the foreign key to 0.
            this._EmployeePaymentLineId = default(int);
          }

          this.SendPropertyChanged("EmployeePaymentEventLine");
          ((IEntityServices)this).ForceDetectChanges();
        }
      } 
    }
    /// <summary>
    /// Metadata: Relationship 1:m EmployeePaymentEventFinancialLineJobAllocation -> Job.
    /// </summary>
    [Mapped]
    public Job Job
    {
      get
      {
        if (this._LazyLoader != null)
        {
          this._LazyLoader.Load(this, "Job");
        }
        if(this._LoadInvoker != null)
        {
          this._LoadInvoker.Invoke(this._Job);
        }
        return this._Job;
      }
      set
      {
        // Same sequence as EmployeePaymentEventLine: unlink from the old job's collection, link
        // into the new one, then set JobId from the job's RealId, or to 0 when the value is null.
        Job previous = this._Job;
        if (previous != value)
        {
          this.SendPropertyChanging();
          //actions when OLD value is unassigned
          if(previous != null)
          {
            this._Job = null;
            previous.EmployeePaymentEventFinancialLineJobAllocation.Remove(this);
          }
          //assign
          this._Job = value;
          if(value != null)
          {
            value.EmployeePaymentEventFinancialLineJobAllocation.Add(this);
            this._JobId = ((IEntityServices)value).RealId;
          }
          else
          {
            this._JobId = default(int);
          }

          this.SendPropertyChanged("Job");
          ((IEntityServices)this).ForceDetectChanges();
        }
      } 
    }
#region Core	
    
    /// <summary>
    /// INotifyObjectChanging notification method
    /// </summary>
    protected virtual void SendPropertyChanging()
    {
      // With no subscribers nothing is raised, so the shared args object is not even used.
      if(this.PropertyChanging != null)
      {
        // One static args instance with an empty property name is reused for every property, so
        // Changing handlers cannot tell which property is about to change.
        this.PropertyChanging(this, emptyChangingEventArgs);
      }
    }
    /// <summary>
    /// INotifyObjectChanged notification method
    /// </summary>
    /// <param name="propertyName">
    /// The name of the modified property
    /// </param>
    protected virtual void SendPropertyChanged(string propertyName)
    {
      if(this.PropertyChanged != null)
      {
        // Changed, unlike Changing, carries the actual property name and builds fresh args on each
        // call.
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    // ----- services ------
    void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, 
    Func<IForceDetectChanges> forceDetectChanges)
    {
      // Only null services are filled, so services passed to the constructor are kept and each
      // factory is invoked only when its slot is empty.
      if(this._LazyLoader == null)
      {
        this._LazyLoader = lazyLoader();
      }
      if(this._LoadInvoker == null)
      {
        this._LoadInvoker = loadInvoker();
      }
      if(this._ForceDetectChanges == null)
      {
        this._ForceDetectChanges = forceDetectChanges();
      }
    }

    /// <summary>
    /// After clearing, getters stop loading and setters stop triggering change detection until
    /// SetServices runs again.
    /// </summary>
    void IEntityServices.ClearServices()
    {
      this._LazyLoader = null;
      this._LoadInvoker = null;
      this._ForceDetectChanges = null;
    }
    
    /// <summary>
    /// A no-op when no change-detection service is attached, which is why every setter can call it
    /// unconditionally.
    /// </summary>
    void IEntityServices.ForceDetectChanges()
    {
      if(this._ForceDetectChanges != null)
      {
        this._ForceDetectChanges.ForceDetectChanges();
      }
    }
    
    /// <summary>
    /// Writes the field directly, so no events or change detection accompany the reset.
    /// </summary>
    void IEntityServices.ResetEntityId()
    {
      this._RecordID = 0;
    }

    int IEntityServices.RealId
    {
      // Read by other entities' navigation setters to fill their foreign keys with this entity's
      // key.
      get { return this._RecordID; }
    }


    // ----- /services ------
	

	    /// <summary>
    /// Empty INotifyObjectChanged.Changing event arguments
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	
    #endregion
    /// <summary>
    /// Initializes a new instance of the <see cref="EmployeePaymentEventFinancialLineJobAllocation"/> class.
    /// </summary>
    /// <param name="source">The source EmployeePaymentEventFinancialLineJobAllocation entity.</param>
    protected EmployeePaymentEventFinancialLineJobAllocation(
    EmployeePaymentEventFinancialLineJobAllocation source)
    : this(source, false)
    {
    }
				
    /// <summary>
    /// Initializes a new instance of the <see cref="EmployeePaymentEventFinancialLineJobAllocation"/> class.
    /// </summary>
    /// <param name="source">The source EmployeePaymentEventFinancialLineJobAllocation entity.</param>
	/// <param name="duplicateItem">whether it's for duplicated item.</param>
    protected EmployeePaymentEventFinancialLineJobAllocation(
    EmployeePaymentEventFinancialLineJobAllocation source, bool duplicateItem)
    : this()
    {
      // true takes the Duplicate path (copy, then key reset); false is a plain Copy.
      if (duplicateItem)
      {
        this.Duplicate(source);
      }
      else
      {
        this.Copy(source);
      }
    }
    /// <summary>
    /// Copys the specified source. Copy and Duplicate are separated
	/// is for clone DuplicateItem
    /// </summary>
    /// <param name="other">The EmployeePaymentEventFinancialLineJobAllocation entity clone from.</param>
    protected void Copy(
    EmployeePaymentEventFinancialLineJobAllocation other)
    {
			this.CopyEntity(other);
	}
    /// <summary>
    /// Copys the specified source. Duplicate properties of the other instance with
	/// the concrete type of this - any field that do not exist in the other instance are not duplicated.
    /// </summary>
    /// <param name="other">The other instance of EmployeePaymentEventFinancialLineJobAllocation to be duplicated from.</param>
	protected void Duplicate(EmployeePaymentEventFinancialLineJobAllocation other)
	{
		// The key is zeroed after the copy so the duplicate does not carry the source's RecordID;
		// going through the setter, a source key of 0 is skipped as unchanged.
		this.CopyEntity(other);
		this.RecordID = 0;
    }
	
    /// <summary>
    /// Clones the EmployeePaymentEventFinancialLineJobAllocation entity
    /// </summary>
    /// <returns>A clone of the EmployeePaymentEventFinancialLineJobAllocation entity</returns>
    public EmployeePaymentEventFinancialLineJobAllocation Clone()
    {
      // Clone takes the Copy path, not Duplicate, so RecordID is not reset here.
      return new EmployeePaymentEventFinancialLineJobAllocation(this);
    }
  }
}

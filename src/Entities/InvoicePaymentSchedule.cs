/*
 * Holds one installment row of an invoice payment schedule, mapped to the InvoicePaymentSchedule
 * table, with its amounts, due date, type, status and the sale event it belongs to. Each mapped
 * setter acts only when the value really changes: it raises PropertyChanging, stores the value,
 * raises PropertyChanged and then asks the injected change-detection service to rescan. Lazy
 * loading, load callbacks and change detection come from services injected through the constructor
 * or IEntityServices.SetServices, and do nothing while unset. CreateFromDynamic builds instances
 * from loosely typed rows by writing backing fields directly, so it raises no events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  [Serializable]
  [Table("InvoicePaymentSchedule")]
  public class InvoicePaymentSchedule : BusinessObject, IBusinessEntity, ISAPIInvoicePaymentSchedule
  {
    private int _RecordID;
    [Key()]
    [Column("RecordID")]
    [Mapped()]
    public int RecordID
    {
    	get { return this._RecordID; }
    	set
    	{
    		// Every mapped setter follows this pattern, so assigning the current value raises no
    		// events and triggers no change detection.
    		if(this._RecordID != value)
    		{
    			SendPropertyChanging();
    			this._RecordID = value;
    			SendPropertyChanged(nameof(RecordID));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private byte[] _ChangeCtr;
    /// <summary>
    /// The Timestamp attribute makes this column the Entity Framework concurrency token for the
    /// row.
    /// </summary>
    [Timestamp()]
    [Column("ChangeCtr")]
    [Mapped()]
    public byte[] ChangeCtr
    {
    	get { return this._ChangeCtr; }
    	set
    	{
    		// Arrays are compared by reference, so a new array with identical bytes still counts
    		// as a change.
    		if(this._ChangeCtr != value)
    		{
    			SendPropertyChanging();
    			this._ChangeCtr = value;
    			SendPropertyChanged(nameof(ChangeCtr));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private int _BusinessEventId;
    [Column("BusinessEventId")]
    [Mapped()]
    public int BusinessEventId
    {
    	get { return this._BusinessEventId; }
    	set
    	{
    		if(this._BusinessEventId != value)
    		{
    			SendPropertyChanging();
    			this._BusinessEventId = value;
    			SendPropertyChanged(nameof(BusinessEventId));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private int _InstallmentNumber;
    [Column("InstallmentNumber")]
    [Mapped()]
    public int InstallmentNumber
    {
    	get { return this._InstallmentNumber; }
    	set
    	{
    		if(this._InstallmentNumber != value)
    		{
    			SendPropertyChanging();
    			this._InstallmentNumber = value;
    			SendPropertyChanged(nameof(InstallmentNumber));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private int _PaymentType;
    [Column("PaymentType")]
    [Mapped()]
    public int PaymentType
    {
    	get { return this._PaymentType; }
    	set
    	{
    		if(this._PaymentType != value)
    		{
    			SendPropertyChanging();
    			this._PaymentType = value;
    			SendPropertyChanged(nameof(PaymentType));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private decimal _ReceivableAmount;
    [Column("ReceivableAmount")]
    [Mapped()]
    public decimal ReceivableAmount
    {
    	get { return this._ReceivableAmount; }
    	set
    	{
    		if(this._ReceivableAmount != value)
    		{
    			HuxleyDataException convertException = null;
    			try
    			{
    				// The result is discarded; the call only checks that the value fits
    				// decimal(19,6), which leaves 13 digits before the point. A 14-digit integer
    				// part such as 12345678901234 fails here, and the stored value stays
    				// unchanged.
    				System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), (System.Byte)19, (System.Byte)6);
    			}
    			catch(Exception e)
    			{
    				// The conversion error is wrapped as a data validation error with the original
    				// exception inside it, and is thrown before any event is raised.
    				convertException = new HuxleyDataException(ExceptionCodes.DataValidationException, e);
    			}
    			if(convertException != null)
    			{
    				throw convertException;
    			}
    			SendPropertyChanging();
    			this._ReceivableAmount = value;
    			SendPropertyChanged(nameof(ReceivableAmount));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private decimal _ReceivedAmount;
    [Column("ReceivedAmount")]
    [Mapped()]
    public decimal ReceivedAmount
    {
    	get { return this._ReceivedAmount; }
    	set
    	{
    		if(this._ReceivedAmount != value)
    		{
    			HuxleyDataException convertException = null;
    			try
    			{
    				System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), (System.Byte)19, (System.Byte)6);
    			}
    			catch(Exception e)
    			{
    				convertException = new HuxleyDataException(ExceptionCodes.DataValidationException, e);
    			}
    			if(convertException != null)
    			{
    				throw convertException;
    			}
    			SendPropertyChanging();
    			this._ReceivedAmount = value;
    			SendPropertyChanged(nameof(ReceivedAmount));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private DateTime? _DueDate;
    [Column("DueDate", TypeName="datetime")]
    [Mapped()]
    public DateTime? DueDate
    {
    	get { return this._DueDate; }
    	set
    	{
    		if(this._DueDate != value)
    		{
    			// Null is accepted, so a due date can be cleared.
    			if(value != null)
    			{
    				// SQL datetime covers a narrower range than DateTime, so default(DateTime)
    				// falls below the lower bound and is rejected.
    				if(value.Value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value.Value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
    				{
    					throw new HuxleyDataException(ExceptionCodes.DataValidationException, "Invalid Date", value);
    				}
    			}
    			SendPropertyChanging();
    			this._DueDate = value;
    			SendPropertyChanged(nameof(DueDate));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private int _DueType;
    [Column("DueType")]
    [Mapped()]
    public int DueType
    {
    	get { return this._DueType; }
    	set
    	{
    		if(this._DueType != value)
    		{
    			SendPropertyChanging();
    			this._DueType = value;
    			SendPropertyChanged(nameof(DueType));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private int _Status;
    [Column("Status")]
    [Mapped()]
    public int Status
    {
    	get { return this._Status; }
    	set
    	{
    		if(this._Status != value)
    		{
    			SendPropertyChanging();
    			this._Status = value;
    			SendPropertyChanged(nameof(Status));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private string _Description;
    [Column("Description")]
    [Mapped()]
    [StringLength(255)]
    public string Description
    {
    	get { return this._Description; }
    	set
    	{
    		if(this._Description != value)
    		{
    			SendPropertyChanging();
    			this._Description = value;
    			SendPropertyChanged(nameof(Description));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    private SaleEvent _SaleEvent;
    [Mapped()]
    public SaleEvent SaleEvent
    {
    	get
    	{
    		// Each read first asks the lazy loader to fill the reference and then passes the
    		// current value to the load invoker; both calls are skipped while those services are
    		// null.
    		_LazyLoader?.Load(this, nameof(SaleEvent));
    		_LoadInvoker?.Invoke(this._SaleEvent);
    		return this._SaleEvent;
    	}
    	set
    	{
    		var previousValue = this._SaleEvent;
    		// Only a different instance counts as a change; reassigning the same event object does
    		// nothing.
    		if(!ReferenceEquals(previousValue, value))
    		{
    			SendPropertyChanging();
    			if(previousValue != null)
    			{
    				// The field is cleared before the old event's collection is updated, so this
    				// entity no longer points at that event while it is removed.
    				this._SaleEvent = null;
    				previousValue.InvoicePaymentSchedule.Remove(this);
    			}
    			this._SaleEvent = value;
    			if(value != null)
    			{
    				value.InvoicePaymentSchedule.Add(this);
    				// The foreign key is written to the backing field, so BusinessEventId raises
    				// no notification of its own; only the SaleEvent notification is sent.
    				this._BusinessEventId = ((IEntityServices)value).RealId;
    			}
    			else
    			{
    				this._BusinessEventId = 0;
    			}
    			SendPropertyChanged(nameof(SaleEvent));
    			((IEntityServices)this).ForceDetectChanges();
    		}
    	}
    }

    [NonSerialized]
    protected ILazyLoader _LazyLoader;
    [NonSerialized]
    protected ILoadInvoker _LoadInvoker;
    [NonSerialized]
    protected IForceDetectChanges _ForceDetectChanges;

    /// <summary>
    /// One shared instance with an empty property name is used for every PropertyChanging event, so
    /// handlers cannot tell from it which property is changing.
    /// </summary>
    private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
    [field: NonSerialized]
    public event PropertyChangingEventHandler PropertyChanging;
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void SendPropertyChanging()
    {
    	if(this.PropertyChanging != null)
    	{
    		this.PropertyChanging(this, emptyChangingEventArgs);
    	}
    }

    protected virtual void SendPropertyChanged(String propertyName)
    {
    	if(this.PropertyChanged != null)
    	{
    		this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    	}
    }

    /// <summary>
    /// Each factory is invoked only when its service is still null, so services that are already
    /// set, including those passed to the constructor, are kept.
    /// </summary>
    void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
    {
    	if(this._LazyLoader == null)
    	{
    		this._LazyLoader = lazyLoader.Invoke();
    	}
    	if(this._LoadInvoker == null)
    	{
    		this._LoadInvoker = loadInvoker.Invoke();
    	}
    	if(this._ForceDetectChanges == null)
    	{
    		this._ForceDetectChanges = forceDetectChanges.Invoke();
    	}
    }

    void IEntityServices.ClearServices()
    {
    	// Once these are cleared, lazy loading and change detection stop working until SetServices
    	// is called again.
    	this._LazyLoader = null;
    	this._LoadInvoker = null;
    	this._ForceDetectChanges = null;
    }

    void IEntityServices.ForceDetectChanges()
    {
    	if(this._ForceDetectChanges != null)
    	{
    		this._ForceDetectChanges.ForceDetectChanges();
    	}
    }

    int IEntityServices.RealId
    {
    	// The backing field is read directly, so this can never trigger lazy loading.
    	get { return this._RecordID; }
    }

    void IEntityServices.ResetEntityId()
    {
    	// The key is reset without any change notification or change detection.
    	this._RecordID = 0;
    }

    private void OnCreated()
    {
    	// Every PropertyChanged raised by the setters therefore also reaches
    	// OnPropertyChangedEvent.
    	this.PropertyChanged += this.OnPropertyChangedEvent;
    }

    public InvoicePaymentSchedule()
    {
    	this._SaleEvent = null;
    	OnCreated();
    }

    /// <summary>
    /// Only the loader and invoker are set here; change detection stays off until SetServices
    /// supplies it.
    /// </summary>
    public InvoicePaymentSchedule(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
    {
    	this._LazyLoader = lazyLoader;
    	this._LoadInvoker = loadInvoker;
    }

    protected InvoicePaymentSchedule(InvoicePaymentSchedule source) : this()
    {
    	// The copying is done by CopyEntity; this constructor itself sets no services on the copy.
    	Copy(source);
    }

    public override int Id
    {
    	get { return RecordID; }
    }

    public ISAPIInvoicePaymentSchedule Clone()
    {
    	return new InvoicePaymentSchedule(this);
    }

    /// <summary>
    /// Both accessors go through BusinessEventId, so the value raises events but leaves the
    /// SaleEvent reference unchanged.
    /// </summary>
    public int SaleEventId
    {
    	get
    	{
    		return this.BusinessEventId;
    	}
    	set
    	{
    		this.BusinessEventId = value;
    	}
    }

    protected void Copy(InvoicePaymentSchedule source)
    {
    	CopyEntity(source);
    }

    /// <summary>
    /// Builds an entity from a dynamic row and attaches the given event without adding the entity
    /// to that event's InvoicePaymentSchedule collection.
    /// </summary>
    internal static InvoicePaymentSchedule CreateFromDynamic(dynamic schedule, SaleEvent saleEvent)
    {
    	InvoicePaymentSchedule invoicePaymentSchedule = new InvoicePaymentSchedule();

    	// ignore invalid rows
    	if(schedule.RecordID == null)
    	{
    		// A row without a key yields null, so callers must skip null results.
    		return null;
    	}

    	// The backing fields are assigned directly, so no events or change detection fire. A null
    	// in a non-nullable column such as DueType fails at run time.
    	invoicePaymentSchedule._RecordID = schedule.RecordID;
    	invoicePaymentSchedule._ChangeCtr = schedule.ChangeCtr;
    	invoicePaymentSchedule._BusinessEventId = schedule.BusinessEventId;
    	invoicePaymentSchedule._InstallmentNumber = schedule.InstallmentNumber;
    	invoicePaymentSchedule._PaymentType = schedule.PaymentType;
    	invoicePaymentSchedule._ReceivableAmount = schedule.ReceivableAmount;
    	invoicePaymentSchedule._ReceivedAmount = schedule.ReceivedAmount;
    	invoicePaymentSchedule._DueDate = schedule.DueDate;
    	invoicePaymentSchedule._DueType = schedule.DueType;
    	invoicePaymentSchedule._Status = schedule.Status;
    	invoicePaymentSchedule._Description = schedule.Description;
    	invoicePaymentSchedule._SaleEvent = saleEvent;

    	return invoicePaymentSchedule;
    }

    public InvoicePaymentScheduleType Type
    {
    	// The cast accepts any int, so a stored value with no matching enum member still comes
    	// back as that number.
    	get { return (InvoicePaymentScheduleType)this.PaymentType; }
    	set { this.PaymentType = (int)value; }
    }

    public InvoicePaymentScheduleStatus ScheduleStatus
    {
    	get { return (InvoicePaymentScheduleStatus)this.Status; }
    	set { this.Status = (int)value; }
    }
  }
}

/*
 * Maps one row of the TimesheetEntry table: hours, paid hours, a date, notes, and the ids of an
 * employee card, customer card, job and hourly wages payroll category. Setters skip unchanged
 * values, validate where the column needs it, raise PropertyChanging and PropertyChanged, then
 * request change detection. A validation failure throws HuxleyDataException before any event or
 * write. Four private navigations load through the injected services and, when assigned, overwrite
 * their id field with the target's RealId. Clone copies an entry through the protected copy
 * constructor and the base CopyEntity.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
		/// <summary>
		/// Stores a single TimesheetEntry, including a link to Payroll Category for the hours worked.
		/// </summary>
	[Table("TimesheetEntry")]
	[Serializable]
	public class TimesheetEntry: VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPITimesheetEntry, VALNEVIK.Huxley.API.Entities.PayrollAU.ITimesheetEntry, VALNEVIK.Huxley.API.Entities.IEntityUidSupport
{
private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
[field: NonSerialized]
public event PropertyChangingEventHandler PropertyChanging;
[field: NonSerialized]
public event PropertyChangedEventHandler PropertyChanged;
private int _RecordID;
private byte[] _ChangeCtr;
private decimal _Hours;
private DateTime _Date;
private decimal _HoursPaid;
private string _Notes;
private string _StartStopDescription;
private int _EmployeeId;
private int _HourlyWagesPayrollCategoryId;
private Nullable<int> _CustomerId;
private Nullable<int> _JobId;
private Nullable<Guid> _UID;
private DateTime _LastModified;
[NonSerialized]
private Card _Card;
[NonSerialized]
private Card _Employee;
[NonSerialized]
private Job _Job;
[NonSerialized]
private PayrollCategory _PayrollCategory;

		[NonSerialized]
protected ILazyLoader _LazyLoader;
[NonSerialized]
protected ILoadInvoker _LoadInvoker;
[NonSerialized]
protected IForceDetectChanges _ForceDetectChanges;
/// <summary>
/// Every constructor reaches this method, because the others chain to the parameterless one. It
/// gives each instance a new UID and a LastModified from DateUtility.NowForServices, and subscribes
/// OnPropertyChangedEvent so that every SendPropertyChanged also reaches that handler.
/// </summary>
private void OnCreated()
{
			_UID = Guid.NewGuid();
			_LastModified = DateUtility.NowForServices();
			PropertyChanged += OnPropertyChangedEvent;
			}
public TimesheetEntry()
{
			_Card = default(Card);
			_Employee = default(Card);
			_Job = default(Job);
			_PayrollCategory = default(PayrollCategory);
			OnCreated();
		}
/// <summary>
/// Chaining to the parameterless constructor means OnCreated still runs. _ForceDetectChanges is not
/// set here and stays null until SetServices supplies it.
/// </summary>
public TimesheetEntry(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
: this()
{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
			}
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
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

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
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("Hours")]
public decimal Hours
{
get
{
	return _Hours;
			}
set
{
	if (_Hours != value)
	{
		try
		{
			// The converted result is discarded; the call only throws when the value does not fit
			// 19 digits with 6 after the point, that is, more than 13 before it. For example,
			// 10,000,000,000,000 is rejected, while 9,999,999,999,999.5 passes and is stored
			// unrounded. Any failure is rethrown as DataValidationFailed, wrapping the original
			// exception.
			System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);

		}
		catch (Exception e)
		{
			throw new HuxleyDataException(ExceptionCodes.DataValidationFailed, e);
		}
		SendPropertyChanging();
		_Hours = value;
		SendPropertyChanged("Hours");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("Date", TypeName = "datetime")]
public DateTime Date
{
get
{
	return _Date;
			}
set
{
	if (_Date != value)
	{
		// Values outside the SqlDateTime range, which is narrower than DateTime's, are rejected;
		// DateTime.MinValue throws, for instance. The check runs only on a change, so assigning
		// default to a new entry whose Date is still default passes silently.
		if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
		{
			throw new HuxleyDataException(ExceptionCodes.DataValidationFailed, "Invalid Date", new object[] { value });
		}
		SendPropertyChanging();
		_Date = value;
		SendPropertyChanged("Date");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("HoursPaid")]
public decimal HoursPaid
{
get
{
	return _HoursPaid;
			}
set
{
	if (_HoursPaid != value)
	{
		try
		{
			// This is the same 19-digit, 6-decimal fit check as Hours.
			System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);

		}
		catch (Exception e)
		{
			throw new HuxleyDataException(ExceptionCodes.DataValidationFailed, e);
		}
		SendPropertyChanging();
		_HoursPaid = value;
		SendPropertyChanged("HoursPaid");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

/// <summary>
/// StringLength(255) is metadata only; the setter does not check the length, so a longer string is
/// accepted and stored.
/// </summary>
[MappedAttribute]
[StringLength(255)]
[Column("Notes")]
public string Notes
{
get
{
	return _Notes;
			}
set
{
	if (_Notes != value)
	{
		SendPropertyChanging();
		_Notes = value;
		SendPropertyChanged("Notes");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[StringLength(255)]
[Column("StartStopDescription")]
public string StartStopDescription
{
get
{
	return _StartStopDescription;
			}
set
{
	if (_StartStopDescription != value)
	{
		SendPropertyChanging();
		_StartStopDescription = value;
		SendPropertyChanged("StartStopDescription");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("EmployeeId")]
public int EmployeeId
{
get
{
	return _EmployeeId;
			}
set
{
	if (_EmployeeId != value)
	{
		SendPropertyChanging();
		_EmployeeId = value;
		SendPropertyChanged("EmployeeId");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("HourlyWagesPayrollCategoryId")]
public int HourlyWagesPayrollCategoryId
{
get
{
	return _HourlyWagesPayrollCategoryId;
			}
set
{
	if (_HourlyWagesPayrollCategoryId != value)
	{
		SendPropertyChanging();
		_HourlyWagesPayrollCategoryId = value;
		SendPropertyChanged("HourlyWagesPayrollCategoryId");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("CustomerId")]
public Nullable<int> CustomerId
{
get
{
	return _CustomerId;
			}
set
{
	// null and 0 count as different here: both give 0 from GetValueOrDefault, but HasValue
	// differs.
	if (_CustomerId.GetValueOrDefault() != value.GetValueOrDefault() ||
		_CustomerId.HasValue != value.HasValue)
	{
		SendPropertyChanging();
		_CustomerId = value;
		SendPropertyChanged("CustomerId");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("JobId")]
public Nullable<int> JobId
{
get
{
	return _JobId;
			}
set
{
	if (_JobId.GetValueOrDefault() != value.GetValueOrDefault() ||
		_JobId.HasValue != value.HasValue)
	{
		SendPropertyChanging();
		_JobId = value;
		SendPropertyChanged("JobId");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("UID")]
public Nullable<Guid> UID
{
get
{
	return _UID;
			}
set
{
	if (_UID != value)
	{
		SendPropertyChanging();
		_UID = value;
		SendPropertyChanged("UID");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}

[MappedAttribute]
[Column("LastModified", TypeName = "datetime")]
public DateTime LastModified
{
get
{
	return _LastModified;
			}
set
{
	if (_LastModified != value)
	{
		// This is the same range check as Date. OnCreated writes the field directly, so the
		// initial stamp bypasses this check and raises no events.
		if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
		{
			throw new HuxleyDataException(ExceptionCodes.DataValidationFailed, "Invalid Date", new object[] { value });
		}
		SendPropertyChanging();
		_LastModified = value;
		SendPropertyChanged("LastModified");
		((IEntityServices)(this)).ForceDetectChanges();

	}

}
}


[MappedAttribute]
private Card Card
{
get
{
	// The load runs before _Card is read, so the invoker gets the loaded value. With no services
	// attached, the cached field is returned as is.
	if (_LazyLoader != null)
		_LazyLoader.Load(this, "Card");
	
	if (_LoadInvoker != null)
		_LoadInvoker.Invoke(_Card);

	return _Card;
			}
set
{
	if (!ReferenceEquals(_Card, value))
	{
		SendPropertyChanging();
	_Card = value;
	SendPropertyChanged("Card");
		// The Card events fire before the id changes, and the id is written straight to its
		// backing field, so no CustomerId notification is raised. Clearing Card sets CustomerId to
		// null.
		if (value != null)
		{
			this._CustomerId = ((IEntityServices)(value)).RealId;
		}
		else
		{
			this._CustomerId = default(int?);
		}

	((IEntityServices)(this)).ForceDetectChanges();

}
}
}

[MappedAttribute]
private Card Employee
{
get
{
	if (_LazyLoader != null)
		_LazyLoader.Load(this, "Employee");
	
	if (_LoadInvoker != null)
		_LoadInvoker.Invoke(_Employee);

	return _Employee;
			}
set
{
	if (!ReferenceEquals(_Employee, value))
	{
		SendPropertyChanging();
	_Employee = value;
	SendPropertyChanged("Employee");
		if (value != null)
		{
			this._EmployeeId = ((IEntityServices)(value)).RealId;
		}
		else
		{
			// EmployeeId is not nullable, so clearing the Employee navigation stores 0 rather than
			// null.
			this._EmployeeId = default(int);
		}

	((IEntityServices)(this)).ForceDetectChanges();

}
}
}

[MappedAttribute]
private Job Job
{
get
{
	if (_LazyLoader != null)
		_LazyLoader.Load(this, "Job");
	
	if (_LoadInvoker != null)
		_LoadInvoker.Invoke(_Job);

	return _Job;
			}
set
{
	if (!ReferenceEquals(_Job, value))
	{
		SendPropertyChanging();
	_Job = value;
	SendPropertyChanged("Job");
		if (value != null)
		{
			this._JobId = ((IEntityServices)(value)).RealId;
		}
		else
		{
			this._JobId = default(int?);
		}

	((IEntityServices)(this)).ForceDetectChanges();

}
}
}

[MappedAttribute]
private PayrollCategory PayrollCategory
{
get
{
	if (_LazyLoader != null)
		_LazyLoader.Load(this, "PayrollCategory");
	
	if (_LoadInvoker != null)
		_LoadInvoker.Invoke(_PayrollCategory);

	return _PayrollCategory;
			}
set
{
	if (!ReferenceEquals(_PayrollCategory, value))
	{
		SendPropertyChanging();
	_PayrollCategory = value;
	SendPropertyChanged("PayrollCategory");
		if (value != null)
		{
			this._HourlyWagesPayrollCategoryId = ((IEntityServices)(value)).RealId;
		}
		else
		{
			// As with Employee, clearing the navigation stores 0 in the non-nullable category id.
			this._HourlyWagesPayrollCategoryId = default(int);
		}

	((IEntityServices)(this)).ForceDetectChanges();

}
}
}

		#region Plumbing Code

		/// <summary>
		/// <see cref="IEntity.RealId"/>
		/// </summary>
		int IEntityServices.RealId { get { return _RecordID; } }

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}

		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// A factory runs only for an empty slot, so services given to the constructor survive.
			// ClearServices must run first to swap them.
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

		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// <see cref="IEntity.ForceDetectChanges"/>
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		
		}
		
		/// <summary>
		/// <see cref="IEntity.ResetEntityId"/>
		/// </summary>
		/// 
		/// Called by the database to reset the database id for a new insert operation.
		/// 
		void IEntityServices.ResetEntityId()
		{
			// Only the key is zeroed; UID, LastModified and every other field keep their values.
			this._RecordID = default(int);
		}

		#endregion
		/// <summary>
		/// The base class Id reads RecordID, so a key reset by ResetEntityId reads as 0 here too.
		/// </summary>
		public override int Id
		{
			get
			{
				return RecordID;
			}
		}
		/// <summary>
		/// Chaining to the parameterless constructor first leaves the navigations null and lets
		/// OnCreated set a new UID and LastModified and subscribe the handler. Only then does
		/// CopyEntity apply the source. This constructor itself sets none of the three services.
		/// </summary>
		protected TimesheetEntry(TimesheetEntry source)
			: this()
		{
			Copy(source);
		}
		
		protected void Copy(TimesheetEntry other)
		{
			CopyEntity(other);
		}
		
		/// <summary>
		/// Builds the copy through the protected copy constructor and returns it typed as
		/// ISAPITimesheetEntry.
		/// </summary>
		public ISAPITimesheetEntry Clone()
		{
			return new TimesheetEntry(this);
		}
		
		/// <summary>
		/// This plain auto-property has no MappedAttribute, so setting it raises no change events
		/// and does not call ForceDetectChanges.
		/// </summary>
		public bool UseSuppliedUid { get; set; }
		}
}

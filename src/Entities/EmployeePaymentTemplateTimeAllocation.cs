/*
 * Records paid hours for an employee payment template, optionally tied to a timesheet entry and an
 * activity slip through nullable keys. The entity carries its own notification and service
 * plumbing. Each setter compares the values, raises PropertyChanging, stores, raises
 * PropertyChanged and then calls ForceDetectChanges, which does nothing until SetServices has
 * supplied a detector. Navigation getters call the lazy loader and the load invoker before
 * returning the field, and navigation setters derive the matching key from the referenced entity's
 * RealId. The parent template link also updates the template's allocation collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("EmployeePaymentTemplateTimeAllocation")]
	public class EmployeePaymentTemplateTimeAllocation : DatabaseEntityBase, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<EmployeePaymentTemplateTimeAllocation>
	{

		private int _RecordID;

		private byte[] _ChangeCtr;

		private int _EmployeePaymentTemplateId;

		private int? _TimeSheetId;

		private int? _ActivitySlipId;

		private decimal _HoursPaid;

		[NonSerialized]
		private ActivitySlip _ActivitySlip;

		/// <summary>
		/// Unlike the other navigation fields, this one is not marked NonSerialized, so a
		/// serialized allocation carries its parent template with it.
		/// </summary>
		private EmployeePaymentTemplate _EmployeePaymentTemplate;

		[NonSerialized]
		private TimesheetEntry _TimesheetEntry;

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// This one instance is shared by every changing notification from this class, so listeners
		/// always receive an empty property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		public EmployeePaymentTemplateTimeAllocation()
		{
			_ActivitySlip = null;
			_EmployeePaymentTemplate = null;
			_TimesheetEntry = null;
		}

		public EmployeePaymentTemplateTimeAllocation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
					((IEntityServices)this).ForceDetectChanges();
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
				// Byte arrays compare by reference here, so a new array with the same contents
				// still counts as a change and raises notifications.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("EmployeePaymentTemplateId")]
		public int EmployeePaymentTemplateId
		{
			get
			{
				return _EmployeePaymentTemplateId;
			}
			set
			{
				if (_EmployeePaymentTemplateId != value)
				{
					SendPropertyChanging();
					_EmployeePaymentTemplateId = value;
					SendPropertyChanged("EmployeePaymentTemplateId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("TimeSheetId")]
		public int? TimeSheetId
		{
			get
			{
				return _TimeSheetId;
			}
			set
			{
				int? num = _TimeSheetId;
				int? num2 = value;
				// This is expanded nullable equality. Null and 0 both default to 0 but differ in
				// HasValue, so changing null to 0 counts as a change while null to null does not.
				if (!(num.GetValueOrDefault() == num2.GetValueOrDefault() && num.HasValue == num2.HasValue))
				{
					SendPropertyChanging();
					_TimeSheetId = value;
					SendPropertyChanged("TimeSheetId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("ActivitySlipId")]
		public int? ActivitySlipId
		{
			get
			{
				return _ActivitySlipId;
			}
			set
			{
				int? num = _ActivitySlipId;
				int? num2 = value;
				if (!(num.GetValueOrDefault() == num2.GetValueOrDefault() && num.HasValue == num2.HasValue))
				{
					SendPropertyChanging();
					_ActivitySlipId = value;
					SendPropertyChanged("ActivitySlipId");
					((IEntityServices)this).ForceDetectChanges();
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
						// Checks that the value fits SQL decimal(19,6), which allows at most 13
						// digits before the point. The converted result is discarded, so the
						// stored value is exactly what was passed. For example, 9,999,999,999,999
						// passes, while 10,000,000,000,000 throws HuxleyDataException before any
						// event is raised, leaving the field unchanged.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception innerException)
					{
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.OverflowInInflateDecimal, innerException);
					}
					SendPropertyChanging();
					_HoursPaid = value;
					SendPropertyChanged("HoursPaid");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		private ActivitySlip ActivitySlip
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "ActivitySlip");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_ActivitySlip);
				}
				return _ActivitySlip;
			}
			set
			{
				if (!object.ReferenceEquals(_ActivitySlip, value))
				{
					SendPropertyChanging();
					_ActivitySlip = value;
					SendPropertyChanged("ActivitySlip");
					// The key comes from the slip's RealId, and null clears the nullable key to
					// null rather than 0. The key field is written directly, so no ActivitySlipId
					// notification is raised.
					if (value != null)
					{
						_ActivitySlipId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ActivitySlipId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public EmployeePaymentTemplate EmployeePaymentTemplate
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "EmployeePaymentTemplate");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_EmployeePaymentTemplate);
				}
				return _EmployeePaymentTemplate;
			}
			set
			{
				EmployeePaymentTemplate employeePaymentTemplate = _EmployeePaymentTemplate;
				if (!object.ReferenceEquals(employeePaymentTemplate, value))
				{
					SendPropertyChanging();
					if (employeePaymentTemplate != null)
					{
						// The field is cleared before the old template's collection is updated, so
						// during the removal this allocation no longer points at the old template.
						_EmployeePaymentTemplate = null;
						employeePaymentTemplate.EmployeePaymentTemplateTimeAllocation.Remove(this);
					}
					_EmployeePaymentTemplate = value;
					if (value != null)
					{
						// Adds this allocation to the new template's collection and copies the
						// template's RealId into the key, while a null template sets the key to 0.
						// PropertyChanged fires only after both sides are updated.
						value.EmployeePaymentTemplateTimeAllocation.Add(this);
						_EmployeePaymentTemplateId = ((IEntityServices)value).RealId;
					}
					else
					{
						_EmployeePaymentTemplateId = 0;
					}
					SendPropertyChanged("EmployeePaymentTemplate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		private TimesheetEntry TimesheetEntry
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "TimesheetEntry");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_TimesheetEntry);
				}
				return _TimesheetEntry;
			}
			set
			{
				if (!object.ReferenceEquals(_TimesheetEntry, value))
				{
					SendPropertyChanging();
					_TimesheetEntry = value;
					SendPropertyChanged("TimesheetEntry");
					if (value != null)
					{
						_TimeSheetId = ((IEntityServices)value).RealId;
					}
					else
					{
						_TimeSheetId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// This is the key that other entities' navigation setters read when they fill their own
		/// key fields.
		/// </summary>
		int VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId => _RecordID;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each slot is filled only while it is empty. Services given to the loader constructor
			// are kept, and a factory is called only for a missing service.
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
		/// After clearing, getters stop lazy loading and ForceDetectChanges does nothing until
		/// SetServices runs again.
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
			// Writes the field directly, so resetting the key raises no notifications and requests
			// no change detection.
			_RecordID = 0;
		}

		protected EmployeePaymentTemplateTimeAllocation(EmployeePaymentTemplateTimeAllocation other)
			 : this()
		{
			// this() clears the navigation fields before CopyEntity fills the new instance from
			// other.
			CopyEntity(other);
		}

		public EmployeePaymentTemplateTimeAllocation Clone()
		{
			return new EmployeePaymentTemplateTimeAllocation(this);
		}
	}
}

/*
 * Stores one register row of an employee payroll category: an activity amount, an adjustment
 * amount and a month number, under a parent register collection. Setters follow one pattern:
 * ignore an equal value, otherwise raise PropertyChanging, store, raise PropertyChanged and call
 * ForceDetectChanges. ForceDetectChanges acts only once SetServices has supplied a detector. The
 * parent navigation getter lets the lazy loader and load invoker fill the field. Its setter moves
 * this row between parents' EmployeePayrollCategoryRegister collections while keeping the parent
 * key in step. Clone creates a new row through Copy, which defers to CopyEntity.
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
	[Table("EmployeePayrollCategoryRegister")]
	public class EmployeePayrollCategoryRegister : DatabaseEntityBase, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<EmployeePayrollCategoryRegister>
	{

		private int _RecordID;

		private byte[] _ChangeCtr;

		private int _EmployeePayrollCategoryRegistersId;

		private decimal _Activity;

		private decimal _Adjustment;

		private int _Month;

		/// <summary>
		/// This field is not NonSerialized, so the parent is serialized along with the row, while
		/// the loader services below are not.
		/// </summary>
		private EmployeePayrollCategoryRegisters _EmployeePayrollCategoryRegisters;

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
		/// One shared instance serves every PropertyChanging call from this class, so the property
		/// name is always empty.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		public EmployeePayrollCategoryRegister()
		{
			_EmployeePayrollCategoryRegisters = null;
		}

		public EmployeePayrollCategoryRegister(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
				// Arrays are compared by reference, so equal contents in a new array still count
				// as a change.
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
		[Column("EmployeePayrollCategoryRegistersId")]
		public int EmployeePayrollCategoryRegistersId
		{
			get
			{
				return _EmployeePayrollCategoryRegistersId;
			}
			set
			{
				if (_EmployeePayrollCategoryRegistersId != value)
				{
					SendPropertyChanging();
					_EmployeePayrollCategoryRegistersId = value;
					SendPropertyChanged("EmployeePayrollCategoryRegistersId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("Activity")]
		public decimal Activity
		{
			get
			{
				return _Activity;
			}
			set
			{
				if (_Activity != value)
				{
					try
					{
						// Converts the value to SQL decimal(19,6) only as a check, and the
						// converted result is thrown away. A value with more than 13 integer
						// digits, such as 12,345,678,901,234, fails and surfaces as
						// HuxleyDataException before any event fires.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception innerException)
					{
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.OverflowInInflateDecimal, innerException);
					}
					SendPropertyChanging();
					_Activity = value;
					SendPropertyChanged("Activity");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("Adjustment")]
		public decimal Adjustment
		{
			get
			{
				return _Adjustment;
			}
			set
			{
				if (_Adjustment != value)
				{
					try
					{
						// Same decimal(19,6) check as Activity. A rejected adjustment leaves the
						// field unchanged and raises no events.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch (Exception innerException)
					{
						throw new Huxley.API.HuxleyDataException(Huxley.API.ExceptionCodes.OverflowInInflateDecimal, innerException);
					}
					SendPropertyChanging();
					_Adjustment = value;
					SendPropertyChanged("Adjustment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("Month")]
		public int Month
		{
			get
			{
				return _Month;
			}
			set
			{
				if (_Month != value)
				{
					// No range check: any int, including 0 or negatives, is stored.
					SendPropertyChanging();
					_Month = value;
					SendPropertyChanged("Month");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public EmployeePayrollCategoryRegisters EmployeePayrollCategoryRegisters
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "EmployeePayrollCategoryRegisters");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_EmployeePayrollCategoryRegisters);
				}
				return _EmployeePayrollCategoryRegisters;
			}
			set
			{
				EmployeePayrollCategoryRegisters employeePayrollCategoryRegisters = _EmployeePayrollCategoryRegisters;
				if (!object.ReferenceEquals(employeePayrollCategoryRegisters, value))
				{
					SendPropertyChanging();
					if (employeePayrollCategoryRegisters != null)
					{
						// Clearing the field first means this row no longer references the old
						// parent while it is removed from that parent's collection.
						_EmployeePayrollCategoryRegisters = null;
						employeePayrollCategoryRegisters.EmployeePayrollCategoryRegister.Remove(this);
					}
					_EmployeePayrollCategoryRegisters = value;
					if (value != null)
					{
						// Joins the new parent's collection and takes the parent's RealId as the
						// key, while null sets the key to 0. The key field is written directly, so
						// only the EmployeePayrollCategoryRegisters notification fires.
						value.EmployeePayrollCategoryRegister.Add(this);
						_EmployeePayrollCategoryRegistersId = ((IEntityServices)value).RealId;
					}
					else
					{
						_EmployeePayrollCategoryRegistersId = 0;
					}
					SendPropertyChanged("EmployeePayrollCategoryRegisters");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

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
			// Fills only empty slots, so loaders passed to the constructor survive and each
			// factory is invoked only when needed.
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
			// Afterwards, navigation getters skip loading and setters skip change detection.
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
			// Bypasses the RecordID setter, so no notifications or change detection follow.
			_RecordID = 0;
		}

		protected EmployeePayrollCategoryRegister(EmployeePayrollCategoryRegister source)
			 : this()
		{
			Copy(source);
		}

		/// <summary>
		/// Used by the copy constructor, which has already run this(), so the parent field starts
		/// out null.
		/// </summary>
		protected void Copy(EmployeePayrollCategoryRegister other)
		{
			CopyEntity(other);
		}

		public EmployeePayrollCategoryRegister Clone()
		{
			return new EmployeePayrollCategoryRegister(this);
		}
	}
}

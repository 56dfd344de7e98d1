using global::System;
using global::System.Collections.Generic;
using global::System.Data.SqlTypes;
using global::System.ComponentModel;
using global::VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using global::VALNEVIK.Huxley.BusinessLayer.Core;
using global::VALNEVIK.Huxley.ValidationFramework;
using global::VALNEVIK.Huxley.API;
using global::VALNEVIK.Huxley.API.Entities;
using global::VALNEVIK.Huxley.API.Entities.PayrollAU;
using global::VALNEVIK.Huxley.Utilities;
using global::VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region ORM Generated code

	/// <summary>
	/// POCO class for object 'EmployeePayrollHistoryPayrollCategory'.<br/><br/>
	/// </summary>
	[Serializable]
	[Table("EmployeePayrollHistoryPayrollCategory")]
	public class EmployeePayrollHistoryPayrollCategory : BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIEmployeePayrollHistoryPayrollCategory
	{
		/// <summary>
		/// Key backing field; it is written directly by ResetEntityId, so zeroing the id raises no
		/// change events and forces no change detection.
		/// </summary>
		private int _RecordId;
		private byte[] _ChangeCtr;
		private int _EmployeePayrollHistoryId;
		private int _PayrollCategoryType;
		private int _PayrollCategoryId;
		private decimal _Amount;
		private EmployeePayrollHistory _EmployeePayrollHistory;
		/// <summary>
		/// Not serialized, so after deserialization the payroll category reads null until a lazy
		/// loader is set and loads it again.
		/// </summary>
		[NonSerialized] private PayrollCategory _PayrollCategory;
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Subscribes this entity to its own PropertyChanged event, so every change sent through
		/// SendPropertyChanged also reaches OnPropertyChangedEvent.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public EmployeePayrollHistoryPayrollCategory() : base()
		{
			_EmployeePayrollHistory = null;
			_PayrollCategory = null;
			OnCreated();
		}

		/// <summary>
		/// Constructor taking a lazy loader and load invoker. It runs the default constructor
		/// first, so the event hookup happens before the services are stored.
		/// </summary>
		public EmployeePayrollHistoryPayrollCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Maps to database column: EmployeePayrollHistoryPayrollCategory.RecordId.<br/>
		/// Setting property does not cause entity to become dirty, but does cause dependent objects to become dirty if this property is the 'key' that the dependent object uses in a join.
		/// </summary>
		[Mapped]
		[Key]
		[Column("RecordId")]
		public int RecordId
		{
			get { return _RecordId; }
			set
			{
				if (_RecordId != value)
				{
					SendPropertyChanging();
					_RecordId = value;
					SendPropertyChanged("RecordId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeePayrollHistoryPayrollCategory.ChangeCtr.<br/>
		/// </summary>
		[Mapped, Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
		    get { return _ChangeCtr; }
		    set
		    {
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeePayrollHistoryPayrollCategory.EmployeePayrollHistoryId.<br/>
		/// </summary>
		[Mapped]
		[Column("EmployeePayrollHistoryId")]
		public int EmployeePayrollHistoryId
		{
			get { return _EmployeePayrollHistoryId; }
			set
			{
				if (_EmployeePayrollHistoryId != value)
				{
					SendPropertyChanging();
					_EmployeePayrollHistoryId = value;
					SendPropertyChanged("EmployeePayrollHistoryId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeePayrollHistoryPayrollCategory.PayrollCategoryType.<br/>
		/// </summary>
		[Mapped]
		[Column("PayrollCategoryType")]
		public int PayrollCategoryType
		{
			get { return _PayrollCategoryType; }
			set
			{
				if (_PayrollCategoryType != value)
				{
					SendPropertyChanging();
					_PayrollCategoryType = value;
					SendPropertyChanged("PayrollCategoryType");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeePayrollHistoryPayrollCategory.PayrollCategoryId.<br/>
		/// </summary>
		[Mapped]
		[Column("PayrollCategoryId")]
		public int PayrollCategoryId
		{
			get { return _PayrollCategoryId; }
			set
			{
				if (_PayrollCategoryId != value)
				{
					SendPropertyChanging();
					_PayrollCategoryId = value;
					SendPropertyChanged("PayrollCategoryId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeePayrollHistoryPayrollCategory.Amount.<br/>
		/// </summary>
		[Mapped]
		[Column("Amount")]
		public decimal Amount
		{
			get { return _Amount; }
			set
			{
				if (_Amount != value)
				{
					try
					{
						// sql has the scale precision defined as "amount19and6digitsdec" = decimal(19, 6).  C# has a different representation for decimals, an int array, and thus we can't directly map between the two.  However SqlDecimal has a method which we can use to safely translate values from C# to Sql.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DECIMAL_TOO_LARGE_FOR_COLUMN, ex);
					}
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeePayrollHistoryPayrollCategory.EmployeePayrollHistory.<br/>
		/// Direction:<br/>
		/// Source: EmployeePayrollHistoryPayrollCategory
		/// --1-----0..n--<br/>
		/// Target: EmployeePayrollHistory
		/// Bidirectional: YES
		/// </summary>
		[Mapped]
		public EmployeePayrollHistory EmployeePayrollHistory
		{
			get
			{
				// Loads on every read, not only the first. With no loader set, the getter returns
				// whatever the field holds, and that may be null.
				_LazyLoader?.Load(this, "EmployeePayrollHistory");
				_LoadInvoker?.Invoke(_EmployeePayrollHistory);
				return _EmployeePayrollHistory;
			}
			set
			{
				// Keeps the old parent, so this record can be taken out of its collection after
				// the field is cleared.
				EmployeePayrollHistory entity = _EmployeePayrollHistory;

				if(!ReferenceEquals(entity, value)) // object identity comparisons, since we want to check for: if(_EmployeePayrollHistory == null && value == null)
				{
					SendPropertyChanging();
					if(entity != null)
					{
						// Clears the field before calling Remove, so any callback the collection
						// makes back into this setter finds the link already broken.
						_EmployeePayrollHistory = null;
						entity.EmployeePayrollHistoryPayrollCategory.Remove(this);
					}
					_EmployeePayrollHistory = value;
					if(value != null)
					{
						value.EmployeePayrollHistoryPayrollCategory.Add(this);
						// Copies the parent's RealId. A parent not yet saved may still report 0
						// here, and that gives a foreign key of 0.
						_EmployeePayrollHistoryId = ((IEntityServices) value).RealId;
					}
					else
					{
						// With no parent, the foreign key falls back to 0.
						_EmployeePayrollHistoryId = 0;
					}
					SendPropertyChanged("EmployeePayrollHistory");
					((IEntityServices)this).ForceDetectChanges(); //force the here, because the BO has dependants on this property, for the lazy loader.
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployeePayrollHistoryPayrollCategory.PayrollCategory.<br/>
		/// Direction:<br/>
		/// Source: EmployeePayrollHistoryPayrollCategory
		/// 0..n--1--<br/>
		/// Target: PayrollCategory
		/// Bidirectional: YES
		/// </summary>
		[Mapped]
		private PayrollCategory PayrollCategory
		{
			get
			{
			    _LazyLoader?.Load(this, "PayrollCategory");
				_LoadInvoker?.Invoke(_PayrollCategory);
				return _PayrollCategory;
			}
			set
			{
				if(!ReferenceEquals(_PayrollCategory, value)) // object identity comparisons, since we want to check for: if(_PayrollCategory == null && value == null)
				{
					SendPropertyChanging();
					_PayrollCategory = value;
					// Here the changed event fires before the id is synced. A listener that reads
					// PayrollCategoryId inside the event sees the old value.
					SendPropertyChanged("PayrollCategory");
					if(value != null)
					{
						_PayrollCategoryId = ((IEntityServices) value).RealId;
					}
					else
					{
						_PayrollCategoryId = 0;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		int IEntityServices.RealId
		{
			get { return _RecordId; }
		}

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if(PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Only fills services that are still null, so services given to the constructor are kept.
		/// The factories run only for null slots.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if(_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if(_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// Drops every service. After this, navigation getters return the bare fields and
		/// ForceDetectChanges does nothing.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			_RecordId = default(int);//zero out the id.
		}

		public override int Id => RecordId;

		#endregion

		#region Non- ORM Generated Code

		/// <summary>
		/// Goes through the property setters, so the amount is checked against decimal(19,6) here.
		/// The navigation properties stay null and EmployeePayrollHistoryId stays 0.
		/// </summary>
		public EmployeePayrollHistoryPayrollCategory(int historyPayrollCategoryId, int historyPayrollCategoryType, decimal amount) : this()
		{
			this.PayrollCategoryId = historyPayrollCategoryId;
			this.PayrollCategoryType = historyPayrollCategoryType;
			this.Amount = amount;
		}

		/// <summary>
		/// Copy constructor used by Clone. The default constructor runs first, so the copy gets its
		/// own event hookup before the base copies the entity values.
		/// </summary>
		protected EmployeePayrollHistoryPayrollCategory(EmployeePayrollHistoryPayrollCategory source) : this()
		{
			Copy(source);
		}

		protected void Copy(EmployeePayrollHistoryPayrollCategory other)
		{
			base.CopyEntity(other);
		}

		public ISAPIEmployeePayrollHistoryPayrollCategory Clone()
		{
			return new EmployeePayrollHistoryPayrollCategory(this);
		}

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
		}

		public override IEnumerable<BusinessLayer.API.Core.IPersistable> GetListForAttach()
		{
			return base.GetListForAttach();
		}

		public override BusinessLayer.API.Core.IChangeList<BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
		{
			return base.GetChangeListForDelete();
		}

		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
		}

		public override BusinessLayer.API.Core.IChangeList<BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
		{
			return base.GetChangeListForUpdate();
		}

		#endregion
		/// <summary>
		/// One shared args instance with an empty name, because the changing event never names the
		/// property.
		/// </summary>
		private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}

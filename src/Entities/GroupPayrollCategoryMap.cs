/*
 * A mapping row that links a parent payroll category to a member payroll category by their ids,
 * keyed by RecordID, with ChangeCtr as its timestamp column. Each column setter acts only on a
 * real change: it raises the changing and changed events and then asks the injected
 * change-detection service to rescan. The two private navigation properties load on demand through
 * the lazy loader and load invoker, and assigning one writes the related entity's RealId, or 0 for
 * null, into the matching id column. The three services are supplied through
 * IEntityServices.SetServices and cleared with ClearServices.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Table("GroupPayrollCategoryMap")]
	[Serializable]
	public class GroupPayrollCategoryMap : IBusinessEntity
	{
		#region Ctor

		public GroupPayrollCategoryMap()
		{
			_PayrollCategory = null;
			_MemberPayrollCategory = null;
		}

		/// <summary>
		/// _ForceDetectChanges stays null here, so setters raise events but force no detection
		/// until SetServices supplies it.
		/// </summary>
		public GroupPayrollCategoryMap(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Columns

		private int _RecordID;
		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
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
	
		private byte[] _ChangeCtr;
		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Arrays are compared by reference, so a new array with the same bytes still
				// counts as a change.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		private int _ParentGroupPayrollCategoryId;
		[Mapped]
		[Column("ParentGroupPayrollCategoryId")]
		public int ParentGroupPayrollCategoryId
		{
			get { return _ParentGroupPayrollCategoryId; }
			set
			{
				if (_ParentGroupPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_ParentGroupPayrollCategoryId = value;
					SendPropertyChanged("ParentGroupPayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		private int _MemberPayrollCategoryId;
		[Mapped]
		[Column("MemberPayrollCategoryId")]
		public int MemberPayrollCategoryId
		{
			get { return _MemberPayrollCategoryId; }
			set
			{
				if (_MemberPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_MemberPayrollCategoryId = value;
					SendPropertyChanged("MemberPayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
	
		#endregion


		#region Relationships
	
		[NonSerialized]
		private PayrollCategory _PayrollCategory;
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
				// Reference comparison, so assigning the same instance again does nothing.
				if (!ReferenceEquals(_PayrollCategory, value))
				{
					SendPropertyChanging(); 
					_PayrollCategory = value; 
					SendPropertyChanged("PayrollCategory");
					// The id field is written directly, so no separate event is raised for
					// ParentGroupPayrollCategoryId; a category whose RealId is 7 sets it to 7, and
					// null sets it to 0.
					if (value != null)
						_ParentGroupPayrollCategoryId = ((IEntityServices)value).RealId;
					else
						_ParentGroupPayrollCategoryId = 0;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[NonSerialized]
		private PayrollCategory _MemberPayrollCategory;
		[Mapped]
		private PayrollCategory MemberPayrollCategory 
		{ 
			get 
			{ 
				_LazyLoader?.Load(this, "MemberPayrollCategory");
				_LoadInvoker?.Invoke(_MemberPayrollCategory);
				return _MemberPayrollCategory;
			}
			set
			{
				if (!ReferenceEquals(_MemberPayrollCategory, value))
				{
					SendPropertyChanging(); 
					_MemberPayrollCategory = value; 
					SendPropertyChanged("MemberPayrollCategory");
					// Same as PayrollCategory: the id column follows the assigned entity's RealId,
					// or 0 for null, without its own change event.
					if (value != null)
						_MemberPayrollCategoryId = ((IEntityServices)value).RealId;
					else
						_MemberPayrollCategoryId = 0;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

	
		#endregion Relationships

		#region IEntityId'd

		/// <summary>
		/// The entity's identity for IEntityServices is its RecordID.
		/// </summary>
		int IEntityServices.RealId { get { return _RecordID; } }

		#endregion
				
		#region INotifyPropertyChanging


		[field:NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Reuses the one shared argument object with an empty property name instead of naming the
		/// property.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		#endregion


		#region INotifyPropertyChanged

		[field:NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
			
		#endregion

		#region ILoadInvoker Members

		/// <summary>
		/// Delay-load invoker and lazy loader.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Only empty slots are filled, and a factory is called only for an empty slot, so services
		/// passed to the constructor are kept.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader,
			Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (_LazyLoader == null) _LazyLoader = lazyLoader();
			if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// After this, getters no longer load and setters no longer force change detection until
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
			if (_ForceDetectChanges != null) _ForceDetectChanges.ForceDetectChanges();
		}

		/// <summary>
		/// Writes the field directly, so no change events fire and no detection is forced.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		#endregion

		#region Internal Static Empty Members

		static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs =
			new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

		#endregion
	}
}

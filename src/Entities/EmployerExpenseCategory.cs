/*
 * Holds one row of the EmployerExpenseCategory table as an entity with a key and a row-version
 * counter. Each setter acts only when the value differs: it raises PropertyChanging, stores the
 * value, raises PropertyChanged with the property name, then asks the injected change-detection
 * service to detect changes. The services arrive through the second constructor or SetServices and
 * are removed by ClearServices; while they are absent, change detection is skipped.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Data.SqlTypes;
using global::System.ComponentModel;
using global::System.Linq.Expressions;
using global::VALNEVIK.Huxley.API.Entities;
using global::VALNEVIK.Huxley.ValidationFramework;
using global::VALNEVIK.Huxley.Utilities;
using global::VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region ORM Generated Code

	/// <summary>
	/// POCO class for object 'EmployerExpenseCategory'.<br/><br/>
	/// </summary>
	[Serializable]
	[Table("EmployerExpenseCategory")]
	public class EmployerExpenseCategory : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		/// <summary>
		/// These are not serialized, so a deserialized instance has them null and runs without
		/// change detection until SetServices fills them.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		public EmployerExpenseCategory() : base()
		{
		}

		public EmployerExpenseCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Maps to database column: EmployerExpenseCategory.RecordID.<br/>
		/// </summary>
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
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Maps to database column: EmployerExpenseCategory.ChangeCtr.<br/>
		/// </summary>
		[Mapped, Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
		    get { return _ChangeCtr; }
		    set
		    {
				// Byte arrays compare by reference here, so assigning a new array with the same
				// bytes still raises both events and change detection.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Every call passes the shared args with an empty name, so listeners of PropertyChanging
		/// cannot tell which property is about to change.
		/// </summary>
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

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory runs only for a slot that is still null, so services given to the
			// constructor, or by an earlier call, are kept.
			if(_LazyLoader == null)
				_LazyLoader = lazyLoader();
			if(_LoadInvoker == null)
				_LoadInvoker = loadInvoker();
			if(_ForceDetectChanges == null)
				_ForceDetectChanges = forceDetectChanges();
		}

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
			// Writes the field directly, so no events are raised and change detection is not asked
			// to run.
			_RecordID = default(int);//zero out the id.
		}

		#endregion
		private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}

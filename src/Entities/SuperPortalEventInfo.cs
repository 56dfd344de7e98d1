/*
 * Maps one row of the SuperPortalEventInfo table: a batch id, status text and code, and an
 * employee count, tied to a business event through BusinessEventId. Every mapped setter ignores an
 * unchanged value. Otherwise it raises PropertyChanging, stores the value, raises PropertyChanged
 * with the property name and asks the injected IForceDetectChanges service to run detection. The
 * private BusinessEvent navigation lazy-loads through ILazyLoader and ILoadInvoker and, when
 * assigned, writes the foreign key from the related entity's RealId. The three services come from
 * the constructor or SetServices and are null until then, so a plain new instance skips detection
 * and loading.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Table("SuperPortalEventInfo")]
	[Serializable]
	public class SuperPortalEventInfo : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
	{
		/// <summary>
		/// Shared PropertyChanging arguments with an empty name; every property raises this same
		/// instance.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary><seealso cref="RecordID"/></summary>
		int _RecordID;
		/// <summary><seealso cref="ChangeCtr"/></summary>
		byte[] _ChangeCtr;
		/// <summary><seealso cref="SuperBatchId"/></summary>
		string _SuperBatchId;
		/// <summary><seealso cref="BusinessEventId"/></summary>
		int _BusinessEventId;
		/// <summary><seealso cref="Status"/></summary>
		string _Status;
		/// <summary><seealso cref="StatusCode"/></summary>
		int _StatusCode;
		/// <summary><seealso cref="EmployeeCount"/></summary>
		int _EmployeeCount;
		/// <summary><seealso cref="BusinessEvent"/></summary>
		[NonSerialized]
		BusinessEvent _BusinessEvent;

		/// <summary>
		/// Excluded from serialization; they are null until the constructor or SetServices fills
		/// them, and ClearServices empties them again.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SuperPortalEventInfo"/> class.
		/// </summary>
		public SuperPortalEventInfo()
		{
			// No PropertyChanged handler is attached here, so the events have subscribers only
			// once outside code adds them.
			this._BusinessEvent = null;
		}

		public SuperPortalEventInfo(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Properties definitions

		#region RecordID property.

		/// <summary>
		/// Primary key, also returned by RealId.
		/// </summary>
		[MappedAttribute, Key, Column("RecordID")]
		public int RecordID
		{
			get { return this._RecordID; }
			set
			{
				if (this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region ChangeCtr property.

		/// <summary>
		/// Concurrency control using timestamps
		/// </summary>
		[MappedAttribute, Timestamp, Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return this._ChangeCtr; }
			set
			{
				// Reference comparison on byte[]: a new array with the same bytes still raises
				// both events.
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region SuperBatchId property.

		/// <summary>
		/// StringLength(4000) is a data annotation; the setter itself stores any string, including
		/// null, without checking its length.
		/// </summary>
		[MappedAttribute, StringLength(4000), Column("SuperBatchId")]
		public string SuperBatchId
		{
			get { return this._SuperBatchId; }
			set
			{
				if (this._SuperBatchId != value)
				{
					this.SendPropertyChanging();
					this._SuperBatchId = value;
					this.SendPropertyChanged("SuperBatchId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region BusinessEventId property.

		[MappedAttribute, Column("BusinessEventId")]
		public int BusinessEventId
		{
			get { return this._BusinessEventId; }
			set
			{
				if (this._BusinessEventId != value)
				{
					this.SendPropertyChanging();
					this._BusinessEventId = value;
					this.SendPropertyChanged("BusinessEventId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Status property.

		[MappedAttribute, StringLength(4000), Column("Status")]
		public string Status
		{
			get { return this._Status; }
			set
			{
				if (this._Status != value)
				{
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region StatusCode property.

		[MappedAttribute, Column("StatusCode")]
		public int StatusCode
		{
			get { return this._StatusCode; }
			set
			{
				if (this._StatusCode != value)
				{
					this.SendPropertyChanging();
					this._StatusCode = value;
					this.SendPropertyChanged("StatusCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region EmployeeCount property.

		[MappedAttribute, Column("EmployeeCount")]
		public int EmployeeCount
		{
			get { return this._EmployeeCount; }
			set
			{
				if (this._EmployeeCount != value)
				{
					this.SendPropertyChanging();
					this._EmployeeCount = value;
					this.SendPropertyChanged("EmployeeCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region BusinessEvent property.

		[MappedAttribute]
		private BusinessEvent BusinessEvent
		{
			get
			{
				// Null-conditional calls: with no services attached, the getter just returns the
				// field.
				_LazyLoader?.Load(this, "BusinessEvent");
				_LoadInvoker?.Invoke(_BusinessEvent);
				return this._BusinessEvent;
			}
			set
			{
				if (this._BusinessEvent != value)
				{
					this.SendPropertyChanging();
					this._BusinessEvent = value;
					// The change event fires before the foreign key is written through its field,
					// so no BusinessEventId notification is raised. Assigning an event whose
					// RealId is 7 sets BusinessEventId to 7, and null resets it to 0.
					this.SendPropertyChanged("BusinessEvent");
					if (value != null)
					{
						this._BusinessEventId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._BusinessEventId = default(int);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region IEntityServices Implementation

		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}	
		#endregion

		#region INotifyPropertyChanging/Ed Implementation
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging((object)this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged((object)this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IEntityServices Methods
		/// <summary>
		/// Only null slots are filled and only their factories are invoked, so loaders passed to
		/// the constructor survive.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
            if (_LazyLoader == null) _LazyLoader = lazyLoader();
			if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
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

		/// <summary>
		/// Zeroes the key field without raising events or calling change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(int);
		}
		#endregion

		#endregion
	}
}

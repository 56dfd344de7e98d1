/*
 * Maps one row of the SuperPortalEventLineInfo table: a batch line id, status text and code, and
 * two foreign keys, one to a business event line and one to the parent SuperPortalEventInfo row.
 * Mapped setters skip unchanged values. Otherwise they raise PropertyChanging, store the value,
 * raise PropertyChanged and request change detection through the injected IForceDetectChanges
 * service. Both private navigation properties lazy-load via ILazyLoader and ILoadInvoker before
 * returning, and assigning either one rewrites its foreign key from the related entity's RealId.
 * Services come from the constructor or SetServices; until then, reads return the raw fields and
 * edits trigger no detection.
 */
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Table("SuperPortalEventLineInfo")]
	[Serializable]
	public class SuperPortalEventLineInfo: IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
	{
		/// <summary>
		/// Shared PropertyChanging arguments with an empty name, so listeners cannot tell which
		/// property is about to change.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary><seealso cref="RecordID"/></summary>
		int _RecordID;
		/// <summary><seealso cref="ChangeCtr"/></summary>
		byte[] _ChangeCtr;
		/// <summary><seealso cref="SuperBatchLineId"/></summary>
		string _SuperBatchLineId;
		/// <summary><seealso cref="BusinessEventLineId"/></summary>
		int _BusinessEventLineId;
		/// <summary><seealso cref="SuperPortalEventInfoId"/></summary>
		int _SuperPortalEventInfoId;
		/// <summary><seealso cref="Status"/></summary>
		string _Status;
		/// <summary><seealso cref="StatusCode"/></summary>
		int _StatusCode;
		/// <summary><seealso cref="BusinessEventLine"/></summary>
		[NonSerialized]
		BusinessEventLine _BusinessEventLine;
		/// <summary><seealso cref="SuperPortalEventInfo"/></summary>
		[NonSerialized]
		SuperPortalEventInfo _SuperPortalEventInfo;

		/// <summary>
		/// Not serialized; null until the constructor or SetServices supplies them, and cleared
		/// again by ClearServices.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SuperPortalEventLineInfo"/> class.
		/// </summary>
		public SuperPortalEventLineInfo()
		{
			// Both navigation fields start null, while the foreign-key ints start at 0.
			this._BusinessEventLine = null;
			this._SuperPortalEventInfo = null;
		}

		/// <summary>
		/// Only the loader and invoker come in here; change detection stays off until SetServices
		/// supplies _ForceDetectChanges.
		/// </summary>
		public SuperPortalEventLineInfo(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
				// != on byte[] compares references, so an equal but distinct array still raises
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

		#region SuperBatchLineId property.

		[MappedAttribute, StringLength(4000), Column("SuperBatchLineId")]
		public string SuperBatchLineId
		{
			get { return this._SuperBatchLineId; }
			set
			{
				if (this._SuperBatchLineId != value)
				{
					this.SendPropertyChanging();
					this._SuperBatchLineId = value;
					this.SendPropertyChanged("SuperBatchLineId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region BusinessEventLineId property.

		[MappedAttribute, Column("BusinessEventLineId")]
		public int BusinessEventLineId
		{
			get { return this._BusinessEventLineId; }
			set
			{
				if (this._BusinessEventLineId != value)
				{
					this.SendPropertyChanging();
					this._BusinessEventLineId = value;
					this.SendPropertyChanged("BusinessEventLineId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region SuperPortalEventInfoId property.

		/// <summary>
		/// Setting the id directly does not touch _SuperPortalEventInfo, so an already loaded
		/// parent reference and this id can disagree until the navigation is reassigned.
		/// </summary>
		[MappedAttribute, Column("SuperPortalEventInfoId")]
		public int SuperPortalEventInfoId
		{
			get { return this._SuperPortalEventInfoId; }
			set
			{
				if (this._SuperPortalEventInfoId != value)
				{
					this.SendPropertyChanging();
					this._SuperPortalEventInfoId = value;
					this.SendPropertyChanged("SuperPortalEventInfoId");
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

		#region BusinessEventLine property.

		[MappedAttribute]
		private BusinessEventLine BusinessEventLine
		{
			get
			{
				// Null-conditional: with no services, the getter returns the field as it stands.
				_LazyLoader?.Load(this, "BusinessEventLine");
				_LoadInvoker?.Invoke(_BusinessEventLine);
				return this._BusinessEventLine;
			}
			set
			{
				if (this._BusinessEventLine != value)
				{
					this.SendPropertyChanging();
					this._BusinessEventLine = value;
					// The event fires before the foreign key is written through its field, so no
					// BusinessEventLineId notification follows; a line whose RealId is 5 sets the
					// id to 5, and null resets it to 0.
					this.SendPropertyChanged("BusinessEventLine");
					if (value != null)
					{
						this._BusinessEventLineId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._BusinessEventLineId = default(int);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region SuperPortalEventInfo property.

		[MappedAttribute]
		private SuperPortalEventInfo SuperPortalEventInfo
		{
			get
			{
				// Same load-then-return pattern as BusinessEventLine, for the parent row.
				_LazyLoader?.Load(this, "SuperPortalEventInfo");
				_LoadInvoker?.Invoke(_SuperPortalEventInfo);
				return this._SuperPortalEventInfo;
			}
			set
			{
				if (this._SuperPortalEventInfo != value)
				{
					this.SendPropertyChanging();
					this._SuperPortalEventInfo = value;
					this.SendPropertyChanged("SuperPortalEventInfo");
					if (value != null)
					{
						// Assigning a parent whose RealId is 12 sets SuperPortalEventInfoId to 12,
						// and null resets it to 0; no separate SuperPortalEventInfoId event is
						// raised for this write.
						this._SuperPortalEventInfoId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._SuperPortalEventInfoId = default(int);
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
		/// Fills only null slots and calls only their factories, so constructor-supplied loaders
		/// are kept.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
            if (_LazyLoader == null) _LazyLoader = lazyLoader();
			if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// After this, navigation getters return fields without loading and setters skip change
		/// detection.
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

		/// <summary>
		/// Zeroes the key field directly, with no events and no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(int);
		}

		#endregion

		#endregion

	}
}

/*
 * Links one Item to one CustomListValue as a separately keyed row with a concurrency timestamp.
 * Setters raise changing and changed notifications and then request change detection through an
 * injected service. The navigation setters also keep each side's InventoryCustomListValue
 * collection in step and copy the related entity's RealId into the matching id field. The three
 * services come from the constructor or from SetServices, which fills only empty slots.
 * ClearServices drops them, after which change detection requests do nothing. Clone builds a copy
 * through CopyEntity.
 */
using System;
using VALNEVIK.Huxley.API;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.ValidationFramework;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("InventoryCustomListValue")]
	public class InventoryCustomListValue : BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryCustomListValue
	{
		/// <summary>
		/// One shared instance with an empty property name is sent for every changing notification,
		/// so listeners learn that something is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		private Int32 _RecordID;
		private byte[] _ChangeCtr;
		private Int32 _ItemId;
		private Int32 _CustomListValueId;

		private CustomListValue _CustomListValue;
		private Item _Item;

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

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				this.PropertyChanging(this, InventoryCustomListValue.emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(
		  string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader,
				Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each factory is invoked only when its slot is still null, so services already
			// present are kept and their factories are never called.
			if (this._LazyLoader == null)
			{
				this._LazyLoader = lazyLoader();
			}
			if (this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}
			if (this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}

		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			// With no service attached, as after ClearServices or when none was supplied, change
			// detection requests are silently ignored.
			if (this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		void IEntityServices.ResetEntityId()
		{
			// Resets the key without notifications or change detection, unlike the RecordID
			// setter.
			this._RecordID = 0;
		}

		public InventoryCustomListValue()
		{
			this._CustomListValue = null;
			this._Item = null;
		}

		public InventoryCustomListValue(ILazyLoader lazyLoader,
				ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		[Mapped]
		[Key]
		[Column("RecordID")]
		public Int32 RecordID
		{
			get
			{
				return this._RecordID;
			}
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

		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				// Arrays compare by reference here, so a new array with identical bytes still
				// counts as a change and raises notifications.
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ItemId")]
		public Int32 ItemId
		{
			get
			{
				return this._ItemId;
			}
			set
			{
				if (this._ItemId != value)
				{
					this.SendPropertyChanging();
					this._ItemId = value;
					this.SendPropertyChanged("ItemId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("CustomListValueId")]
		public Int32 CustomListValueId
		{
			get
			{
				return this._CustomListValueId;
			}
			set
			{
				if (this._CustomListValueId != value)
				{
					this.SendPropertyChanging();
					this._CustomListValueId = value;
					this.SendPropertyChanged("CustomListValueId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public CustomListValue CustomListValue
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "CustomListValue");
				}
				this._LoadInvoker?.Invoke(this._CustomListValue);

				return this._CustomListValue;
			}
			set
			{
				// The order of steps matters. The old link is removed from the previous value's
				// collection, then the new link is added and its id copied, and only then is the
				// changed notification raised.
				var previousValue = this._CustomListValue;
				if (previousValue != value)
				{
					this.SendPropertyChanging();
					if (previousValue != null)
					{
						// The field is cleared before Remove runs, so during that call this row no
						// longer points at the old value.
						this._CustomListValue = null;
						previousValue.InventoryCustomListValue.Remove(this);
					}

					this._CustomListValue = (CustomListValue)value;
					if (value != null)
					{
						value.InventoryCustomListValue.Add(this);
						// The id field is set directly, so no "CustomListValueId" notification is
						// raised.
						this._CustomListValueId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Unlinking sets the id to 0, because this key is not nullable.
						this._CustomListValueId = default(Int32);
					}
					this.SendPropertyChanged("CustomListValue");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public Item Item
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Item");
				}
				this._LoadInvoker?.Invoke(this._Item);

				return this._Item;
			}
			set
			{
				// Same two-sided update as CustomListValue, applied to the Item's
				// InventoryCustomListValue collection.
				var previousValue = this._Item;
				if (previousValue != value)
				{
					this.SendPropertyChanging();
					if (previousValue != null)
					{
						this._Item = null;
						previousValue.InventoryCustomListValue.Remove(this);
					}

					this._Item = (Item)value;
					if (value != null)
					{
						value.InventoryCustomListValue.Add(this);
						this._ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ItemId = default(Int32);
					}
					this.SendPropertyChanged("Item");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Exposes the raw key through the services interface; it is the same value Id returns.
		/// </summary>
		Int32 IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}

		protected InventoryCustomListValue(InventoryCustomListValue source)
			: this()
		{
			// Copying starts from a freshly constructed instance, so both navigation fields are
			// null before CopyEntity runs.
			Copy(source);
		}

		public override Int32 Id
		{
			get
			{
				return RecordID;
			}
		}

		protected void Copy(VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryCustomListValue inventoryCustomListValue)
		{
			CopyEntity(inventoryCustomListValue);
		}

		public VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryCustomListValue Clone()
		{
			return new InventoryCustomListValue(this);
		}
	}
}

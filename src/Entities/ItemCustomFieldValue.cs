/*
 * Maps one custom field value of an item to the ItemCustomFieldValue table and reports every
 * effective property change through PropertyChanging/PropertyChanged, then asks any attached
 * change-detection service to rescan. Setters compare old and new values, so assigning an equal
 * value fires nothing. The Item navigation keeps both sides of the link in step: it moves this
 * object between items' ItemCustomFieldValue collections and copies the item's real id into the
 * foreign key. Lazy-loading and change-detection services are injected through the constructor or
 * SetServices and dropped by ClearServices.
 */
using System;
using System.Security.Permissions;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("ItemCustomFieldValue")]
	public class ItemCustomFieldValue : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIItemCustomFieldValue, IItemCustomFieldValue, ICloneable<ISAPIItemCustomFieldValue>
	{
		private int _RecordID;
		[MappedAttribute()]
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

		private byte[] _ChangeCtr;
		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Arrays compare by reference here, so assigning a new array with the same bytes
				// still raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private int _ItemId;
		[MappedAttribute()]
		[Column("ItemId")]
		public int ItemId
		{
			get
			{
				return _ItemId;
			}
			set
			{
				if (_ItemId != value)
				{
					SendPropertyChanging();
					_ItemId = value;
					SendPropertyChanged("ItemId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private string _Value;
		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.StringLength(255)]
		[Column("Value")]
		public string Value
		{
			get
			{
				return _Value;
			}
			set
			{
				if (_Value != value)
				{
					SendPropertyChanging();
					_Value = value;
					SendPropertyChanged("Value");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private int? _FieldIndex;
		[MappedAttribute()]
		[Column("FieldIndex")]
		public int? FieldIndex
		{
			get
			{
				return _FieldIndex;
			}
			set
			{
				if (_FieldIndex != value)
				{
					SendPropertyChanging();
					_FieldIndex = value;
					SendPropertyChanged("FieldIndex");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private Item _Item;
		[MappedAttribute()]
		public Item Item
		{
			get
			{
				_LazyLoader?.Load(this, "Item");
				_LoadInvoker?.Invoke(_Item);
				return _Item;
			}
			set
			{
				// The stored field is read, not the getter, so swapping the item never triggers
				// lazy loading.
				Item oldValue = _Item;
				if(oldValue != value)
				{
					SendPropertyChanging();
					if(oldValue != null)
					{
						// The back-reference is cleared before removing this object from the old
						// item's collection, so during that removal it no longer points at the old
						// item.
						_Item = null;
						oldValue.ItemCustomFieldValue.Remove(this);
					}
					_Item = value;
					if(value != null)
					{
						value.ItemCustomFieldValue.Add(this);
						// The key is written to the field directly, so no separate ItemId events
						// fire; e.g. an item whose RealId is 7 sets _ItemId to 7, and null resets
						// it to 0.
						_ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ItemId = default(int);
					}
					SendPropertyChanged("Item");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		int IEntityServices.RealId => _RecordID;
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{
			if((this.PropertyChanging != null))
			{
				// One shared args object with an empty name is passed for every property, so
				// PropertyChanging handlers cannot tell which property is changing.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		[NonSerialized]
		protected ILazyLoader _LazyLoader = null;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker = null;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges = null;

		/// <summary>
		/// Each factory is called only while its slot is still null, so services already set,
		/// including those from the constructor, are kept.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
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
		/// After this, lazy loading stops and ForceDetectChanges does nothing until SetServices
		/// runs again.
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
			// Writes the field directly, so no change events are raised.
			_RecordID = default(int);
		}
		public override int Id => RecordID;
		private void OnCreated()
		{
			// Every instance subscribes its own handler, because each constructor chains to the
			// parameterless one.
			PropertyChanged += OnPropertyChangedEvent;
		}

		public ItemCustomFieldValue()
			: base()
		{
			_Item = null;
			OnCreated();
		}

		/// <summary>
		/// The change-detection service stays null here until SetServices supplies it.
		/// </summary>
		public ItemCustomFieldValue(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		protected ItemCustomFieldValue(ItemCustomFieldValue source)
			: this()
		{
			CopyEntity(source);
		}

		public int Index
		{
			// Reading this while FieldIndex is null throws InvalidOperationException.
			get { return FieldIndex.Value; }
			set { FieldIndex = value; }
		}

		ISAPIItemCustomFieldValue ICloneable<ISAPIItemCustomFieldValue>.Clone()
		{
			// Both Clone methods build a copy through the protected constructor, which first
			// subscribes the change handler and then copies the source.
			return new ItemCustomFieldValue(this);
		}

		public ISAPIItemCustomFieldValue Clone()
		{
			return new ItemCustomFieldValue(this);
		}
	}
}

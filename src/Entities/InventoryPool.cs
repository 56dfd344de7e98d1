/*
 * InventoryPool is an Entity Framework entity for the InventoryPool table. It links an item and a
 * location and holds a quantity, two costs, an integer type and a closed flag. Every scalar setter
 * does nothing when the value is unchanged; otherwise it raises PropertyChanging, stores the
 * field, raises PropertyChanged with the property name, then asks the injected change detector to
 * run. Navigation getters call the lazy loader and load invoker before returning the backing
 * field, and navigation setters keep the matching foreign-key id in step with the referenced
 * entity's RealId. The services come from the EF constructor or SetServices, and ClearServices
 * removes them; while they are null, the null-conditional calls make loading and change detection
 * do nothing.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using EntityFramework = Microsoft.EntityFrameworkCore;
using HuxleyExceptions = VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("InventoryPool")]
	public class InventoryPool : BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIInventoryPool, IInventoryPool, VALNEVIK.Huxley.API.Core.IAggregateRoot, VALNEVIK.Huxley.API.Core.IBusinessObject, VALNEVIK.Huxley.API.Core.IDomainObject, IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>, VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, VALNEVIK.Huxley.API.Core.IRowVersion, VALNEVIK.Huxley.API.Core.ICloneable<ISAPIInventoryPool>
	{
		#region BEGIN MANAGED

		#region Class-Scope Fields

			private int _RecordID;
			private byte[] _ChangeCtr;
			private int _ItemId;
			private int _LocationId;
			private decimal _ActualCost;
			private double _Quantity;
			private int _Type;
			private decimal _AverageCost;
			private bool _IsClosed;
			[NonSerialized]
            private Item _Item;
			[NonSerialized]
            private Location _Location;
			/// <summary>
			/// Starts as a NotifyingHashSet wired to attach_InventoryTransaction and
			/// detach_InventoryTransaction, so adding or removing a transaction also sets or clears
			/// that transaction's InventoryPool back-reference.
			/// </summary>
			private ICollection<InventoryTransaction> _InventoryTransaction;

			#region Services Variable

			/// <summary>
			/// The service fields are not serialized, so a deserialized instance loads nothing and
			/// triggers no change detection until SetServices is called.
			/// </summary>
			[NonSerialized] 
			protected EntityFramework.Infrastructure.ILazyLoader _LazyLoader;
			[NonSerialized] 
			protected ILoadInvoker _LoadInvoker;
			[NonSerialized] 
			protected IForceDetectChanges _ForceDetectChanges;
		#endregion

		#endregion

		#region Constructors
			public InventoryPool()
			{
				_Item = null;
				_Location = null;
				// The default constructor always creates the collection, so the EF and copy
				// constructors, which chain here, never see a null collection.
				_InventoryTransaction = new NotifyingHashSet<InventoryTransaction>(this, attach_InventoryTransaction, detach_InventoryTransaction);
			}

			/// <summary>
			/// Constructor for use by EF.  (Properties are not set from LazyLoader at this stage.)
			/// </summary>
			/// <param name="lazyLoader">LazyLoader for loading related navigation properties</param>
			public InventoryPool(EntityFramework.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
				: this()
			{
				// Only the loaders are set here; _ForceDetectChanges stays null until SetServices
				// supplies it.
				this._LazyLoader = lazyLoader;
				this._LoadInvoker = loadInvoker;
			}
		#endregion

		#region Entity Properties

		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID 
		{
			get
			{
				return this._RecordID;
			}
			set
			{
				if (this._RecordID != value) 
				{
					// PropertyChanging must run before the field is written and PropertyChanged
					// after it, so listeners see the old value first and then the new one.
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");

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
				return this._ChangeCtr;
			}
			set
			{
				// Byte arrays are compared by reference, so assigning a new array with the same
				// bytes still counts as a change and raises both events.
				if (this._ChangeCtr != value) 
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("ItemId")]
		public int ItemId 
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

		[MappedAttribute]
		[Column("LocationId")]
		public int LocationId 
		{
			get
			{
				return this._LocationId;
			}
			set
			{
				if (this._LocationId != value) 
				{
					this.SendPropertyChanging();
					this._LocationId = value;
					this.SendPropertyChanged("LocationId");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("ActualCost")]
		public decimal ActualCost 
		{
			get
			{
				return this._ActualCost;
			}
			set
			{
				// SQLDecimal overflow check, ensuring data will fit within its Precision and Scale
				if (this._ActualCost != value)
				{
					try
					{
						// This checks that the value fits SQL decimal(19,6), which leaves 13
						// digits before the point. For example, 12345678901234.5 needs 14 and
						// fails. The converted result is discarded, so a value that passes is
						// stored exactly as given.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception e)
					{
						// Because this throws before the second comparison, a value that fails the
						// check leaves the field unchanged and raises no events.
						throw new HuxleyExceptions.HuxleyDataException(ExceptionCodes.BusinessLayerCouldNotSetTheValue, e);
					}
				}

				if (this._ActualCost != value) 
				{
					this.SendPropertyChanging();
					this._ActualCost = value;
					this.SendPropertyChanged("ActualCost");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("Quantity")]
		public double Quantity 
		{
			get
			{
				return this._Quantity;
			}
			set
			{
				if (this._Quantity != value) 
				{
					this.SendPropertyChanging();
					this._Quantity = value;
					this.SendPropertyChanged("Quantity");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("Type")]
		public int Type 
		{
			get
			{
				return this._Type;
			}
			set
			{
				if (this._Type != value) 
				{
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("AverageCost")]
		public decimal AverageCost 
		{
			get
			{
				return this._AverageCost;
			}
			set
			{
				// SQLDecimal overflow check, ensuring data will fit within its Precision and Scale
				if (this._AverageCost != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception e)
					{
						throw new HuxleyExceptions.HuxleyDataException(ExceptionCodes.BusinessLayerCouldNotSetTheValue, e);
					}
				}

				if (this._AverageCost != value) 
				{
					this.SendPropertyChanging();
					this._AverageCost = value;
					this.SendPropertyChanged("AverageCost");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("IsClosed")]
		public bool IsClosed 
		{
			get
			{
				return this._IsClosed;
			}
			set
			{
				if (this._IsClosed != value) 
				{
					this.SendPropertyChanging();
					this._IsClosed = value;
					this.SendPropertyChanged("IsClosed");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Navigation Properties
		/// <summary>
		/// This navigation property is private, so code outside the class sets the item through
		/// ItemId, and only this setter updates the item's InventoryPool collection.
		/// </summary>
		[MappedAttribute]
		private Item Item
		{
			get
			{
				_LazyLoader?.Load(this, nameof(Item));
				_LoadInvoker?.Invoke(_Item);
				return _Item;
			}
			set
			{
				var currentEntity = _Item;
				if (!object.ReferenceEquals(currentEntity, value))
				{
					this.SendPropertyChanging();

					// _Item is cleared before calling Remove, so while the old item's collection
					// is being updated, this pool already points at no item.
					if (currentEntity != null) 
					{
						this._Item = null;
						currentEntity.InventoryPool.Remove(this);
					}

					this._Item = value;

					if (value != null) 
					{
						value.InventoryPool.Add(this);
						// The id is written straight to the field, so no separate ItemId events
						// fire. For example, linking an item whose RecordID is 7 sets ItemId to 7,
						// and unlinking sets it to 0.
						this._ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ItemId = 0;
					}

					this.SendPropertyChanged("Item");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		private Location Location
		{
			get
			{
				_LazyLoader?.Load(this, nameof(Location));
				_LoadInvoker?.Invoke(_Location);
				return _Location;
			}
			set
			{
				// Unlike Item, this setter updates no collection on the location, and
				// PropertyChanged fires before LocationId is updated.
				if (!object.ReferenceEquals(this._Location, value))
				{
					this.SendPropertyChanging();

					this._Location = value;

					this.SendPropertyChanged("Location");

					if (value != null) 
					{
						this._LocationId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._LocationId = 0;
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		public ICollection<InventoryTransaction> InventoryTransaction 
		{
			get
			{
				_LazyLoader?.Load(this, nameof(InventoryTransaction));
				_LoadInvoker?.Invoke<InventoryTransaction>(_InventoryTransaction);
				return _InventoryTransaction;
			}
			set
			{
				// The collection is replaced without an equality check or change events. Only a
				// NotifyingHashSet gets the entity services injected; any other ICollection is
				// stored as it is.
				this._InventoryTransaction = value;
				(value as NotifyingHashSet<InventoryTransaction>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		#endregion
		#region Entity State Management
			#region EntityServices
				#region Properties
					/// <summary>
					/// Navigation setters on related entities read this value to fill their
					/// foreign-key ids, so a new, unsaved pool supplies its current RecordID, which
					/// may be 0.
					/// </summary>
					int IEntityServices.RealId
					{
						get
						{
							return this.RecordID;
						}
					}
				#endregion
				#region Events
					#region Property Changing

						[field: NonSerialized()]
						public event PropertyChangingEventHandler PropertyChanging;

						protected virtual void SendPropertyChanging()
						{
							if ((this.PropertyChanging != null))
							{
								// A single shared args object with an empty property name is used,
								// so handlers of PropertyChanging cannot tell which property is
								// about to change.
								this.PropertyChanging(this, emptyChangingEventArgs);
							}
						}

					#endregion
					#region Property Changed
						[field: NonSerialized()]
						public event PropertyChangedEventHandler PropertyChanged;

						protected virtual void SendPropertyChanged(string propertyName)
						{
							if ((this.PropertyChanged != null))
							{
								this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
							}
						}

						private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
					#endregion
				#endregion
				#region Methods
					/// <summary>
					/// Each ??= calls its factory only when that service is missing, so calling
					/// this again never replaces a service that is already set; call ClearServices
					/// first to swap them.
					/// </summary>
					void IEntityServices.SetServices(Func<EntityFramework.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
					{
						_LazyLoader ??= lazyLoader();
						_LoadInvoker ??= loadInvoker();
						_ForceDetectChanges ??= forceDetectChanges();
					}

					void IEntityServices.ClearServices()
					{
						// After this, the navigation getters return their fields without loading
						// anything, and setters no longer trigger change detection.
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
						// The field is written directly, so resetting the key raises no property
						// events and triggers no change detection.
						this._RecordID = 0;
					}
				#endregion
			#endregion

			#region Navigation

					private void attach_InventoryTransaction(InventoryTransaction entity)
					{
						// The collection callbacks raise PropertyChanging on this pool but not
						// PropertyChanged; the transaction's own InventoryPool setter handles its
						// side of the link.
						this.SendPropertyChanging();
						entity.InventoryPool = this;
					}

					private void detach_InventoryTransaction(InventoryTransaction entity)
					{
						this.SendPropertyChanging();
						entity.InventoryPool = null;
					}
				#endregion
		#endregion

		#region ICloneable Members

			/// <summary>
			/// Chaining to this() first gives the copy its own notifying collection before
			/// CopyEntity copies the source's state into it.
			/// </summary>
			protected InventoryPool(InventoryPool source)
				: this()
			{
				Copy(source);
			}

		#endregion

		#endregion

		/// <summary>
		/// Custom PoolType business layer property. The PoolType will be based on the current Type of the InventoryPool.
		/// </summary>
		public InventoryPoolType PoolType
		{
			get
			{
				// The cast has no range check, so a stored Type that no InventoryPoolType member
				// defines is returned as an undefined enum value.
				return (InventoryPoolType)this.Type;
			}
			set
			{
				// Setting this goes through the Type setter, so the same change check, events and
				// change detection apply.
				this.Type = (int)value;
			}
		}

		/// <summary>
		/// Custom Id business layer property. Allows generics Id to be used on INotifyingCollections.
		/// </summary>
		public override int Id { get { return this.RecordID; } }

		#region ICloneable Members

			public ISAPIInventoryPool Clone()
			{
				// The clone is built through the protected copy constructor, so it starts with a
				// fresh transaction collection and then receives what CopyEntity copies.
				return new InventoryPool(this);
			}
			protected void Copy(InventoryPool inventoryPool)
			{
				CopyEntity(inventoryPool);
			}

		#endregion
	}
}

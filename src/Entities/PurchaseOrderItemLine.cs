using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System.Data.SqlTypes;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'PurchaseOrderItemLine'.
	/// </summary>
	[Serializable]
	public class PurchaseOrderItemLine : PurchaseOrderFinancialLine, ISAPIPurchaseOrderItemLine, IPurchaseOrderItemLine
	{
		[System.NonSerialized]
		public static int PurchaseOrderItemLine_TypeId = 7;
		#region Members
		private Nullable<decimal> _UnitCount;
		private string _UnitOfMeasure;
		private Nullable<decimal> _UnitAmount;
		private Nullable<decimal> _UnitAmountForeign;
		private decimal _PercentDiscount;
		private Nullable<int> _ItemId;
		private Nullable<int> _LocationId;
		private Nullable<decimal> _UnitAmountInclusive;
		private Nullable<decimal> _UnitAmountInclusiveForeign;
		[System.NonSerialized] private Item _Item;
		[System.NonSerialized] private Location _Location;
		private ICollection<ReceiveItemEventLine> _ReceiveItemEventLine;
		#endregion

		#region AppendedEntityMembers

		[System.NonSerialized] private IMutableAmount _totalAmount;
		[System.NonSerialized] private IMutableAmount _unitAmount;

		/// <summary>
		/// Called when This instance is created.
		/// </summary>
		private void OnCreated()
		{
			// These are set through the setters, so they raise change notifications. They also
			// make the unit amount wrapper usable, since it reads UnitAmount.Value.
			UnitCount = 0;
			UnitAmount = 0;

			// The handler is attached before the wrapper is built, and only on construction. A
			// deserialized instance does not re-attach it in OnDeserialized.
			this.PropertyChanged += this.OnPropertyChangedEvent;
			InitializeUnitAmount();
		}

		#endregion
		
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the Entity class.
		/// </summary>
		public PurchaseOrderItemLine() : base()
		{
			_Item = null;
			_Location = null;
			// The set is given this entity, so added receive lines are linked back to this line.
			_ReceiveItemEventLine = new NotifyingHashSet<ReceiveItemEventLine>(this);
			// This must match PurchaseOrderItemLine_TypeId, which is 7, the discriminator for this
			// line type.
			_Type = 7;
			OnCreated();
		}

		/// <summary>
		/// Initializes a new instance of the Entity class.
		/// </summary>
		/// <param name="lazyLoader">The lazy loader</param>
		/// <param name="loadInvoker">The load invoker</param>
		public PurchaseOrderItemLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,  ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;

		}
		#endregion
		#region Properties


		/// <summary> The decimal quantity of the length of this item sold/supplied and/or the quantity of the length of this service performed.</summary>
		[MappedAttribute]
		[Column("UnitCount")]
		public Nullable<decimal> UnitCount
		{
			get
			{
				return _UnitCount;
			}
			set
			{
				if (_UnitCount != value)
				{
					if(value != null){
						try 
						{
							//this evil little tricky ensures that the the value entered in 
							//here matches the sql server decimal value in the database
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch(Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidNumericPrecision, ex);
						}
									
					}
					
					// The notification order is changing, then the write, then changed, then a
					// forced change detection. Equal values return early, so a same-value
					// assignment raises nothing.
					SendPropertyChanging();
					_UnitCount = value; 
					SendPropertyChanged("UnitCount");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> A unit of measure to describe the quantity of this item being sold/supplied. IE! Boxes 10, UnitOfMeasure = Boxes</summary>
		[MappedAttribute]
		[StringLength(5)]
		[Column("UnitOfMeasure")]
		public string UnitOfMeasure
		{
			get
			{
				return _UnitOfMeasure;
			}
			set
			{
				if (_UnitOfMeasure != value)
				{					
					SendPropertyChanging();
					_UnitOfMeasure = value; 
					SendPropertyChanged("UnitOfMeasure");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> Purchase Cost of a single unit of this item.</summary>
		[MappedAttribute]
		[Column("UnitAmount")]
		public Nullable<decimal> UnitAmount
		{
			get
			{
				return _UnitAmount;
			}
			set
			{
				if (_UnitAmount != value)
				{
					if(value != null){
						try 
						{
							//this evil little tricky ensures that the the value entered in 
							//here matches the sql server decimal value in the database
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch(Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidNumericPrecision, ex);
						}
									
					}
					
					SendPropertyChanging();
					_UnitAmount = value; 
					SendPropertyChanged("UnitAmount");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> Purchase Cost of a single unit of this item with the company foreign currency.</summary>
		[MappedAttribute]
		[Column("UnitAmountForeign")]
		public Nullable<decimal> UnitAmountForeign
		{
			get
			{
				return _UnitAmountForeign;
			}
			set
			{
				if (_UnitAmountForeign != value)
				{
					if(value != null){
						try 
						{
							//this evil little tricky ensures that the the value entered in 
							//here matches the sql server decimal value in the database
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch(Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidNumericPrecision, ex);
						}
									
					}
					
					SendPropertyChanging();
					_UnitAmountForeign = value; 
					SendPropertyChanged("UnitAmountForeign");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> Percent discount as in for example 5% discount on purchase.</summary>
		[MappedAttribute]
		[Column("PercentDiscount")]
		public decimal PercentDiscount
		{
			get
			{
				return _PercentDiscount;
			}
			set
			{
				if (_PercentDiscount != value)
				{
					try 
					{
						//this evil little tricky ensures that the the value entered in 
						//here matches the sql server decimal value in the database
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidNumericPrecision, ex);
					}
									
					
					SendPropertyChanging();
					_PercentDiscount = value; 
					SendPropertyChanged("PercentDiscount");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> The Item</summary>
		[MappedAttribute]
		[Column("ItemId")]
		public Nullable<int> ItemId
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
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> The Location of the Item being purchased</summary>
		[MappedAttribute]
		[Column("LocationId")]
		public Nullable<int> LocationId
		{
			get
			{
				return _LocationId;
			}
			set
			{
				if (_LocationId != value)
				{					
					SendPropertyChanging();
					_LocationId = value; 
					SendPropertyChanged("LocationId");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> Amount inclusive of tax.</summary>
		[MappedAttribute]
		[Column("UnitAmountInclusive")]
		public Nullable<decimal> UnitAmountInclusive
		{
			get
			{
				return _UnitAmountInclusive;
			}
			set
			{
				if (_UnitAmountInclusive != value)
				{
					if(value != null){
						try 
						{
							//this evil little tricky ensures that the the value entered in 
							//here matches the sql server decimal value in the database
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch(Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidNumericPrecision, ex);
						}
									
					}
					
					SendPropertyChanging();
					_UnitAmountInclusive = value; 
					SendPropertyChanged("UnitAmountInclusive");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> Amount inclusive of tax in the Foreign Currency.</summary>
		[MappedAttribute]
		[Column("UnitAmountInclusiveForeign")]
		public Nullable<decimal> UnitAmountInclusiveForeign
		{
			get
			{
				return _UnitAmountInclusiveForeign;
			}
			set
			{
				if (_UnitAmountInclusiveForeign != value)
				{
					if(value != null){
						try 
						{
							//this evil little tricky ensures that the the value entered in 
							//here matches the sql server decimal value in the database
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch(Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidNumericPrecision, ex);
						}
									
					}
					
					SendPropertyChanging();
					_UnitAmountInclusiveForeign = value; 
					SendPropertyChanged("UnitAmountInclusiveForeign");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary> Gets / sets related entity of type 'Item' which has a master/detail relation to this entity.</summary>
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
				var oldValue = _Item;
				if(oldValue != value)
				{
					SendPropertyChanging();
					// The field is cleared before removing this line from the old item's
					// collection. That lets any callback from that collection see this line as
					// already detached.
					if(oldValue != null)
					{
						_Item = null;
						oldValue.PurchaseOrderItemLine.Remove(this);
					}
					_Item = value;
					if(value != null)
					{
					    // The line is added to the new item's collection, and ItemId is taken from
					    // the item's RealId. The ItemId field is written directly, so no separate
					    // ItemId change is raised.
					    value.PurchaseOrderItemLine.Add(this);
						_ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ItemId = default(Nullable<int>);
					}
					SendPropertyChanged("Item");
					this.ForceDetectChanges();
				}
			}
		}	
		/// <summary> Gets / sets related entity of type 'Location' which has a master/detail relation to this entity.</summary>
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
				if(_Location != value)
				{
					SendPropertyChanging();
	
					_Location = value;
	
					SendPropertyChanged("Location");
					// Unlike Item, no inverse collection is kept. Only LocationId is synced, after
					// the Location change is raised.
					if(value != null)
					{
						_LocationId = ((IEntityServices)value).RealId;
					}
					else
					{
						_LocationId = default(Nullable<int>);
					}
					this.ForceDetectChanges();
				}
			}
		}	

		/// <summary> Gets / sets related entities of type 'ReceiveItemEventLine' to this entity.</summary>
		[MappedAttribute]
		public ICollection<ReceiveItemEventLine> ReceiveItemEventLine
		{
			get 
			{
				_LazyLoader?.Load(this, nameof(ReceiveItemEventLine));
				_LoadInvoker?.Invoke(_ReceiveItemEventLine); 
				return _ReceiveItemEventLine; 
			}
			set 
			{ 
				_ReceiveItemEventLine = value; 
				// Only a NotifyingHashSet gets back-links injected. Any other collection is stored
				// as given.
				var val = value as NotifyingHashSet<ReceiveItemEventLine>;
				val?.InjectEntityServices(this);
				this.ForceDetectChanges(); 
			}
		}			
	
			
	
		#endregion		
		#region Custom Methods

		/// <summary> Copy Constructor</summary>
		protected PurchaseOrderItemLine(PurchaseOrderItemLine source) : this()
		{
			// this() runs OnCreated first, so the copied values replace the zero defaults and the
			// handler is already attached.
			this.Copy(source);
		}
		#endregion
		#region Clone


		/// <summary>Clones this instance.</summary>		
		/// <returns>A clone of this instance.</returns>
		public override ISAPIPurchaseOrderLineBase Clone()
		{
			return new PurchaseOrderItemLine(this);
		}
		#endregion
		#region IItemLine Members
		decimal IItemLine.UnitCount { get => ((IVoucherItemLine)this).UnitCount; set => ((IVoucherItemLine)this).UnitCount = value; }
		/// <summary>
		/// The setter writes through the wrapper, which goes through the UnitAmount setter and its
		/// precision check.
		/// </summary>
		decimal IItemLine.UnitAmount { get => ((IVoucherItemLine)this).UnitAmount.Value; set => ((IVoucherItemLine)this).UnitAmount.Value = value; }
		#endregion
		#region IVoucherItemLine Members

		decimal IVoucherItemLine.UnitCount
		{
			// The non-null interface view rejects a missing count instead of treating it as zero.
			get { return UnitCount ?? throw new HuxleyDataException(ExceptionCodes.InvalidOperation); }
			set { UnitCount = value; }
		}

		IMutableAmount IVoucherItemLine.UnitAmount => _unitAmount;

		decimal? IVoucherItemLine.UnitAmountForeign
		{
			get { return UnitAmountForeign; }
			set { UnitAmountForeign = value; }
		}

		IMutableAmount IVoucherItemLine.TotalAmount
		{
			get
			{
				InitializeTotalAmount();
				return _totalAmount;
			}
		}

		decimal? IVoucherItemLine.TotalAmountForeign
		{
			get { return AmountForeign; }
			// A null foreign total is stored as zero.
			set { AmountForeign = value.GetValueOrDefault(); }
		}

		decimal IVoucherItemLine.PercentDiscount
		{
			get { return PercentDiscount; }
			set { PercentDiscount = value; }
		}

		int? IVoucherItemLine.ItemId
		{
			get { return ItemId; }
			set { ItemId = value; }
		}

		public override void Reverse()
		{
			base.Reverse();
			((IVoucherItemLine)this).UnitCount *= -1;
		}

		#endregion

		#region Helpers
		private void InitializeTotalAmount()
		{
			// This is recreated on each TotalAmount read, so it always reads and writes the
			// current Amount of the base line.
			_totalAmount = new MutableAmount(() => Amount, _v => Amount = _v);
		}

		private void InitializeUnitAmount()
		{
			// Reading through this wrapper takes UnitAmount.Value, so it throws when UnitAmount is
			// null. OnCreated sets UnitAmount to zero first, so a new line reads as 0.
			_unitAmount = new MutableAmount(() => UnitAmount.Value, _v => UnitAmount = _v);
		}

		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			// The unit amount wrapper is not serialized, so it must be rebuilt after
			// deserialization or the UnitAmount view of IVoucherItemLine would be null. The total
			// amount wrapper is rebuilt on every read, so it needs no step here.
			InitializeUnitAmount();
		}

		#endregion

		public static PurchaseOrderItemLine CreateFromDynamic(dynamic dynamicOrderLine)
		{
			var item = new PurchaseOrderItemLine();
			// The base members are filled first. The members below then overwrite the defaults
			// that the constructor set, such as UnitCount and UnitAmount being zero.
			PurchaseOrderFinancialLine.CreateFromDynamic(item, dynamicOrderLine);

			// Fields are set directly, which skips the precision checks, change notifications and
			// change detection that the property setters run. Each dynamic member must convert to
			// the field type at runtime, or the dynamic binder throws.
			item._ItemId = dynamicOrderLine.ItemId;
			item._LocationId = dynamicOrderLine.LocationId;
			item._PercentDiscount = dynamicOrderLine.PercentDiscount;
			item._UnitAmount = dynamicOrderLine.UnitAmount;
			item._UnitAmountForeign = dynamicOrderLine.UnitAmountForeign;
			item._UnitAmountInclusive = dynamicOrderLine.UnitAmountInclusive;
			item._UnitAmountInclusiveForeign = dynamicOrderLine.UnitAmountInclusiveForeign;
			item._UnitCount = dynamicOrderLine.UnitCount;
			item._UnitOfMeasure = dynamicOrderLine.UnitOfMeasure;

			return item;
		}
	}
}

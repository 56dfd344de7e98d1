/*
 * Holds a sale-order item line template as an entity whose unit count, unit of measure, unit
 * amounts, discount, item id and location id map to database columns. Each setter ignores an
 * unchanged value and checks that decimals fit precision 19, scale 6. It then raises changing and
 * changed notifications and forces change detection. The Item and Location properties lazy-load
 * their targets and copy each target's RealId into the matching id field. The unit amount is also
 * exposed as an IMutableAmount wrapper that reads and writes through the UnitAmount property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.ValidationFramework;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{

	[Serializable()]
	public class SaleOrderItemLineTemplate : SaleOrderFinancialLineTemplate, ISaleOrderItemLineTemplate, ISAPISaleOrderItemLineTemplate 
	{
		/// <summary>
		/// The constructor also assigns the same value, 8, to _Type.
		/// </summary>
		[NonSerialized]
		public static int SaleOrderItemLineTemplate_TypeId = 8;
		/// <summary>
		/// These backing fields are written directly by the relationship setters as well as by
		/// their own property setters.
		/// </summary>
		private decimal _UnitCount;
		private string _UnitOfMeasure;
		private decimal _UnitAmount;
		private decimal _UnitAmountForeign;
		private decimal _PercentDiscount;
		private int? _ItemId;
		private int? _LocationId;

		[NonSerialized]
		private Item _Item;

		[NonSerialized]
		private Location _Location;

		/// <summary>
		/// The serializer skips this field, so OnDeserialized must rebuild it or it would be null
		/// after a round trip.
		/// </summary>
		[NonSerialized]
		private IMutableAmount _unitAmount;


		#region Construction
		/// <summary>
		/// On a new object _UnitAmount is already 0, so assigning 0 here fails the setter's
		/// equality check and raises no notification.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
			UnitAmount = 0;
			InitializeUnitAmount();
		}

		public SaleOrderItemLineTemplate()
			: base()
		{
			_Item = null;
			_Location = null;
			_Type = 8;
			OnCreated();
		}

		/// <summary>
		/// Chaining to this() runs OnCreated before the loaders are stored.
		/// </summary>
		public SaleOrderItemLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Fields

		[Mapped()]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
		public decimal UnitCount
		{
			get
			{
				return _UnitCount;
			}
			set
			{
				if (_UnitCount != value)
				{
					try {
						// The converted result is discarded; the call only checks that the value
						// fits. A value needing more than 13 digits before the point cannot fit
						// precision 19, scale 6.
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch(Exception ex){
						// The field keeps its old value and no notification is raised when the
						// check fails.
						throw new HuxleyDataException(ExceptionCodes.GenericDBConversionError, ex);
					}
					// Changing is raised before the write and changed after it, then change
					// detection runs, so listeners see the old and new states in that order.
					SendPropertyChanging();
					_UnitCount = value;
					SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(5)]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitOfMeasure")]
		public string UnitOfMeasure
		{
			get
			{
				return _UnitOfMeasure;
			}
			set
			{
				// Null and an empty string count as different values; the length limit of 5 is not
				// checked in this setter.
				if (_UnitOfMeasure != value)
				{
					SendPropertyChanging();
					_UnitOfMeasure = value;
					SendPropertyChanged("UnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitAmount")]
		public decimal UnitAmount
		{
			get
			{
				return _UnitAmount;
			}
			set
			{
				if (_UnitAmount != value)
				{
					try {
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch(Exception ex){
						throw new HuxleyDataException(ExceptionCodes.GenericDBConversionError, ex);
					}
					SendPropertyChanging();
					_UnitAmount = value;
					SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountForeign")]
		public decimal UnitAmountForeign
		{
			get
			{
				return _UnitAmountForeign;
			}
			set
			{
				if (_UnitAmountForeign != value)
				{
					try {
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch(Exception ex){
						throw new HuxleyDataException(ExceptionCodes.GenericDBConversionError, ex);
					}
					SendPropertyChanging();
					_UnitAmountForeign = value;
					SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[System.ComponentModel.DataAnnotations.Schema.Column("PercentDiscount")]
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
					try {
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
					}
					catch(Exception ex){
						throw new HuxleyDataException(ExceptionCodes.GenericDBConversionError, ex);
					}
					SendPropertyChanging();
					_PercentDiscount = value;
					SendPropertyChanged("PercentDiscount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[System.ComponentModel.DataAnnotations.Schema.Column("ItemId")]
		public int? ItemId
		{
			get
			{
				return _ItemId;
			}
			set
			{
				// Lifted comparison treats null and 0 as different, so clearing a zero id still
				// notifies.
				if (_ItemId != value)
				{
					SendPropertyChanging();
					_ItemId = value;
					SendPropertyChanged("ItemId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[System.ComponentModel.DataAnnotations.Schema.Column("LocationId")]
		public int? LocationId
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
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Relationships

		[Mapped()]
		private Item Item
		{
			get
			{
				// The lazy loader fills _Item first, and the load invoker then receives whatever
				// was loaded, possibly null.
				_LazyLoader?.Load(this, nameof(Item));
				_LoadInvoker?.Invoke(_Item);
				return _Item;
			}
			set
			{
				Item previousValue = _Item;
				if (previousValue != value)
				{
					SendPropertyChanging();
					// _Item is cleared before the old item's collection drops this line.
					if (previousValue != null)
					{
						_Item = null;
						previousValue.SaleOrderItemLineTemplate.Remove(this);
					}
					_Item = value;
					if (value != null)
					{
						value.SaleOrderItemLineTemplate.Add(this);
						// The id is written to the field, not through ItemId, so only the "Item"
						// notification is raised.
						_ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ItemId = null;
					}
					SendPropertyChanged("Item");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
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
				Location previousValue = _Location;
				if (previousValue != value)
				{
					// No collection on the location side is updated. The changed notification is
					// raised before _LocationId is updated.
					SendPropertyChanging();
					{
						_Location = value;
						SendPropertyChanged("Location");
						if (value != null)
						{
							_LocationId = ((IEntityServices)value).RealId;
						}
						else
						{
							_LocationId = null;
						}
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Clone

		/// <summary>
		/// this() sets the defaults and builds the wrapper before CopyEntity copies from the
		/// source.
		/// </summary>
		protected SaleOrderItemLineTemplate(SaleOrderItemLineTemplate source) : this()
		{
			CopyEntity(source);
		}

		private void InitializeUnitAmount()
		{
			// The delegates route writes through the UnitAmount setter, so the precision check and
			// notifications apply to them too.
			this._unitAmount = new BusinessLayer.Utilities.MutableAmount(() => this.UnitAmount, _v => this.UnitAmount = _v);
		}

		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
		{
			this.InitializeUnitAmount();
		}

		public override ISAPISaleOrderLineTemplateBase Clone()
		{
			// The clone is built through the copy constructor, so it gets its own notification
			// handler and its own wrapper.
			return new SaleOrderItemLineTemplate(this);
		}
		#endregion

		VALNEVIK.Huxley.API.Core.IMutableAmount  VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderItemLineTemplate.UnitAmount 
		{
			// A new wrapper is created on each access, but every wrapper reads and writes the same
			// UnitAmount property.
			get
			{
				this.InitializeUnitAmount();
				return this._unitAmount;
			}
		}
	}
}

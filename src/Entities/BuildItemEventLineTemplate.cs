/*
 * Holds one line of a build-item event template: a nullable unit count, unit amount and foreign
 * unit amount, plus optional item and location references. Each mapped setter skips unchanged
 * values, validates decimals, raises PropertyChanging, stores the value, raises PropertyChanged
 * and then forces change detection. The private Item and Location navigations keep ItemId and
 * LocationId in step with the referenced entity, and they lazy-load before returning.
 */
#pragma warning restore

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Data.SqlTypes;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq.Expressions;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.ChangeTracking;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Huxley.API;
	using Utilities;
	using VALNEVIK.Huxley.Utilities.Context;


	[Serializable()]
	public class BuildItemEventLineTemplate : BusinessEventLineTemplate
	{
		/// <summary>
		/// Tags the instance with the BuildItemEventLineTemplate event type code and starts with no
		/// loaded navigations.
		/// </summary>
		public BuildItemEventLineTemplate()
		{
            _Location = null;
            _Item = null;
			this._Type = (Byte)Enums.AlphaEventType.BuildItemEventLineTemplate;
		}

		/// <summary>
		/// Chains to the parameterless constructor first so the type code is set, then keeps the
		/// injected loader services that the navigation getters use.
		/// </summary>
		public BuildItemEventLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			:this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;

		}


		[NonSerialized]
		public static int BuildItemEventLineTemplate_TypeId = (Byte)Enums.AlphaEventType.BuildItemEventLineTemplate;
		private Decimal? _UnitCount;
		private Decimal? _UnitAmount;
		private Decimal? _UnitAmountForeign;
		private Int32? _ItemId;
		private Int32? _LocationId;
		[NonSerialized()]
		private Location _Location;
		[NonSerialized()]
		private Item _Item;

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
		public Decimal? UnitCount
		{
			get
			{
				return _UnitCount;
			}
			set
			{
				if (_UnitCount != value)
				{
					try
					{
						// Only checks that the value fits precision 19, scale 6, which leaves 13
						// integer digits, so 12345678901234 fails. The converted result is
						// discarded, so the original value is what gets stored.
						if(value != null)
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
					}
					catch(Exception e)
					{
						// Any conversion failure is rethrown as HuxleyDataException T10012.
						// Because this runs before SendPropertyChanging, a rejected value raises
						// no events and leaves the field unchanged.
						throw new HuxleyDataException(ExceptionCodes.T10012,e);
					}
					// PropertyChanging is raised before the field changes and PropertyChanged
					// after it, followed by forced change detection through IEntityServices.
					SendPropertyChanging();
					this._UnitCount = value;
					this.SendPropertyChanged("UnitCount");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitAmount")]
		public Decimal? UnitAmount
		{
			get
			{
				return _UnitAmount;
			}
			set
			{
				if (_UnitAmount != value)
				{
					try
					{
						if(value != null)
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
					}
					catch(Exception e)
					{
						throw new HuxleyDataException(ExceptionCodes.T10012,e);
					}
					SendPropertyChanging();
					this._UnitAmount = value;
					this.SendPropertyChanged("UnitAmount");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountForeign")]
		public Decimal? UnitAmountForeign
		{
			get
			{
				return _UnitAmountForeign;
			}
			set
			{
				if (_UnitAmountForeign != value)
				{
					try
					{
						if(value != null)
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
					}
					catch(Exception e)
					{
						throw new HuxleyDataException(ExceptionCodes.T10012,e);
					}
					SendPropertyChanging();
					this._UnitAmountForeign = value;
					this.SendPropertyChanged("UnitAmountForeign");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("ItemId")]
		public Int32? ItemId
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
					this._ItemId = value;
					this.SendPropertyChanged("ItemId");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("LocationId")]
		public Int32? LocationId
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
					this._LocationId = value;
					this.SendPropertyChanged("LocationId");

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}
		


		[MappedAttribute()]
		private Huxley.BusinessLayer.Entities.Location Location
		{
			get
			{
				// When a lazy loader is present, the Location navigation is loaded into _Location
				// if needed. Without one, the field is returned as it stands, possibly null, and
				// is then handed to the load invoker.
				_LazyLoader?.Load(this, "Location");
				_LoadInvoker?.Invoke(this._Location);
				return this._Location;
			}
			set
			{
				if (this._Location != value)
				{
					this.SendPropertyChanging();
					this._Location = value;
					this.SendPropertyChanged("Location");
					
					// Assigning the navigation rewrites the foreign key field directly from the
					// entity's RealId and bypasses the LocationId setter, so no separate
					// LocationId notification is raised. Clearing the navigation sets the key to
					// null.
					if (value != null)
					{
						this._LocationId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._LocationId = null;
					}
					

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}	

		[MappedAttribute()]
		private Huxley.BusinessLayer.Entities.Item Item
		{
			get
			{
				_LazyLoader?.Load(this, "Item");
				_LoadInvoker?.Invoke(this._Item);
				return this._Item;
			}
			set
			{
				if (this._Item != value)
				{
					this.SendPropertyChanging();
					this._Item = value;
					this.SendPropertyChanged("Item");
					
					// Uses the same key synchronisation as Location: ItemId follows the assigned
					// Item's RealId, or becomes null when the item is cleared.
					if (value != null)
					{
						this._ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ItemId = null;
					}
					

                    (this as IEntityServices).ForceDetectChanges();
				}
			}
		}	
	}
}
#pragma warning restore

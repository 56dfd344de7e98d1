/*
 * Represents a quote line that carries an item, with its unit count, unit of measure, domestic,
 * foreign and tax-inclusive unit amounts, percent discount and item link. Each mapped setter
 * ignores an unchanged value, checks that decimals fit SQL precision 19, scale 6, raises changing
 * and changed notifications and forces change detection. The private Item navigation keeps the
 * item's line collection and ItemId in step. A MutableAmount wrapper over UnitAmount is exposed
 * through IVoucherItemLine and is rebuilt after construction and deserialization.
 * CreateFromDynamic fills backing fields directly, with none of the setter checks.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.SqlTypes;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.Services.API.OrderQuotes;
	using VALNEVIK.Huxley.Utilities.Context;
	
// MdFileTag: {4C13A4F7-A236-40FC-8223-47A010ACD34A}

///<summary>
/// An Sale Quote Item Line object
/// </summary>
[Serializable]
public class SaleQuoteItemLine : SaleQuoteFinancialLine, ISAPISaleQuoteItemLine, ISaleQuoteItemLine, IVoucherItemLine
{
		/// <summary>
		/// Runs from the parameterless constructor, which every other constructor chains to, so
		/// each instance gets the property-changed handler and a unit amount wrapper.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += this.OnPropertyChangedEvent;
			
			this.InitializeUnitAmount();
		}

		public SaleQuoteItemLine()
		{
			_Item = null;
			// Uses the same type code as SaleQuoteItemLine_TypeId.
			_Type = 8;
			OnCreated();
		}
#region Fields

		private decimal _UnitCount;

		private string _UnitOfMeasure;

		private decimal _UnitAmount;
		private decimal? _UnitAmountForeign;

		private decimal _PercentDiscount;

		private int? _ItemId;

		private decimal? _UnitAmountInclusive;
		private decimal? _UnitAmountInclusiveForeign;

		[NonSerialized]
		private Item _Item;

		/// <summary>
		/// Not serialized, so OnDeserialized rebuilds it; it stays null until then.
		/// </summary>
		[NonSerialized]
		private IMutableAmount _unitAmount;

		[NonSerialized]
		public static int SaleQuoteItemLine_TypeId = 8;
#endregion

#region Constructors


		/// <summary>
		/// Constructor used by the ORM
		/// </summary>
		/// <param name="lazyLoader">The lazyloader for the property accessor</param>
		public SaleQuoteItemLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// The Item getter uses these two when they are non-null; a line built with the
			// parameterless constructor never lazy-loads.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
#endregion

#region Properties (Public)
		
		
		/// <summary>
		/// Gets or sets the unit count.
		/// </summary>
		/// <value>The unit count.</value>
		[Mapped]
		[Column("UnitCount")]
		public decimal UnitCount
		{
			get { return this._UnitCount; }
			set
			{
				// Setting the value it already holds does nothing: no validation, no events, no
				// change detection.
				if (this._UnitCount != value)
				{
					try
					{
						// The converted result is discarded and only a failure matters. Precision
						// 19 with scale 6 leaves 13 integer digits, so a 14-digit value such as
						// 10,000,000,000,000 is rejected.
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception e)
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidNumberPrecisionScale, e);
					}
					// Changing is raised before the field is written and changed after it, so
					// listeners see the old value first and then the new one.
					this.SendPropertyChanging();
					this._UnitCount = value;
					this.SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		
		/// <summary>
		/// Gets or sets the unit of measure.
		/// </summary>
		/// <value>The unit of measure.</value>
		[Mapped]
		[StringLength(5)]
		[Column("UnitOfMeasure")]
		public string UnitOfMeasure
		{
			get { return this._UnitOfMeasure; }
			set
			{
				if (this._UnitOfMeasure != value)
				{
					this.SendPropertyChanging();
					this._UnitOfMeasure = value;
					this.SendPropertyChanged("UnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		
		/// <summary>
		/// Gets or sets the unit amount.
		/// </summary>
		/// <value>The unit amount.</value>
		[Mapped]
		[Column("UnitAmount")]
		public decimal UnitAmount
		{
			get { return this._UnitAmount; }
			set
			{
				if (this._UnitAmount != value)
				{
					try
					{
						// Same precision 19, scale 6 check as UnitCount, with the failure wrapped
						// in a HuxleyDataException.
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception e)
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidNumberPrecisionScale, e);
					}
					this.SendPropertyChanging();
					this._UnitAmount = value;
					this.SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmountForeign")]
		public decimal? UnitAmountForeign
		{
			get { return this._UnitAmountForeign; }
			set
			{
				if (this._UnitAmountForeign != value)
				{
					// Null is accepted and skips the precision check; only a present value is
					// validated.
					if (value != null)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidNumberPrecisionScale, e);
						}
					}
					this.SendPropertyChanging();
					this._UnitAmountForeign = value;
					this.SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		/// <summary>
		/// Gets or sets the percent discount.
		/// </summary>
		/// <value>The percent discount.</value>
		[Mapped]
		[Column("PercentDiscount")]
		public decimal PercentDiscount
		{
			get { return this._PercentDiscount; }
			set
			{
				if (this._PercentDiscount != value)
				{
					try
					{
						// A discount is checked like an amount, against 13 integer digits and 6
						// decimals.
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception e)
					{
						throw new HuxleyDataException(ExceptionCodes.InvalidNumberPrecisionScale, e);
					}
					this.SendPropertyChanging();
					this._PercentDiscount = value;
					this.SendPropertyChanged("PercentDiscount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		
		/// <summary>
		/// Gets or sets the item id.
		/// </summary>
		/// <value>The item id.</value>
		[Mapped]
		[Column("ItemId")]
		public int? ItemId
		{
			get { return this._ItemId; }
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
		[Column("UnitAmountInclusive")]
		public decimal? UnitAmountInclusive
		{
			get { return this._UnitAmountInclusive; }
			set
			{
				if (this._UnitAmountInclusive != value)
				{
					// As with UnitAmountForeign, clearing to null always passes.
					if (value != null)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidNumberPrecisionScale, e);
						}
					}
					this.SendPropertyChanging();
					this._UnitAmountInclusive = value;
					this.SendPropertyChanged("UnitAmountInclusive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmountInclusiveForeign")]
		public decimal? UnitAmountInclusiveForeign
		{
			get { return this._UnitAmountInclusiveForeign; }
			set
			{
				if (this._UnitAmountInclusiveForeign != value)
				{
					if (value != null)
					{
						try
						{
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.InvalidNumberPrecisionScale, e);
						}
					}
					this.SendPropertyChanging();
					this._UnitAmountInclusiveForeign = value;
					this.SendPropertyChanged("UnitAmountInclusiveForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation that the ORM maps; callers set ItemId or use CreateFromDynamic
		/// instead.
		/// </summary>
		[Mapped]
		private Item Item
		{
			get
			{
				// Asks the lazy loader to fill _Item, then passes the result to the load invoker,
				// before returning it.
				if (this._LazyLoader != null) this._LazyLoader.Load(this, "Item");
				if (this._LoadInvoker != null) this._LoadInvoker.Invoke(this._Item);
				return this._Item;
			}
			set
			{
				var previousValue = this._Item;
				if (previousValue != value)
				{
					this.SendPropertyChanging();
					// The field is cleared before Remove, so the line no longer points at the old
					// item while that item's collection drops it.
					if (previousValue != null)
					{
						this._Item = null;
						previousValue.SaleQuoteItemLine.Remove(this);
					}
					this._Item = value;
					if (value != null)
					{
						// Adds this line to the new item's collection, keeping both sides of the
						// relation consistent.
						value.SaleQuoteItemLine.Add(this);
						// ItemId is taken from the item's RealId and written to the field
						// directly, so no separate ItemId notification is raised; clearing Item
						// sets ItemId to null.
						this._ItemId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ItemId = null;
					}
					this.SendPropertyChanged("Item");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
#endregion
#region Methods (Protected)
		/// <summary>
		/// Initializes a new instance of the object. Clone constructor.
		/// </summary>
		/// <remarks>Don't expose this constructor</remarks>
		/// <param name="source">The source.</param>
		protected SaleQuoteItemLine(SaleQuoteItemLine source) : this()
		{
			// Runs after this(), so the handler and wrapper already exist when the source's values
			// are copied in.
			this.Copy(source);
		}
		#endregion


		/// <summary>
		/// Each read builds a new wrapper. Its getter and setter go through the UnitAmount
		/// property, so writes through it are validated and raise notifications.
		/// </summary>
		IMutableAmount IVoucherItemLine.UnitAmount
		{
			get
			{
				this.InitializeUnitAmount();
				return this._unitAmount;
			}
		}

		decimal? IVoucherItemLine.UnitAmountForeign
		{
			get { return this.UnitAmountForeign; }
			set { this.UnitAmountForeign = value; }
		}

		public IMutableAmount TotalAmount { get; private set; }

		public decimal? TotalAmountForeign { get; set; }

		/// <summary>
		/// Returns a new line filled through the copy constructor.
		/// </summary>
		public override ISAPISaleQuoteLineBase Clone()
		{
			return new SaleQuoteItemLine(this);
		}

		void InitializeUnitAmount()
		{
			// The lambdas capture this, so the wrapper always reflects the current UnitAmount
			// rather than a snapshot.
			this._unitAmount = new MutableAmount(() => this.UnitAmount, value => this.UnitAmount = value);
		}

		#region On De-SerializationMethods

		/// <summary>
		/// The unit amount wrapper is not serialized, so it is recreated here after a deserialized
		/// instance is restored.
		/// </summary>
		[OnDeserialized]
		// ReSharper disable once UnusedMember.Local
		void OnDeserialized(StreamingContext context)
		{
			this.InitializeUnitAmount();
		}

		#endregion

		/// <summary>
		/// Builds a line from a dynamic source. Missing members or values that cannot convert fail
		/// at run time through the dynamic binder.
		/// </summary>
		public static SaleQuoteItemLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			var quoteLine = new SaleQuoteItemLine();

			// The base type copies the fields shared by all financial lines onto the new instance
			// first.
			SaleQuoteFinancialLine.CreateFromDynamic(quoteLine, dynamicQuoteLine);

			// Backing fields are assigned directly, so there is no precision check, no
			// notification and no forced change detection. Only ItemId is set; the Item navigation
			// is left unloaded.
			quoteLine._ItemId = dynamicQuoteLine.ItemId;
			quoteLine._PercentDiscount = dynamicQuoteLine.PercentDiscount;
			quoteLine._UnitAmount = dynamicQuoteLine.UnitAmount;
			quoteLine._UnitAmountForeign = dynamicQuoteLine.UnitAmountForeign;
			quoteLine._UnitAmountInclusive = dynamicQuoteLine.UnitAmountInclusive;
			quoteLine._UnitAmountInclusiveForeign = dynamicQuoteLine.UnitAmountInclusiveForeign;
			quoteLine._UnitCount = dynamicQuoteLine.UnitCount;
			quoteLine._UnitOfMeasure = dynamicQuoteLine.UnitOfMeasure;
			
			return quoteLine;
		}
	}
}

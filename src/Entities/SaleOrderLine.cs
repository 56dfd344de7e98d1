/*
 * Sale order line entity holding a unit count, a unit of measure, unit amounts in domestic and
 * foreign currency (with and without the "Inclusive" variants) and a percent discount, each mapped
 * to its own column. Every decimal setter does nothing when the value is unchanged, rejects values
 * that will not fit a SQL decimal of precision 19 and scale 6, and then raises change
 * notifications and forces change detection. SetUnitAmountInclusive fills the inclusive unit
 * amounts from the line amount plus effective tax, or copies the plain unit amounts.
 * CreateFromDynamic writes the backing fields directly, so it skips those checks and
 * notifications.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Extensions;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.ValidationFramework;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Sale order line
	/// </summary>
	[Serializable]
	public class SaleOrderLine : SaleOrderFinancialLine, ISAPISaleOrderLine
	{


		#region SaleOrderLine Private Properties
		/// <summary>
		/// Backing fields for the mapped properties below; CreateFromDynamic assigns them without
		/// going through the setters.
		/// </summary>
		private Nullable<decimal> _UnitCount;
		private string _UnitOfMeasure;
		private Nullable<decimal> _UnitAmount;
		private Nullable<decimal> _UnitAmountForeign;
		private Nullable<decimal> _UnitAmountInclusive;
		private Nullable<decimal> _UnitAmountInclusiveForeign;
		private Nullable<decimal> _PercentDiscount;
		#endregion

		[NonSerialized]
		public static int SaleOrderLine_TypeId = 5;

		public SaleOrderLine()
		{
			// Same value as SaleOrderLine_TypeId.
			_Type = 5;
		}

		/// <summary>
		/// Chains to the parameterless constructor so the type value is set before the loaders are
		/// stored.
		/// </summary>
		public SaleOrderLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[Mapped]
		[Column("UnitCount")]
		public Nullable<decimal> UnitCount
		{
			get { return _UnitCount; }
			set
			{
				// Nullable comparison treats two nulls as equal, so setting null over null raises
				// no notifications.
				if (_UnitCount != value)
				{
					if (value != null)
					{
						try
						{
							// The converted value is discarded; the call only makes a value throw
							// when it needs more than 13 digits before the point (precision 19
							// minus scale 6), and that failure is rethrown as E_10012. The
							// original decimal is what gets stored.
							SqlDecimal sqlValue = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.E_10012, ex);
						}
					}
					// Order matters: changing is raised before the field is written and changed
					// after it, then change detection is forced.
					SendPropertyChanging();
					_UnitCount = value;
					SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The length limit is only an attribute; this setter does not check it.
		/// </summary>
		[Mapped]
		[StringLength(5), Column("UnitOfMeasure")]
		public string UnitOfMeasure
		{
			get { return _UnitOfMeasure; }
			set
			{
				if (_UnitOfMeasure != value)
				{
					SendPropertyChanging();
					_UnitOfMeasure = value;
					SendPropertyChanged("UnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmount")]
		public Nullable<decimal> UnitAmount
		{
			get { return _UnitAmount; }
			set
			{
				if (_UnitAmount != value)
				{
					if (value != null)
					{
						try
						{
							SqlDecimal sqlValue = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.E_10012, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmount = value;
					SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// In SetUnitAmountInclusive's fallback this value is copied into
		/// UnitAmountInclusiveForeign for foreign sales.
		/// </summary>
		[Mapped]
		[Column("UnitAmountForeign")]
		public Nullable<decimal> UnitAmountForeign
		{
			get { return _UnitAmountForeign; }
			set
			{
				if (_UnitAmountForeign != value)
				{
					if (value != null)
					{
						try
						{
							SqlDecimal sqlValue = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.E_10012, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountForeign = value;
					SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// SetUnitAmountInclusive writes these through the setters, so the same precision check
		/// applies to derived values.
		/// </summary>
		[Mapped]
		[Column("UnitAmountInclusive")]
		public Nullable<decimal> UnitAmountInclusive
		{
			get { return _UnitAmountInclusive; }
			set
			{
				if (_UnitAmountInclusive != value)
				{
					if (value != null)
					{
						try
						{
							SqlDecimal sqlValue = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.E_10012, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountInclusive = value;
					SendPropertyChanged("UnitAmountInclusive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmountInclusiveForeign")]
		public Nullable<decimal> UnitAmountInclusiveForeign
		{
			get { return _UnitAmountInclusiveForeign; }
			set
			{
				if (_UnitAmountInclusiveForeign != value)
				{
					if (value != null)
					{
						try
						{
							SqlDecimal sqlValue = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.E_10012, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountInclusiveForeign = value;
					SendPropertyChanged("UnitAmountInclusiveForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		/// <summary>
		/// SetUnitAmountInclusive divides by one minus this over 100, so it avoids that formula
		/// when the discount is exactly 100.
		/// </summary>
		[Mapped]
		[Column("PercentDiscount")]
		public Nullable<decimal> PercentDiscount
		{
			get { return _PercentDiscount; }
			set
			{
				if (_PercentDiscount != value)
				{
					if (value != null)
					{
						try
						{
							SqlDecimal sqlValue = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.E_10012, ex);
						}
					}
					SendPropertyChanging();
					_PercentDiscount = value;
					SendPropertyChanged("PercentDiscount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		#region Clone

		/// <summary>
		/// Chains to this() so the type value is set, then Copy fills the rest from the source.
		/// </summary>
		protected SaleOrderLine(SaleOrderLine source) : this()
		{
			Copy(source);
		}

		public override ISAPISaleOrderLineBase Clone()
		{
			return new SaleOrderLine(this);
		}

		#endregion

		public void SetUnitAmountInclusive()
		{
			// A value that is already present and nonzero is kept; null or zero is recomputed.
			if (UnitAmountInclusive.HasValue && UnitAmountInclusive != 0)
				return;

			// The formula path needs a tax transaction, a nonzero unit count and a discount other
			// than 100; otherwise the else branch copies unit amounts.
			IVoucherLine voucherLine = this;
			//Note: if percentDiscount is 100, UnitAmountInclusive, UnitAmountInclusiveForeign should be 0, not divided by zero exception
			if (voucherLine.TaxTransaction != null && UnitCount != null && UnitCount != 0 && PercentDiscount != 100)
			{
				if (Parent != null && Parent.IsForeignSale)
				{
					// Example: AmountForeign 90, tax 10, UnitCount 4, discount 20 gives 100 / 4 =
					// 25, then 25 / 0.8 = 31.25.
					var transactionAmountInclusive = (voucherLine.AmountForeign ?? 0) + voucherLine.TaxTransaction.EffectiveTaxAmountForeign;
					var unitAmountInclusive =
						(transactionAmountInclusive / UnitCount) /
						(1 - (PercentDiscount ?? 0) / 100);
					// Set foreign first because the domestic value is derived from it, divided by
					// the exchange rate (1 when null) and rounded.
					UnitAmountInclusiveForeign = unitAmountInclusive;
					UnitAmountInclusive =
						RoundingUtility.RoundUnitAmount((UnitAmountInclusiveForeign ?? 0) / (Parent.CurrencyExchangeRate ?? 1));

					// Skips the domestic formula so UnitAmountInclusive keeps the converted value.
					return;
				}

				// Amount.Value throws if Amount is null. Example: 200 plus tax 50, UnitCount 5,
				// discount 0 gives 250 / 5 / 1 = 50, with no rounding applied here.
				var voucherAmountInclusive = voucherLine.Amount.Value + voucherLine.TaxTransaction.EffectiveTaxAmount.Value;

				UnitAmountInclusive =
					(voucherAmountInclusive / UnitCount) /
					(1 - (PercentDiscount ?? 0) / 100);
			}
			else
			{
				if (Parent != null && Parent.IsForeignSale)
				{
					UnitAmountInclusiveForeign = UnitAmountForeign;
					// Rounds to 6 places away from zero, e.g. 10 at rate 3 becomes 3.333333.
					UnitAmountInclusive = decimal.Round((UnitAmountInclusiveForeign ?? 0) / (Parent.CurrencyExchangeRate ?? 1), 6, MidpointRounding.AwayFromZero);
				}
				else
				{
					// Copies UnitAmount as is, including null.
					UnitAmountInclusive = UnitAmount;
				}
			}
		}
		#region CreateFromDynamic

		/// <summary>
		/// Members of the dynamic argument are resolved at run time, so a missing member or a
		/// failed conversion throws only when reached. The base call fills the shared fields first.
		/// </summary>
		public static SaleOrderLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			var quoteLine = new SaleOrderLine();
			SaleOrderFinancialLine.CreateFromDynamic(quoteLine, dynamicQuoteLine);

			quoteLine._UnitCount = dynamicQuoteLine.UnitCount;
			quoteLine._UnitOfMeasure = dynamicQuoteLine.UnitOfMeasure;
			quoteLine._UnitAmount = dynamicQuoteLine.UnitAmount;
			quoteLine._UnitAmountForeign = dynamicQuoteLine.UnitAmountForeign;
			quoteLine._UnitAmountInclusive = dynamicQuoteLine.UnitAmountInclusive;
			quoteLine._UnitAmountInclusiveForeign = dynamicQuoteLine.UnitAmountInclusiveForeign;
			quoteLine._PercentDiscount = dynamicQuoteLine.PercentDiscount;

			return quoteLine;
		}

		#endregion
	}
}

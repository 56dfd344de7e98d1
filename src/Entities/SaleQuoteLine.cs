/*
 * Models a quote line that adds a unit count, a unit of measure, domestic and foreign unit amounts
 * (plain and inclusive) and a percent discount to the financial line base, each mapped to its own
 * column. Every decimal setter checks that the value fits precision 19, scale 6. It then raises
 * property-changing and property-changed notifications around the assignment and forces change
 * detection. Instances come from the parameterless constructor, the loader constructor, Clone
 * through the copy constructor, or CreateFromDynamic, which fills fields directly.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.SqlTypes;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.Services.API.OrderQuotes;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.ValidationFramework;

	[Serializable]
	public class SaleQuoteLine : SaleQuoteFinancialLine, ISAPISaleQuoteLine
	{
		/// <summary>
		/// Holds the same value, 5, that the parameterless constructor writes to _Type, but the
		/// constructor uses the literal, so editing one leaves the other unchanged.
		/// </summary>
		[NonSerialized]
		public static int SaleQuoteLine_TypeId = 5;

		private decimal? _UnitCount;
		private string _UnitOfMeasure;
		private decimal? _UnitAmount;
		private decimal? _UnitAmountForeign;
		private decimal? _UnitAmountInclusive;
		private decimal? _UnitAmountInclusiveForeign;
		private decimal? _PercentDiscount;
		#region Constructors

		public SaleQuoteLine()
		{
			// Every constructor and factory in this class chains to or calls this constructor, so
			// each new instance starts with _Type set to 5.
			_Type = 5;
		}

		public SaleQuoteLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			// Entity Framework Core can inject an ILazyLoader through a constructor parameter,
			// letting navigation data load on first access without proxy classes.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Properties

		[MappedAttribute]
		[Column("UnitCount")]
		public Decimal? UnitCount
		{
			get { return _UnitCount; }
			set
			{
				// Assigning an equal value, including null to null, is a no-op, so no notification
				// or change detection fires.
				if (_UnitCount != value)
				{
					if (value != null)
					{
						try
						{
							// The converted result is discarded, so the field keeps the caller's
							// exact value. With 19 digits and 6 after the point, at most 13 digits
							// remain before it: 1234567890123.5 passes, while 12345678901234
							// throws.
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							// Any conversion failure reaches callers as one exception code, with
							// the original exception kept as the inner one.
							throw new HuxleyDataException(ExceptionCodes.ValueExceedsPrecisionOrScale, ex);
						}
					}
					// Changing is raised before the field moves and changed after, then change
					// detection runs so the context sees the new value.
					SendPropertyChanging();
					_UnitCount = value;
					SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[StringLength(5)]
		[Column("UnitOfMeasure")]
		public string UnitOfMeasure
		{
			get { return _UnitOfMeasure; }
			set
			{
				// Unlike the decimal setters, this one does no check, so the five-character
				// StringLength limit is not enforced here.
				if (_UnitOfMeasure != value)
				{
					SendPropertyChanging();
					_UnitOfMeasure = value;
					SendPropertyChanged("UnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("UnitAmount")]
		public Decimal? UnitAmount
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
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.ValueExceedsPrecisionOrScale, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmount = value;
					SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("UnitAmountForeign")]
		public Decimal? UnitAmountForeign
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
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.ValueExceedsPrecisionOrScale, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountForeign = value;
					SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("UnitAmountInclusive")]
		public Decimal? UnitAmountInclusive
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
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.ValueExceedsPrecisionOrScale, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountInclusive = value;
					SendPropertyChanged("UnitAmountInclusive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("UnitAmountInclusiveForeign")]
		public Decimal? UnitAmountInclusiveForeign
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
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.ValueExceedsPrecisionOrScale, ex);
						}
					}
					SendPropertyChanging();
					_UnitAmountInclusiveForeign = value;
					SendPropertyChanged("UnitAmountInclusiveForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("PercentDiscount")]
		public Decimal? PercentDiscount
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
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.ValueExceedsPrecisionOrScale, ex);
						}
					}
					SendPropertyChanging();
					_PercentDiscount = value;
					SendPropertyChanged("PercentDiscount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Copy constructors

		/// <summary>
		/// Chaining to this() sets _Type before Copy runs on the source.
		/// </summary>
		protected SaleQuoteLine(SaleQuoteLine source) : this()
		{
			Copy(
				source);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="SaleQuoteLine" />, 
		/// populated with the values of the current entity
		/// </summary>
		public override ISAPISaleQuoteLineBase Clone()
		{
			// Typed as the base interface so callers can clone any quote line kind
			// polymorphically.
			return new SaleQuoteLine(this);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="SaleQuoteLine" />, 
		/// populated with the values of the dynamic quote line
		/// </summary>
		/// <param name="dynamicQuoteLine">The dynamic quote line.</param>
		/// <returns>The new SaleQuoteLine</returns>
		public static SaleQuoteLine CreateFromDynamic(dynamic dynamicQuoteLine)
		{
			SaleQuoteLine quoteLine = new SaleQuoteLine();

			// The shared financial fields are filled first through the base class helper.
			SaleQuoteFinancialLine.CreateFromDynamic(quoteLine, dynamicQuoteLine);
			// These writes bypass the property setters, so no precision check, notification or
			// change detection happens. Member lookup and conversion run at runtime, so a missing
			// or incompatible member fails only then.
			quoteLine._UnitCount = dynamicQuoteLine.UnitCount;
			quoteLine._UnitOfMeasure = dynamicQuoteLine.UnitOfMeasure;
			quoteLine._UnitAmount = dynamicQuoteLine.UnitAmount;
			quoteLine._UnitAmountForeign = dynamicQuoteLine.UnitAmountForeign;
			quoteLine._UnitAmountInclusive = dynamicQuoteLine.UnitAmountInclusive;
			quoteLine._UnitAmountInclusiveForeign = dynamicQuoteLine.UnitAmountInclusiveForeign;
			quoteLine._PercentDiscount = dynamicQuoteLine.PercentDiscount;

			// The returned line has no lazy loader or load invoker assigned.
			return quoteLine;
		}

		#endregion
	}
}

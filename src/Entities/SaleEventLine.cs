/*
 * Holds one sale line's unit count, unit of measure, unit prices (plain, foreign and
 * tax-inclusive) and percent discount, on top of the financial line fields it inherits. Each
 * numeric setter checks that the new value fits a SQL decimal of precision 19 and scale 6, then
 * raises change notifications and forces change detection. A line can be cloned through a
 * protected copy constructor, reversed by negating its unit count after the base reversal, or
 * built from a dynamic object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class SaleEventLine : SaleEventFinancialLine, ISAPISaleEventLine, ISaleEventLine
	{
		#region Constructors

		public SaleEventLine()
		{
			// Every constructor path runs this one, so each instance starts with the type id held
			// in the static SaleEventLine_TypeId.
			_Type = SaleEventLine_TypeId;
		}

		/// <summary>
		/// Chains to this() so the type id is set before the lazy loader and load invoker are
		/// stored.
		/// </summary>
		public SaleEventLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Fields

		private decimal? _UnitCount;
		private string _UnitOfMeasure;
		private decimal? _UnitAmount;
		private decimal? _UnitAmountForeign;
		private decimal? _UnitAmountInclusive;
		private decimal? _UnitAmountInclusiveForeign;
		private decimal? _PercentDiscount;

		#endregion

		#region Properties

		[MappedAttribute]
		[Column("UnitCount")]
		public decimal? UnitCount
		{
			get { return _UnitCount; }
			set
			{
				// Assigning the current value does nothing, so no notifications or change
				// detection fire.
				if (_UnitCount != value)
				{
					if (value != null)
					{
						try 
						{
							// The converted result is discarded and the original value is stored;
							// the call only validates. Precision 19 with scale 6 leaves 13 integer
							// digits, so 9,999,999,999,999 passes and 10,000,000,000,000 fails.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception exception)
						{
							// Any failure from the conversion is rethrown as the same data
							// exception code, with the original exception kept as the inner one.
							throw new HuxleyDataException(ExceptionCodes.DecimalPropertyTooBig, exception);
						}
					}

					// Changing is raised before the field changes and Changed after, then change
					// detection is forced so the new value is picked up.
					SendPropertyChanging();
					_UnitCount = value;
					SendPropertyChanged("UnitCount");
					(this as IEntityServices).ForceDetectChanges();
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
				// The setter does no length check of its own; the five-character limit is only
				// declared through the attribute.
				if (_UnitOfMeasure != value)
				{
					SendPropertyChanging();
					_UnitOfMeasure = value;
					SendPropertyChanged("UnitOfMeasure");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("UnitAmount")]
		public decimal? UnitAmount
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
							// Same decimal(19,6) check as UnitCount; a null value skips it and is
							// stored as is.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalPropertyTooBig, exception);
						}
					}

					SendPropertyChanging();
					_UnitAmount = value;
					SendPropertyChanged("UnitAmount");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("UnitAmountForeign")]
		public decimal? UnitAmountForeign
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
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalPropertyTooBig, exception);
						}
					}

					SendPropertyChanging();
					_UnitAmountForeign = value;
					SendPropertyChanged("UnitAmountForeign");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("UnitAmountInclusive")]
		public decimal? UnitAmountInclusive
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
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalPropertyTooBig, exception);
						}
					}

					SendPropertyChanging();
					_UnitAmountInclusive = value;
					SendPropertyChanged("UnitAmountInclusive");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("UnitAmountInclusiveForeign")]
		public decimal? UnitAmountInclusiveForeign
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
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalPropertyTooBig, exception);
						}
					}

					SendPropertyChanging();
					_UnitAmountInclusiveForeign = value;
					SendPropertyChanged("UnitAmountInclusiveForeign");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute]
		[Column("PercentDiscount")]
		public decimal? PercentDiscount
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
							// The discount gets the same range check as the amounts; nothing here
							// limits it to 0 through 100.
							SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DecimalPropertyTooBig, exception);
						}
					}

					SendPropertyChanging();
					_PercentDiscount = value;
					SendPropertyChanged("PercentDiscount");
					(this as IEntityServices).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Copy & Clone

		protected SaleEventLine(SaleEventLine other) : this()
		{
			// this() runs first, so Copy overwrites fields on an instance that already has its
			// type id set.
			Copy(other);
		}
		
		public override ISAPISaleEventLineBase Clone()
		{
			// Returns a new, separate line built by the copy constructor.
			return new SaleEventLine(this);
		}

		#endregion

		public override void Reverse()
		{
			// The base reversal runs first; afterwards only the unit count is negated here, for
			// example 3 becomes -3, through the setter, so notifications fire. A null count stays
			// null.
			base.Reverse();

			if (UnitCount.HasValue)
				UnitCount = -UnitCount;
		}

		[NonSerialized]
		public static int SaleEventLine_TypeId = 17;

		/// <summary>
		/// Member lookups on the dynamic object are resolved at runtime, so a missing member throws
		/// at that point.
		/// </summary>
		internal static SaleEventLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
		{
			var saleEventLine = new SaleEventLine();
			dynamic lineObject = businessEventLine;
			// Values go straight into the backing fields, so the decimal check, notifications and
			// change detection are all skipped.
			saleEventLine._RecordID = lineObject.RecordID;
			saleEventLine._UnitOfMeasure = lineObject.UnitOfMeasure;
			saleEventLine._UnitCount = lineObject.UnitCount;
			saleEventLine._UnitAmount = lineObject.UnitAmount;
			saleEventLine._UnitAmountForeign = lineObject.UnitAmountForeign;
			saleEventLine._UnitAmountInclusive = lineObject.UnitAmountInclusive;
			saleEventLine._UnitAmountInclusiveForeign = lineObject.UnitAmountInclusiveForeign;
			saleEventLine._PercentDiscount = lineObject.PercentDiscount;

			// The base factory then fills the shared fields from the same source and the tax
			// transaction.
			SaleEventLineBase.CreateFromDynamic(saleEventLine, businessEventLine, taxTransaction);
			return saleEventLine;
		}
	}
}

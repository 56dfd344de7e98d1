/*
 * Purchase order line entity that adds unit quantity, unit of measure, unit prices (plain, foreign
 * and inclusive), a percentage discount and an optional activity link to the financial line fields
 * of its base class. Each mapped setter does nothing when the value is unchanged. Otherwise it
 * range-checks decimals, raises SendPropertyChanging, stores the value, raises SendPropertyChanged
 * with the property name, and then forces change detection. The Activity navigation runs the lazy
 * loader and load invoker passed to the second constructor before returning, and assigning it
 * keeps ActivityId in step. CreateFromDynamic fills backing fields directly, so its values skip
 * those checks and notifications.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.Services.API.OrderQuotes;
	using VALNEVIK.Huxley.Utilities.Context;

	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;

	[Serializable]
	public class PurchaseOrderLine : PurchaseOrderFinancialLine, IPurchaseOrderLine, ISAPIPurchaseOrderLine
	{
		#region Public Attributes
		/// <summary>
		/// Holds the same number 5 that the default constructor writes to _Type. Since it is static
		/// and not readonly, reassigning it does not change what new instances receive.
		/// </summary>
		[NonSerialized]
		public static Int32 PurchaseOrderLine_TypeId = 5;
		#endregion
		
		#region Private Fields
		/// <summary>
		/// All amounts are nullable, and null means no value is set. Setters skip the range check
		/// for null and store it as is.
		/// </summary>
		private Nullable<decimal> _UnitCount;
		private string _UnitOfMeasure;
		private Nullable<decimal> _UnitAmount;
		private Nullable<decimal> _UnitAmountForeign;
		private Nullable<decimal> _UnitAmountInclusive;
		private Nullable<decimal> _UnitAmountInclusiveForeign;
		private Nullable<decimal> _PercentDiscount;
		private Nullable<Int32> _ActivityId;
		[NonSerialized]
		private Activity _Activity;
		#endregion

		#region Public Properties

		[Column("UnitCount")]
		[Mapped]
		public Nullable<decimal> UnitCount
		{
			get
			{
				return this._UnitCount;
			}
			set
			{
				if (this._UnitCount != value)
				{
					if (value != null)
					{
						try
						{
							// Checks that the value fits a decimal(19,6) column, which leaves 13
							// digits before the point. For example, 9999999999999.5 passes, while
							// 10000000000000 (14 digits) throws. The converted result is
							// discarded, so the field keeps the value the caller gave.
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((Decimal)value), 19, 6);
						}
						catch (Exception exception)
						{
							// Any conversion failure becomes a HuxleyDataException with
							// DataOutOfRange, keeping the original as the inner exception. The
							// field is left unchanged and no change notification is raised.
							throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, exception);
						}
					}

					// The changing notice must precede the assignment and the changed notice must
					// follow it. Change detection is forced last so the context sees the stored
					// value.
					this.SendPropertyChanging();
					this._UnitCount = value;
					this.SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("UnitOfMeasure")]
		[Mapped]
		[StringLength(5)]
		public string UnitOfMeasure
		{
			get
			{
				return this._UnitOfMeasure;
			}
			set
			{
				// Strings get no range check here. The StringLength(5) attribute is metadata only
				// and is not applied by this setter.
				if (this._UnitOfMeasure != value)
				{
					this.SendPropertyChanging();
					this._UnitOfMeasure = value;
					this.SendPropertyChanged("UnitOfMeasure");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("UnitAmount")]
		[Mapped]
		public Nullable<decimal> UnitAmount
		{
			get
			{
				return this._UnitAmount;
			}
			set
			{
				if (this._UnitAmount != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((Decimal)value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, exception);
						}
					}

					this.SendPropertyChanging();
					this._UnitAmount = value;
					this.SendPropertyChanged("UnitAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("UnitAmountForeign")]
		[Mapped]
		public Nullable<decimal> UnitAmountForeign
		{
			get
			{
				return this._UnitAmountForeign;
			}
			set
			{
				if (this._UnitAmountForeign != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((Decimal)value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, exception);
						}
					}

					this.SendPropertyChanging();
					this._UnitAmountForeign = value;
					this.SendPropertyChanged("UnitAmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("UnitAmountInclusive")]
		[Mapped]
		public Nullable<decimal> UnitAmountInclusive
		{
			get
			{
				return this._UnitAmountInclusive;
			}
			set
			{
				if (this._UnitAmountInclusive != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((Decimal)value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, exception);
						}
					}

					this.SendPropertyChanging();
					this._UnitAmountInclusive = value;
					this.SendPropertyChanged("UnitAmountInclusive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("UnitAmountInclusiveForeign")]
		[Mapped]
		public Nullable<decimal> UnitAmountInclusiveForeign
		{
			get
			{
				return this._UnitAmountInclusiveForeign;
			}
			set
			{
				if (this._UnitAmountInclusiveForeign != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((Decimal)value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, exception);
						}
					}

					this.SendPropertyChanging();
					this._UnitAmountInclusiveForeign = value;
					this.SendPropertyChanged("UnitAmountInclusiveForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Column("PercentDiscount")]
		[Mapped]
		public Nullable<decimal> PercentDiscount
		{
			get
			{
				return this._PercentDiscount;
			}
			set
			{
				if (this._PercentDiscount != value)
				{
					if (value != null)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((Decimal)value), 19, 6);
						}
						catch (Exception exception)
						{
							throw new HuxleyDataException(ExceptionCodes.DataOutOfRange, exception);
						}
					}

					this.SendPropertyChanging();
					this._PercentDiscount = value;
					this.SendPropertyChanged("PercentDiscount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ActivityId")]
		public Nullable<Int32> ActivityId
		{
			get
			{
				return this._ActivityId;
			}
			set
			{
				if (this._ActivityId != value)
				{
					this.SendPropertyChanging();
					this._ActivityId = value;
					this.SendPropertyChanged("ActivityId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The getter runs the lazy loader on every read whenever one is present. It then passes
		/// the current field to the load invoker and returns the field, which may still be null.
		/// </summary>
		[Mapped]
		private Activity Activity
		{
			get
			{
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "Activity");
				}

				if (this._LoadInvoker != null)
				{
					this._LoadInvoker.Invoke(this._Activity);
				}

				return this._Activity;
			}
			set
			{
				if (this._Activity != value)
				{
					this.SendPropertyChanging();
					this._Activity = value;
					this.SendPropertyChanged("Activity");
					if (value != null)
					{
						// ActivityId is written through its backing field, so only the Activity
						// change is announced and no separate ActivityId notification fires.
						// Setting Activity to null clears the id.
						this._ActivityId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ActivityId = default(Nullable<Int32>);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Sets the line type code to 5. Instances made this way have no lazy loader or load
		/// invoker, so Activity returns only what was assigned.
		/// </summary>
		public PurchaseOrderLine()
		{
			this._Activity = null;
			this._Type = 5;
		}

		/// <summary>
		/// Chains to the default constructor first, so the type code is set before the loaders are
		/// stored.
		/// </summary>
		public PurchaseOrderLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Starts from the defaults of the default constructor, then copies the values from source.
		/// </summary>
		protected PurchaseOrderLine(PurchaseOrderLine source)
			: this()
		{
			this.Copy(source);
		}
		#endregion

		#region Interface Methods

		#region API Methods
		/// <summary>
		/// Returns a new line built from this one through the protected copy constructor.
		/// </summary>
		public override ISAPIPurchaseOrderLineBase Clone()
		{
			return new PurchaseOrderLine(this);
		}

		#endregion

		/// <summary>
		/// The base class fills the shared financial fields before this class's own fields are
		/// assigned. Because the argument is dynamic, a missing member or an incompatible type
		/// throws at run time.
		/// </summary>
		public static PurchaseOrderLine CreateFromDynamic(dynamic dynamicOrderLine)
		{
			var result = new PurchaseOrderLine();

			PurchaseOrderFinancialLine.CreateFromDynamic(result, dynamicOrderLine);

			result._UnitCount = dynamicOrderLine.UnitCount;
			result._UnitOfMeasure = dynamicOrderLine.UnitOfMeasure;
			result._UnitAmount = dynamicOrderLine.UnitAmount;
			result._UnitAmountForeign = dynamicOrderLine.UnitAmountForeign;
			result._UnitAmountInclusive = dynamicOrderLine.UnitAmountInclusive;
			result._UnitAmountInclusiveForeign = dynamicOrderLine.UnitAmountInclusiveForeign;
			result._PercentDiscount = dynamicOrderLine.PercentDiscount;
			result._ActivityId = dynamicOrderLine.ActivityId;

			return result;
		}
		#endregion
	}
}

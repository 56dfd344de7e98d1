/*
 * Defines a purchase quote line entity that adds unit count, unit of measure, unit amounts (local,
 * foreign and tax-inclusive), a discount percent and an optional activity link to the shared
 * financial line fields. Each setter does nothing when the value is unchanged. Otherwise it checks
 * decimals against a 19,6 column shape, raises changing and changed notifications, and then calls
 * ForceDetectChanges so the change tracker sees the edit. The Activity navigation lazy-loads
 * through the injected loader and invoker, and keeps _ActivityId equal to the loaded activity's
 * RealId. Copies come from Clone, through the copy constructor, or from CreateFromDynamic, which
 * writes fields directly.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer;
using System.Dynamic;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
    public class PurchaseQuoteLine : PurchaseQuoteFinancialLine, ISAPIPurchaseQuoteLine
    {
        #region Private Fields
		/// <summary>
		/// A null in any of these nullable fields means no value; setters skip the precision check
		/// for null.
		/// </summary>
		private decimal? _UnitCount;
		private string _UnitOfMeasure;

		private decimal? _UnitAmount;
		private decimal? _UnitAmountForeign;
		private decimal? _UnitAmountInclusive;
		private decimal? _UnitAmountInclusiveForeign;
		private decimal? _PercentDiscount;
		private int? _ActivityId;
		/// <summary>
		/// The activity object is left out of serialization, so only _ActivityId carries the link
		/// across a serialized copy.
		/// </summary>
		[NonSerialized]
		private Activity _Activity;

		#endregion

        public PurchaseQuoteLine()
            : base()
        {
			_Activity = null;

			// The detail type is fixed here, so every construction path that chains to this
			// constructor marks the line as a quote line.
			_Type = (int)VOUCHER_DETAIL_TYPE.QUOTE_LINE;
        }

		/// <summary>
		/// Chains to the default constructor first, so the type and null activity are set before
		/// the loader and invoker are stored for the Activity getter.
		/// </summary>
		public PurchaseQuoteLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
        }


        #region Public Properties
		[Mapped]
		[Column("UnitCount")]
		public decimal? UnitCount
		{
			get { return this._UnitCount; }
			set
			{
				// Nullable comparison, so setting the same value, including null over null, raises
				// no notifications and no change detection.
				if (this._UnitCount!=value) {
					if (value.HasValue) {
                        // The converted result is discarded, so the stored value is the caller's
                        // own. The call serves only as a test: 19 digits with 6 after the point
                        // leaves 13 before it, so 12345678901234 (14 integer digits) cannot be
                        // converted and the setter throws.
                        try
                        {
                            // Check that the value fits the SQL Server decimal(19,6) precision
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
						catch (Exception ex)
						{
							// Any conversion failure is rethrown as a HuxleyDataException with the
							// original as inner exception, and the field keeps its old value
							// because the assignment below is never reached.
							throw new HuxleyDataException(ExceptionCodes.BE_NestedExceptionCreatingObject, ex);
						}
					}
					// Changing is raised before the field is written and changed after it, so
					// listeners see the old value first and the new one second.
					SendPropertyChanging();
					this._UnitCount = value;
					SendPropertyChanged("UnitCount");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]		
		[StringLength(5)]
		[Column("UnitOfMeasure")]
		public string UnitOfMeasure
		{
			get { return this._UnitOfMeasure; }
			set
			{
				// Ordinal string inequality, so a change in case alone counts as a change; the
				// 5-character limit comes from the attribute and is not checked here.
				if (this._UnitOfMeasure!=value) {
					SendPropertyChanging();
					this._UnitOfMeasure = value;
					SendPropertyChanged("UnitOfMeasure");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitAmount")]
		public decimal? UnitAmount
		{
			get { return this._UnitAmount; }
			set
			{
				if (this._UnitAmount!=value) {
					if (value.HasValue) {
                        try
                        {
                            // Check that the value fits the SQL Server decimal(19,6) precision
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.BE_NestedExceptionCreatingObject, ex);
						}
					}
					SendPropertyChanging();
					this._UnitAmount = value;
					SendPropertyChanged("UnitAmount");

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
				if (this._UnitAmountForeign!=value) {
					if (value.HasValue) {
                        try
                        {
                            // Check that the value fits the SQL Server decimal(19,6) precision
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.BE_NestedExceptionCreatingObject, ex);
						}
					}
					SendPropertyChanging();
					this._UnitAmountForeign = value;
					SendPropertyChanged("UnitAmountForeign");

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
				if (this._UnitAmountInclusive!=value) {
					if (value.HasValue) {
                        try
                        {
                            // Check that the value fits the SQL Server decimal(19,6) precision
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.BE_NestedExceptionCreatingObject, ex);
						}
					}
					SendPropertyChanging();
					this._UnitAmountInclusive = value;
					SendPropertyChanged("UnitAmountInclusive");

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
				if (this._UnitAmountInclusiveForeign!=value) {
					if (value.HasValue) {
                        try
                        {
                            // Check that the value fits the SQL Server decimal(19,6) precision
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.BE_NestedExceptionCreatingObject, ex);
						}
					}
					SendPropertyChanging();
					this._UnitAmountInclusiveForeign = value;
					SendPropertyChanged("UnitAmountInclusiveForeign");
					
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("PercentDiscount")]
		public decimal? PercentDiscount
		{
			get { return this._PercentDiscount; }
			set
			{
				if (this._PercentDiscount!=value) {
					if (value.HasValue) {
                        try
                        {
                            // Check that the value fits the SQL Server decimal(19,6) precision
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
						catch (Exception ex)
						{
							throw new HuxleyDataException(ExceptionCodes.BE_NestedExceptionCreatingObject, ex);
						}
					}
					SendPropertyChanging();
					this._PercentDiscount = value;
					SendPropertyChanged("PercentDiscount");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ActivityId")]
		public int? ActivityId
		{
			get { return this._ActivityId; }
			set
			{
				// ActivityId has no precision check, but it can also change without this setter
				// when Activity is assigned.
				if (this._ActivityId!=value) {
					SendPropertyChanging();
					this._ActivityId = value;
					SendPropertyChanged("ActivityId");

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


		[Mapped]
		private Activity Activity
		{
			get 
			{ 
				// Every read asks the lazy loader to load the navigation, and then hands the
				// current value, possibly null, to the load invoker; both steps are skipped when
				// no loader or invoker was injected.
				_LazyLoader?.Load(this, "Activity");
				_LoadInvoker?.Invoke(_Activity);
                return _Activity;
			}
			set
			{
				if (_Activity != value)
				{
					SendPropertyChanging();
					_Activity = value;
					SendPropertyChanged("Activity");

					// The id is written to the field rather than through ActivityId, so the only
					// change notification raised is for Activity. For example, assigning an
					// activity whose RealId is 42 leaves _ActivityId at 42, and assigning null
					// clears it.
					if (value != null) {
						_ActivityId = ((IEntityServices)value).RealId;
					}
					else {
						_ActivityId = null;
					}
					
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        #endregion


        #region Constructors
        /// <summary>
        /// Running this() first sets the type and a null activity before Copy takes over the
        /// source's values.
        /// </summary>
        protected PurchaseQuoteLine(PurchaseQuoteLine source)
            : this()
        {
            this.Copy(source);
        }

        /// <summary>
        /// Create a copy.
        /// </summary>
        /// <returns>The copy.</returns>
        public override ISAPIPurchaseQuoteLineBase Clone()
        {
            // Returns a new instance built from this one through the protected copy constructor.
            return new PurchaseQuoteLine(this);
        }

        /// <summary>
        /// Create a copy of another PurchaseQuote line, using its dynamic properties.
        /// </summary>
        /// <returns>A new PurchaseQuote line that is a copy of the given PurchaseQuote line.</returns>
        public static new PurchaseQuoteLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            var newQuoteLine = new PurchaseQuoteLine();
            // The base helper fills the shared financial fields first, and the quote-specific
            // fields are added after it.
            PurchaseQuoteFinancialLine.CreateFromDynamic(newQuoteLine, dynamicQuoteLine);

            // Fields are assigned directly, so these values skip the precision check, the change
            // notifications and ForceDetectChanges. Activity is not taken from the dynamic source
            // and stays null.
            newQuoteLine._UnitCount = dynamicQuoteLine.UnitCount;
            // Each read is bound at run time, so a source without one of these members fails with
            // a binder exception, and a value of the wrong type fails on assignment.
            newQuoteLine._UnitOfMeasure = dynamicQuoteLine.UnitOfMeasure;
            newQuoteLine._UnitAmount = dynamicQuoteLine.UnitAmount;
            newQuoteLine._UnitAmountForeign = dynamicQuoteLine.UnitAmountForeign;
            newQuoteLine._UnitAmountInclusive = dynamicQuoteLine.UnitAmountInclusive;
            newQuoteLine._UnitAmountInclusiveForeign = dynamicQuoteLine.UnitAmountInclusiveForeign;
            newQuoteLine._PercentDiscount = dynamicQuoteLine.PercentDiscount;
            newQuoteLine._ActivityId = dynamicQuoteLine.ActivityId;

            return newQuoteLine;
        }
        #endregion
        /// <summary>
        /// The meaning of this static id is not shown here; nothing in this class reads it, and
        /// _Type is set from the enum instead.
        /// </summary>
        [NonSerialized]
        public static int PurchaseQuoteLine_TypeId = 5; // VOUCHER_DETAIL_TYPE.QUOTE_LINE
    }
}

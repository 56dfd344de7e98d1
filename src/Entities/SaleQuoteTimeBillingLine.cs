/*
 * Models a sale quote line that bills time, stored as line type 7 and built on
 * SaleQuoteFinancialLine. Each mapped setter acts only when the value really changes. It checks
 * decimals against SQL decimal(19,6), raises the changing event, stores the value, raises the
 * changed event and forces change detection. The Activity navigation is lazily loaded, and
 * assigning it keeps ActivityId in step. Unit amount is also exposed through a mutable amount
 * wrapper whose reads and writes go back through UnitAmount. New instances come from the
 * constructors, from Clone through the copy constructor, or from CreateFromDynamic, which fills
 * fields directly.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	
	[Serializable]
	public class SaleQuoteTimeBillingLine : SaleQuoteFinancialLine,ISAPISaleQuoteTimeBillingLine,ISaleQuoteTimeBillingLine
	{
		/// <summary>
		/// Every constructor reaches this through the default constructor, so the change handler
		/// and the unit amount wrapper are always in place before any other setup runs.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
			InitializeUnitAmount();
		}
		
		public SaleQuoteTimeBillingLine() : base()
		{
			_Activity = null;
			// Matches SaleQuoteTimeBillingLine_TypeId, which is 7.
			_Type = 0x7;
			OnCreated();
		}
		
		/// <summary>
		/// Chains to this() so OnCreated runs first; the two loaders stored here are used only by
		/// the Activity getter.
		/// </summary>
		public SaleQuoteTimeBillingLine(ILazyLoader lazyLoader,ILoadInvoker loadInvoker)	: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
		
		private decimal _UnitCount;

        [MappedAttribute]
        [Column("UnitCount")]
		public  decimal UnitCount
		{
			get { return _UnitCount; }
			set
			{
                // Assigning the same value raises no events and does no range check.
                if (_UnitCount != value)
                {
                    try
                    {
                        // The converted result is thrown away; the call only proves the value fits
                        // 19 digits with 6 after the point, so at most 13 before it. For example,
                        // 12345678901234 has 14 integer digits and fails. The stored value is the
                        // one passed in, not a rounded copy.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch(Exception ex)
                    {
                        // The field keeps its old value, and the caller sees the out-of-range code
                        // with the original error as the inner exception.
                        throw new HuxleyDataException(ExceptionCodes.NumericValueOutOfRange, ex);                        
                    }
                    
                    // Changing is raised before the field is written and changed after it.
                    // ForceDetectChanges comes last so the tracker sees the new value.
                    SendPropertyChanging();

					_UnitCount = value;

					SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		private decimal _UnitAmount;

        [MappedAttribute]
        [Column("UnitAmount")]
		public  decimal UnitAmount
		{
			get { return _UnitAmount; }
			set
			{
                if (_UnitAmount != value)
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch(Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.NumericValueOutOfRange, ex);
                    }
                    
                    SendPropertyChanging();

					_UnitAmount = value;

					SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		private string _UnitOfMeasure;

        [MappedAttribute]
        [StringLength(5)]
        [Column("UnitOfMeasure")]
		public  string UnitOfMeasure
		{
			get { return _UnitOfMeasure; }
			set
			{
                if (_UnitOfMeasure != value)
                {
                    this.SendPropertyChanging();

					_UnitOfMeasure = value;

					SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		private decimal _UnitAmountForeign;

        [MappedAttribute]
        [Column("UnitAmountForeign")]
		public  decimal UnitAmountForeign
		{
			get { return _UnitAmountForeign; }
			set
			{
                if (_UnitAmountForeign != value)
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch(Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.NumericValueOutOfRange, ex);
                    }
                    
                    SendPropertyChanging();

					_UnitAmountForeign = value;

					SendPropertyChanged("UnitAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}
		private int? _ActivityId;

        [MappedAttribute]
        [Column("ActivityId")]
		public  int? ActivityId
		{
			get { return _ActivityId; }
			set
			{
                // Compares presence as well as value, so null to 0 counts as a change: both give 0
                // from GetValueOrDefault, but HasValue differs.
                if (_ActivityId.GetValueOrDefault() != value.GetValueOrDefault() || _ActivityId.HasValue != value.HasValue)
                {
                    this.SendPropertyChanging();

					_ActivityId = value;

					SendPropertyChanged("ActivityId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

        private decimal? _UnitAmountInclusive;

        [MappedAttribute]
        [Column("UnitAmountInclusive")]
        public decimal? UnitAmountInclusive
        {
            get { return _UnitAmountInclusive; }
            set
            {
                if (_UnitAmountInclusive != value)
                {
                    // A null value skips the range check, so these nullable amounts can always be
                    // cleared.
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.NumericValueOutOfRange, ex);
                        }
                    }

                    SendPropertyChanging();

                    _UnitAmountInclusive = value;

                    SendPropertyChanged("UnitAmountInclusive");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private decimal? _UnitAmountInclusiveForeign;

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
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.NumericValueOutOfRange, ex);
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
		/// Only ActivityId survives serialization; the navigation object is left out.
		/// </summary>
		[NonSerialized]
		private Activity _Activity;

        [MappedAttribute]
		private Activity Activity
		{
            get
            {
                // Either loader may be absent. When present, the lazy loader fills _Activity
                // before the load invoker is given the result.
                this._LazyLoader?.Load(this, nameof(this.Activity));
                this._LoadInvoker?.Invoke(_Activity);

                return _Activity;
            }			
			set
			{
				if(!Object.ReferenceEquals(_Activity,value))
				{
					SendPropertyChanging();
					_Activity = value;
					
                    SendPropertyChanged("Activity");

					if(value != null)
					{					
						// Writes the backing field directly, so no separate ActivityId change
						// event is raised. The id is taken from the entity's RealId.
						_ActivityId = (int ?)((IEntityServices)value).RealId;
					}
					else
					{					
						_ActivityId = null;						
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// _unitAmount is not serialized, so a deserialized line would have no wrapper until this
		/// rebuilds it.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			this.InitializeUnitAmount();
		}

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected SaleQuoteTimeBillingLine(SaleQuoteTimeBillingLine source): this()
        {
            // Runs after this(), so the copied values overwrite the defaults and the wrapper
            // already exists.
            Copy(source);
        }

	    #region Implementation of abstract members

        /// <summary>
        /// Produces an independent line through the copy constructor, so the copy gets its own
        /// change handler and wrapper.
        /// </summary>
        public override ISAPISaleQuoteLineBase Clone()
        {
            return new SaleQuoteTimeBillingLine(this);
        }
        #endregion

		#region Public Static Constants
		[NonSerialized]
		public static int SaleQuoteTimeBillingLine_TypeId = 7;
		#endregion

        #region ISaleQuoteVoucherTimeBilling Members

        /// <summary>
        /// Each access rebuilds the wrapper before returning it, so callers always get one bound to
        /// this instance.
        /// </summary>
        IMutableAmount IVoucherTimeBillingLine.UnitAmount { get { InitializeUnitAmount(); return _unitAmount; } }

        /// <summary>
        /// A plain property with no column mapping and no change notification, so it does not reach
        /// the change tracker.
        /// </summary>
        public decimal CostOfSales { get; set; }

        #endregion

        #region IAmount Members

        #region Private field
        [NonSerialized]
        private IMutableAmount _unitAmount;
        #endregion

        private void InitializeUnitAmount()
        {
            // The lambdas go through the UnitAmount property, so a write through the wrapper gets
            // the same range check, events and change detection as a direct assignment.
            _unitAmount = new Utilities.MutableAmount(
                () => UnitAmount,
                (_v) => { UnitAmount = _v; }
            );
        }

        #endregion

        /// <summary>
        /// Creates a new SaleQuoteTimeBillingLine
        /// The object will be initialised with values from the given dynamic SaleQuoteTimeBillingLine
        /// </summary>
        /// <param name="dynamicQuoteLine">Reference to a dynamic SaleQuoteTimeBillingLine
        /// </param>
        /// <returns>A new SaleQuoteTimeBillingLine
        ///  All values from the parameter are assigned to this object
        /// </returns>
		
        public static SaleQuoteTimeBillingLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            var newQuoteLine = new SaleQuoteTimeBillingLine();

            // Inherited fields are filled first, and then the time-billing fields are set below.
            SaleQuoteFinancialLine.CreateFromDynamic(newQuoteLine, dynamicQuoteLine);
            // These lines set backing fields, so they skip the range checks and change events.
            // Each dynamic member is bound at runtime, so a missing member or an incompatible type
            // fails here instead of at compile time.
            newQuoteLine._ActivityId = dynamicQuoteLine.ActivityId;
            newQuoteLine._UnitAmount = dynamicQuoteLine.UnitAmount;
            newQuoteLine._UnitAmountForeign = dynamicQuoteLine.UnitAmountForeign;
            newQuoteLine._UnitAmountInclusive = dynamicQuoteLine.UnitAmountInclusive;
            newQuoteLine._UnitAmountInclusiveForeign = dynamicQuoteLine.UnitAmountInclusiveForeign;
            newQuoteLine._UnitCount = dynamicQuoteLine.UnitCount;
            newQuoteLine._UnitOfMeasure = dynamicQuoteLine.UnitOfMeasure;

            return newQuoteLine;
        }
		
	}

}

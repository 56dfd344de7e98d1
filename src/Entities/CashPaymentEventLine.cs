/*
 * A cash-payment line entity that adds a nullable decimal UnitCount column to
 * CashPaymentEventLineBase and tags itself with the CheckLine line type. The UnitCount setter
 * rejects values that do not fit precision 19, scale 6 before it raises change notifications and
 * forces change detection. Instances come from the constructors, from Clone through the copy
 * constructor, or from CreateFromDynamic, which fills RecordID and UnitCount and then lets the
 * base fill the shared fields. Reverse lets the base negate the amounts and then negates
 * UnitCount.
 */
using System;
using Microsoft.CSharp.RuntimeBinder;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.API.Entities;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Line.
    /// </summary>
    [Serializable]
    public class CashPaymentEventLine : global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEventLineBase, ISAPICashPaymentEventLine, ICashPaymentEventLine
    {
        #region fields
        [NonSerialized]
        public static int CashPaymentEventLine_TypeId = (int)(BusinessEventLineType.CheckLine);

		private System.Nullable<global::System.Decimal> _UnitCount;
        #endregion fields

        #region constructors
        public CashPaymentEventLine() : base()
        {
            // The base constructor sets TransferSpendingLine first, so this overwrite makes
            // CheckLine the final type.
            _Type = (int)(BusinessEventLineType.CheckLine);
        }

        /// <summary>
        /// Chaining to this() sets _Type first, then the loaders are stored for the navigation
        /// getters in the base class.
        /// </summary>
        public CashPaymentEventLine(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #endregion constructors
        #region properties
		[Mapped()]
		[Column("UnitCount")]
		public System.Nullable<global::System.Decimal> UnitCount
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
							// The conversion works as a range check: with precision 19 and scale 6
							// at most 13 integer digits fit, so a value with 14 integer digits
							// makes ConvertToPrecScale throw.
							SqlDecimal convertedValue = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
						}
						catch(Exception ex)
						{
							// The failure is rewrapped with the PrecisionOverFlow code and the
							// original as inner exception, and the field keeps its old value.
							throw new HuxleyDataException(ExceptionCodes.PrecisionOverFlow, ex);
						}
					}
					// Reached only on a real change; the lifted != treats null to null as no
					// change.
					this.SendPropertyChanging();
					this._UnitCount = value;
					this.SendPropertyChanged("UnitCount");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion properties

        #region copy
		/// <summary>
        /// Clone copy constructor.
        /// </summary>
        /// <param name="other">Other entity.</param>
        protected CashPaymentEventLine(CashPaymentEventLine other) : this()
        {
            // Overload resolution picks the base's Copy(CashPaymentEventLineBase), which copies
            // Parent and entity data and builds a new tax facet for this instance.
            Copy(other);
        }
        
        /// <summary>
        /// Clones this entity.
        /// </summary>
        public override ISAPICashPaymentEventLineBase Clone()
        {
        	 ISAPICashPaymentEventLineBase clone = new global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEventLine(this);
        	 return clone;
        }
        #endregion

        #region overrides

        internal static global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEventLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEventLine result = new global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEventLine();
            // The members of businessEventLine are bound at runtime, so a missing member raises
            // RuntimeBinderException; RecordID goes straight into the field, with no notification.
            result._RecordID = businessEventLine.RecordID;
            // Goes through the property setter, so the precision check applies here too.
            result.UnitCount = businessEventLine.UnitCount;
            CashPaymentEventLineBase.CreateFromDynamic(result, businessEventLine, taxTransaction);
            return result;
            
        }

		public override void Reverse()
		{
			base.Reverse();

			// The lifted minus keeps null as null; 2.5 becomes -2.5.
			UnitCount = -UnitCount;
		}
		#endregion overrides
	}
}

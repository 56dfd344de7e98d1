/*
 * Defines the ordinary cash receipt line, with type code 6 and a nullable UnitCount. Before a new
 * UnitCount is stored, it is checked against a SQL decimal of precision 19 and scale 6. It is then
 * announced through change notifications. The import helper and Reverse both assign through that
 * setter, so the check and notifications apply on those paths too.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashReceiptEventLine : CashReceiptEventLineBase, ISAPICashReceiptEventLine
    {
        [NonSerialized]
        public static int CashReceiptEventLine_TypeId = 6;

		public CashReceiptEventLine()
        {
			_Type = 6;
        }

		public CashReceiptEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

        private decimal? _UnitCount;
        [MappedAttribute]
        [Column(@"UnitCount")]
        public decimal? UnitCount
        {
			get { return _UnitCount; }
            set
            {
                if ( _UnitCount != value )
                {
                    // A null value skips the check, because only a real number needs to fit the
                    // column type.
                    if (value != null)
                    {
                        try
                        {
                            // The converted result is discarded; the call only serves to throw
                            // when the value cannot fit. With precision 19 and scale 6, 13 digits
                            // are left before the decimal point, so 10,000,000,000,000 (14 digits)
                            // fails. The failure is rethrown as a HuxleyDataException.
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);  // Validate Value will fit into specified Type
                        }
                        catch (Exception ex)
                        {
                           throw new HuxleyDataException(ExceptionCodes.Numeric_overflow__The_UnitCount_field_value_is_too_large_to_fit_into_the_specified_Huxley_data_type_, ex);
                        }
                    }

                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		#region Constructors

        protected CashReceiptEventLine(CashReceiptEventLine other)
            : this()
        {
            Copy(other);
        }

		#endregion Constructors

		public override ISAPICashReceiptEventLineBase Clone()
		{
			return new CashReceiptEventLine(this);
		}

		#region Import Code

		#region Helper methods for Import

		/// <summary>
		/// UnitCount is assigned through its setter, so an oversized imported value throws before
		/// the shared base import runs.
		/// </summary>
		public static CashReceiptEventLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
		{
			var cashReceiptEventLine = new CashReceiptEventLine();
			cashReceiptEventLine.UnitCount = businessEventLine.UnitCount;
			CashReceiptEventLineBase.CreateFromDynamic(cashReceiptEventLine, businessEventLine, taxTransaction);
			return cashReceiptEventLine;
		}

		#endregion Helper methods for Import

		#endregion Import Code

		#region BusinessLayer.ImportService.MapPropertyToAttribute Properties

		#endregion BusinessLayer.ImportService.MapPropertyToAttribute Properties

		#region Business Rules

		/// <summary>
		/// The base reversal runs first, then UnitCount is negated through its setter. For example,
		/// 2.5 becomes -2.5 and null stays null. Zero is left alone, because -0 equals 0 and the
		/// setter sees no change.
		/// </summary>
		public override void Reverse()
		{
			base.Reverse();
			UnitCount = (UnitCount == null) ? null : -UnitCount;
		}

		#endregion

	}

}

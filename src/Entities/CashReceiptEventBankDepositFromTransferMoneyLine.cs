/*
 * Represents a bank deposit line whose funds come from a transfer-money event and records that
 * event's id. A nullable key, OriginalEventId, is kept in step with a private navigation,
 * OriginalEvent. Each setter raises property-changing and property-changed notifications and
 * forces change detection, but only when the value really changes. The import path and the mapped
 * TransferMoneyEventId property both feed the key. TransferMoneyEventId throws when no key is set.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashReceiptEventBankDepositFromTransferMoneyLine : CashReceiptEventBankDepositLine, ICashReceiptEventBankDepositFromTransferMoneyLine
    {
        /// <summary>
        /// Holds 78, the same type code the parameterless constructor writes into _Type.
        /// </summary>
        [NonSerialized]
        public static int CashReceiptEventBankDepositFromTransferMoneyLine_TypeId = 78;

		/// <summary>
		/// The base constructor runs first and sets _Type to 23. This body then overwrites it with
		/// 78, so a new instance reports 78. That code also appears in the base class's list of
		/// bank-deposit type ids.
		/// </summary>
		public CashReceiptEventBankDepositFromTransferMoneyLine()
        {
			_OriginalEvent = null;
			_Type = 78;
        }

		/// <summary>
		/// Chaining to this() sets the type code and clears the navigation before the loader and
		/// load invoker are stored for later reads of OriginalEvent.
		/// </summary>
		public CashReceiptEventBankDepositFromTransferMoneyLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

        private int? _OriginalEventId;
        [MappedAttribute]
        [Column(@"OriginalEventId")]
        public int? OriginalEventId
        {
			get { return _OriginalEventId; }
            set
            {
                // The equality check stops the setter from raising notifications or forcing change
                // detection when the same id is assigned again.
                if ( _OriginalEventId != value )
                {
                    SendPropertyChanging();
                    _OriginalEventId = value;
                    SendPropertyChanged("OriginalEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [NonSerialized]
        private TransferMoneyEvent _OriginalEvent;
        [MappedAttribute]
        private TransferMoneyEvent OriginalEvent
        {
            get
            {
                if (_LazyLoader != null) _LazyLoader.Load(this, @"OriginalEvent");
				_LoadInvoker?.Invoke(_OriginalEvent);
				return _OriginalEvent;
            }
            set
            {
                // The setter writes the backing id field directly, so only an "OriginalEvent"
                // change is announced. The id still follows the entity: it takes the event's
                // RealId, or null when the event is cleared.
                if(_OriginalEvent != value)
                {
					SendPropertyChanging();
					_OriginalEvent = value;
                    SendPropertyChanged("OriginalEvent");
					if (value != null)
					{
						_OriginalEventId = ((IEntityServices)value).RealId;
					}
					else
					{
						_OriginalEventId = null;
					}
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


		#region Constructors

        protected CashReceiptEventBankDepositFromTransferMoneyLine(CashReceiptEventBankDepositFromTransferMoneyLine other) : this()
        {
            Copy(other);
        }

		#endregion Constructors

		/// <summary>
		/// The copy constructor chains to this(), so the clone keeps type 78 before Copy fills in
		/// the shared state from this line.
		/// </summary>
		public override ISAPICashReceiptEventLineBase Clone()
		{
			return new CashReceiptEventBankDepositFromTransferMoneyLine(this);
		}

		#region Import Code

		#region Helper methods for Import

		public static CashReceiptEventBankDepositFromTransferMoneyLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
		{
			var cashReceiptEventBankDepositFromTransferMoneyLine = new CashReceiptEventBankDepositFromTransferMoneyLine();
			// The backing field is set directly, bypassing the setter's notifications and change
			// detection. The shared base import then fills the remaining fields from the same
			// dynamic object.
			cashReceiptEventBankDepositFromTransferMoneyLine._OriginalEventId = newDynamicObject.OriginalEventId;
			CashReceiptEventLineBase.CreateFromDynamic(cashReceiptEventBankDepositFromTransferMoneyLine, newDynamicObject, taxTransaction);
			return cashReceiptEventBankDepositFromTransferMoneyLine;
		}

		#endregion Helper methods for Import

		#endregion Import Code

		#region BusinessLayer.ImportService.MapPropertyToAttribute Properties

		[MapPropertyFrom("OriginalEventId")]
		public int TransferMoneyEventId
		{
			// The getter does not fall back to 0 when the key is null; it throws a business-rule
			// exception instead.
			get
			{
				if (OriginalEventId != null)
					return OriginalEventId.Value;

				throw new HuxleyApplicationException(ExceptionCodes.BusinessRuleFailure, GetType() + ": ICashReceiptEventBankDepositFromPayRefundLine.OriginalEventId Property");
			}
			// The setter goes through OriginalEventId, so the change check, notifications and
			// change detection all apply.
			set
			{
				OriginalEventId = value;
			}
		}
		#endregion BusinessLayer.ImportService.MapPropertyToAttribute Properties

	}

}

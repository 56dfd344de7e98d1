/*
 * Models a bank-deposit cash receipt line funded by an earlier pay-bill event, stored as a
 * nullable OriginalEventId column plus a lazily loaded PayBillEvent reference. Changing either one
 * raises change notifications and forces change detection. Setting the event also rewrites the id
 * from the event's RealId. PayBillEventId offers a non-nullable view of that id.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Security;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Helpers;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class CashReceiptEventBankDepositFromPayBillLine : CashReceiptEventBankDepositLine, ICashReceiptEventBankDepositFromPayBillLine
	{
		private Nullable<int> _OriginalEventId;
		[NonSerialized]
		private PayBillEvent _OriginalEvent;

		#region Constructors

		/// <summary>
		/// Sets the pay-bill deposit type code; both other constructors chain here, so the type is
		/// set before anything else runs.
		/// </summary>
		public CashReceiptEventBankDepositFromPayBillLine() : base()
		{
			_OriginalEvent = null;
			_Type = (int)BLEntityType.BusinessEventCashReceiptBankDepositFromPayBill;
		}

		public CashReceiptEventBankDepositFromPayBillLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			:this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
			return;
		}

		#endregion

		#region Properties

		[Mapped]
		[Column("OriginalEventId")]
		public Nullable<int> OriginalEventId
		{
			get { return _OriginalEventId; }
			set
			{
				// Nullable.Equals treats two nulls as equal, so assigning the current value, null
				// included, raises nothing.
				if (!Nullable.Equals(_OriginalEventId, value))
				{
					SendPropertyChanging();
					_OriginalEventId = value;
					SendPropertyChanged("OriginalEventId");
					((IEntityServices)this).ForceDetectChanges();
				}
				return;
			}
		}

		[Mapped]
		private PayBillEvent OriginalEvent
		{
			get
			{
				// If the class was deserialized, then _LazyLoader will be null
				if (_LazyLoader != null)
				{
					// Fills the OriginalEvent navigation first, then passes the field, which may
					// still be null, to the invoker.
					_LazyLoader.Load(this, "OriginalEvent");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_OriginalEvent);
				}
				return _OriginalEvent;
			}
			set
			{
				if (!ReferenceEquals(_OriginalEvent, value))
				{
					SendPropertyChanging();
					_OriginalEvent = value;
					SendPropertyChanged("OriginalEvent");
					// Keeps the id in step with the reference: an event supplies its RealId and
					// null clears it. The field is written directly, so no separate
					// OriginalEventId notification is sent.
					_OriginalEventId = (value != null) ? ((IEntityServices)value).RealId : default(Nullable<int>);
					((IEntityServices)this).ForceDetectChanges();
				}

				return;
			}
		}

		#endregion

		#region Constructors
		protected CashReceiptEventBankDepositFromPayBillLine(CashReceiptEventBankDepositFromPayBillLine other) : this()
		{
			Copy(other);
			return;
		}
		#endregion

		#region Copy

		public override ISAPICashReceiptEventLineBase Clone()
		{
			return new CashReceiptEventBankDepositFromPayBillLine(this);
		}

		#endregion
		#region CreateFromDynamic

		public static CashReceiptEventBankDepositFromPayBillLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
		{
			CashReceiptEventBankDepositFromPayBillLine newCashReceiptEventBankDepositFromPayBillLine = new CashReceiptEventBankDepositFromPayBillLine();
			// Read from the dynamic object at run time and stored in the field directly, bypassing
			// the setter's notifications. The shared base step then fills the other line fields.
			newCashReceiptEventBankDepositFromPayBillLine._OriginalEventId = newDynamicObject.OriginalEventId;
			CashReceiptEventLineBase.CreateFromDynamic(newCashReceiptEventBankDepositFromPayBillLine, newDynamicObject, taxTransaction);
			return newCashReceiptEventBankDepositFromPayBillLine;
		}
		
		#endregion
		#region PayBillEventId
		
		[MapPropertyFrom("OriginalEventId")]
		public int PayBillEventId 
		{
			get
			{
				// With an id of 42 this returns 42; with no id it throws an UnexpectedNullValue
				// exception rather than returning 0.
				if (this.OriginalEventId != null)
				{
					return (int)this.OriginalEventId;
				}
				throw new HuxleyApplicationException(ExceptionCodes.UnexpectedNullValue, GetType() + ": ICashReceiptEventBankDepositFromPayRefundLine.OriginalEventId Property");
			}
			set
			{
				// Goes through the OriginalEventId setter, so notifications and change detection
				// still run.
				this.OriginalEventId = value;
			}
		}
		#endregion
		/// <summary>
		/// The same type code the constructor stores in _Type, readable without creating a line.
		/// </summary>
		[NonSerialized]
		public static int CashReceiptEventBankDepositFromPayBillLine_TypeId = (int)BLEntityType.BusinessEventCashReceiptBankDepositFromPayBill;
	}
}

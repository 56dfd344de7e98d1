/*
 * Models a bank-deposit cash receipt line funded by an earlier purchase event, held as a nullable
 * OriginalEventId column and a lazily loaded PurchaseEvent reference. Changing either one fires
 * change notifications and forces change detection. Assigning the event also resets the id to that
 * event's RealId. PurchaseEventId reads and writes the same id as a plain int.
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
	public class CashReceiptEventBankDepositFromPurchaseLine : CashReceiptEventBankDepositLine, ICashReceiptEventBankDepositFromPurchaseLine
	{
		private Nullable<int> _OriginalEventId;
		[NonSerialized]
		private PurchaseEvent _OriginalEvent;

		#region Constructors

		/// <summary>
		/// Records the purchase deposit type code; every other constructor chains here, so the code
		/// is set before any loader or copy work.
		/// </summary>
		public CashReceiptEventBankDepositFromPurchaseLine() : base()
		{
			_OriginalEvent = null;
			_Type = (int)BLEntityType.BusinessEventCashReceiptBankDepositFromPurchase;
		}

		public CashReceiptEventBankDepositFromPurchaseLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
				// Nullable.Equals counts null and null as equal, so an unchanged value, null
				// included, causes no notifications.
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
		private PurchaseEvent OriginalEvent
		{
			get
			{
				// If the class was deserialized, then _LazyLoader will be null
				if (_LazyLoader != null)
				{
					// The navigation is loaded before the field is read; the field, which may
					// remain null, is then passed to the invoker.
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
					// Derives the id from the event's RealId, or resets it when the event is null,
					// keeping column and reference aligned. Because the field is assigned
					// directly, no OriginalEventId notification is raised here.
					_OriginalEventId = (value != null) ? ((IEntityServices)value).RealId : default(Nullable<int>);
					((IEntityServices)this).ForceDetectChanges();
				}

				return;
			}
		}

		#endregion

		#region Constructors
		protected CashReceiptEventBankDepositFromPurchaseLine(CashReceiptEventBankDepositFromPurchaseLine other) : this()
		{
			Copy(other);
			return;
		}
		#endregion

		#region Copy

		public override ISAPICashReceiptEventLineBase Clone()
		{
			return new CashReceiptEventBankDepositFromPurchaseLine(this);
		}

		#endregion
		#region CreateFromDynamic

		public static CashReceiptEventBankDepositFromPurchaseLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
		{
			CashReceiptEventBankDepositFromPurchaseLine newCashReceiptEventBankDepositFromPurchaseLine = new CashReceiptEventBankDepositFromPurchaseLine();
			// Bound at run time from the dynamic object and stored straight into the field,
			// skipping notifications. The shared base step fills the rest of the line afterwards.
			newCashReceiptEventBankDepositFromPurchaseLine._OriginalEventId = newDynamicObject.OriginalEventId;
			CashReceiptEventLineBase.CreateFromDynamic(newCashReceiptEventBankDepositFromPurchaseLine, newDynamicObject, taxTransaction);
			return newCashReceiptEventBankDepositFromPurchaseLine;
		}
		
		#endregion
		#region PurchaseEventId
		
		[MapPropertyFrom("OriginalEventId")]
		public int PurchaseEventId 
		{
			get
			{
				// For an id of 15 this yields 15; when the id is null it throws an
				// UnexpectedNullValue exception rather than returning 0.
				if (this.OriginalEventId != null)
				{
					return (int)this.OriginalEventId;
				}
				throw new HuxleyApplicationException(ExceptionCodes.UnexpectedNullValue, GetType() + ": ICashReceiptEventBankDepositFromPurchaseLine.OriginalEventId Property");
			}
			set
			{
				// Uses the OriginalEventId setter, so change notifications and change detection
				// are not skipped.
				this.OriginalEventId = value;
			}
		}
		#endregion
		/// <summary>
		/// Matches the type code the constructor writes to _Type, usable without constructing a
		/// line.
		/// </summary>
		[NonSerialized]
		public static int CashReceiptEventBankDepositFromPurchaseLine_TypeId = (int)BLEntityType.BusinessEventCashReceiptBankDepositFromPurchase;
	}
}

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Linq;

	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	/// <summary>
	/// 
	/// Business Entity for a bank deposit line of a cash receipt event
	/// that originates from a cash payment event.
	/// 
	/// It provides the extra behavior such as cloning and
	/// creating the entity from dynamic input
	/// </summary>
	[Serializable]
	public class CashReceiptEventBankDepositFromCashPaymentLine : CashReceiptEventBankDepositLine,  ICashReceiptEventBankDepositFromCashPaymentLine
	{
		private Nullable<int> _OriginalEventId;

		[NonSerialized]
		private CashPaymentEvent _OriginalEvent;

		/// <summary>
		/// This is the ID that registers this class with respect to the Business Engine 
		/// which will submit commands to manipulate this entity
		/// </summary>
		[NonSerialized]
		public static int CashReceiptEventBankDepositFromCashPaymentLine_TypeId = 49;

		/// <summary>
		/// Constructor for the CashReceiptEventBankDepositFromCashPaymentLine domain object 
		/// </summary>
		public CashReceiptEventBankDepositFromCashPaymentLine()
			: base()
		{
			this._OriginalEvent = null;

			// Must stay equal to CashReceiptEventBankDepositFromCashPaymentLine_TypeId; the base
			// constructor runs first, so this assignment overrides any type it set.
			this._Type = 49;
		}

		/// <summary>
		/// Constructor for the CashReceiptEventBankDepositFromCashPaymentLine domain object 
		/// with Lazy Loading support Called from Entity Framework
		/// </summary>
		public CashReceiptEventBankDepositFromCashPaymentLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Property for the CashPaymentEventId in the Entity Framework
		/// wrapper for the _OriginalEventId private attribute
		/// </summary>
		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("OriginalEventId")]
		public Nullable<int> OriginalEventId
		{
			get
			{
				return this._OriginalEventId;
			}
			set
			{
				// Nullable equality treats two nulls as equal, so assigning null to a null id
				// raises no change notifications.
				if (!(this._OriginalEventId == value))
				{
					this.SendPropertyChanging();

					this._OriginalEventId = value;

					// The notification fires before ForceDetectChanges, so listeners see the new
					// value before the change tracker is asked to record it.
					this.SendPropertyChanged("OriginalEventId");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Property for the CashPaymentEvent original event in the Entity Framework
		/// wrapper for the _OriginalEvent private attribute
		/// </summary>
		[Mapped]
		private CashPaymentEvent OriginalEvent
		{
			get
			{
				// Either loader may be absent, for an entity made with new, and then the cached
				// field is returned as it is, possibly null.
				this._LazyLoader?.Load(this, nameof(this.OriginalEvent));
				this._LoadInvoker?.Invoke(this._OriginalEvent);

				return this._OriginalEvent;// no need to check for null
            }
			set
			{
				if (this._OriginalEvent != value)
				{
					this.SendPropertyChanging();

					this._OriginalEvent = value;
		
					this.SendPropertyChanged("OriginalEvent");
					// Keeps the foreign key in step with the navigation: setting the payment event
					// copies its RealId, clearing it clears the id. Setting OriginalEventId alone
					// does not reload or clear the cached event.
					if (value != null)
						this._OriginalEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					else
						this._OriginalEventId = null;
												
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// This constructor will allow us to perform a deep copy of the object
		/// </summary>
		/// <param name="other"></param>
		protected CashReceiptEventBankDepositFromCashPaymentLine(CashReceiptEventBankDepositFromCashPaymentLine other)
			: this()
		{
			this.Copy(other);
		}

		/// <summary>
		/// Clone the business entity as an interface without exposing internal properties
		/// </summary>
		/// <returns>The new instance of the ISAPICashReceiptEventLineBase</returns>
		public override Services.API.Events.ISAPICashReceiptEventLineBase Clone()
		{
			return new CashReceiptEventBankDepositFromCashPaymentLine(this);
		}

		/// <summary>
		/// helper method to map the OriginalEventId property for the IAPI interface ICashReceiptEventBankDepositFromCashPaymentLine
		/// </summary>
		[MapPropertyFrom("OriginalEventId")]
		public int CashPaymentEventId
		{
			get
			{
				if (this.OriginalEventId == null)
				{
					// The interface exposes a non-nullable int, so a line with no linked payment
					// throws here instead of returning a default such as zero.
					throw new HuxleyApplicationException(ExceptionCodes.NullValuePropertyNotSupported, this.GetType().ToString() + ": ICashReceiptEventBankDepositFromCashPaymentLine.OriginalEventId Property");
				}

				return (int) this.OriginalEventId;
			}
			set
			{
				// Goes through OriginalEventId so the change notifications and change detection
				// still run.
				this.OriginalEventId = value;
			}
		}

		/// <summary>
		/// Create an instance of the CashReceiptEventBankDepositFromCashPaymentLine domain object from the dynamic input passed to it.
		/// </summary>
		/// <param name="newDynamicObject">A dynamic input object.</param>
		/// <param name="taxTransaction">An instance of TaxTransaction class.</param>
		/// <returns>An instance of the CashReceiptEventBankDepositFromCashPaymentLine domain object.</returns>
		public new static CashReceiptEventBankDepositFromCashPaymentLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
		{
			var newCashReceiptEventBankDepositFromCashPaymentLine = new CashReceiptEventBankDepositFromCashPaymentLine();

			// The backing field is written directly, so no change notification is raised during
			// construction. A missing OriginalEventId member in the input makes the runtime binder
			// throw before the base fields are filled.
			newCashReceiptEventBankDepositFromCashPaymentLine._OriginalEventId = newDynamicObject.OriginalEventId;
			CashReceiptEventLineBase.CreateFromDynamic(newCashReceiptEventBankDepositFromCashPaymentLine, newDynamicObject, taxTransaction);

			return newCashReceiptEventBankDepositFromCashPaymentLine;
		}
	}//End of Business Entity Class
}//End of namespace

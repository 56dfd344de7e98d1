/*
 * Defines a bank-deposit line of a cash receipt event whose origin is an inventory adjustment
 * event, held as a nullable OriginalEventId. The id and the private OriginalEvent navigation share
 * one backing id field: setting the navigation rewrites the id from the event's RealId. Both
 * setters notify and force change detection only when something actually changed. Reading the
 * navigation first lets the lazy loader and load invoker act, then yields the cached event. New
 * lines are made by the constructors, by Clone through the copy constructor, or by
 * CreateFromDynamic, which sets the id before the base factory fills the rest.
 */
using System;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Core;

using VALNEVIK.Huxley.BusinessLayer.Validation;


using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Events;

using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	#region CashReceiptEventBankDepositFromInventoryAdjustmentLine

	
	[Serializable]
    public class CashReceiptEventBankDepositFromInventoryAdjustmentLine : CashReceiptEventBankDepositLine, VALNEVIK.Huxley.API.Entities.Lines.ICashReceiptEventBankDepositFromInventoryAdjustmentLine {

		/// <summary>
		/// Backing id of the inventory adjustment event; it stays null until assigned and is kept
		/// in step with _OriginalEvent by the navigation setter.
		/// </summary>
		private System.Nullable<int> _OriginalEventId;

        /// <summary>
        /// Marked not serialized, so binary serialization carries the id alone and the cached event
        /// is null afterwards.
        /// </summary>
        [NonSerialized]
		private InventoryAdjustmentEvent _OriginalEvent;

		public CashReceiptEventBankDepositFromInventoryAdjustmentLine() {
			_OriginalEvent = null;
            // _Type is given the same value as the static TypeId field below; the copy constructor
            // depends on this() to set it before Copy runs.
            _Type = 54;
        }

		/// <summary>
		/// This constructor chains to this() for the type value, then keeps the loader and invoker
		/// that the OriginalEvent getter calls.
		/// </summary>
		public CashReceiptEventBankDepositFromInventoryAdjustmentLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("OriginalEventId")]
		public System.Nullable<int> OriginalEventId {
			get { return _OriginalEventId; }
			set {
				System.Nullable<int> oldValue = _OriginalEventId;
				System.Nullable<int> newValue = (value);
				// Equal nullable values, such as 9 and 9 or null and null, are treated as no
				// change, so neither notifications nor forced change detection happen.
				if (oldValue != newValue) {
					SendPropertyChanging();
					_OriginalEventId = value;
					SendPropertyChanged("OriginalEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		[Mapped]
		private InventoryAdjustmentEvent OriginalEvent {
			get {
				// If no lazy loader was supplied, nothing is loaded and the getter just returns
				// the field as it stands, possibly null.
				if ( _LazyLoader != null ) {
					_LazyLoader.Load(this, "OriginalEvent");
				}
				_LoadInvoker?.Invoke(_OriginalEvent);
				return _OriginalEvent;
			}
			set {
				// Reference equality decides the change: the same instance is ignored, but a
				// different instance with the same id still goes through the full update.
				if (!ReferenceEquals(_OriginalEvent, value)) {
					SendPropertyChanging();
					_OriginalEvent = value;
					SendPropertyChanged("OriginalEvent");
					if( value != null ) {
						// The id field is written directly from RealId, not through
						// OriginalEventId, so only the OriginalEvent notification fires; an event
						// with RealId 30 sets OriginalEventId to 30, and null resets it to null.
						_OriginalEventId = ((IEntityServices)value).RealId;
					} else {
						_OriginalEventId = default(System.Nullable<int>);
					}
                    ((IEntityServices)this).ForceDetectChanges();
				}
            }
		}


		protected CashReceiptEventBankDepositFromInventoryAdjustmentLine(CashReceiptEventBankDepositFromInventoryAdjustmentLine other) : this() { Copy (other); }

		/// <summary>
		/// Clone relies on the copy constructor, so the new line starts with the default type value
		/// and a null event, and Copy then fills it.
		/// </summary>
		public override ISAPICashReceiptEventLineBase Clone() { return new CashReceiptEventBankDepositFromInventoryAdjustmentLine(this); }

        [NonSerialized]
        public static int CashReceiptEventBankDepositFromInventoryAdjustmentLine_TypeId = 54; 

		#region ICashReceiptEventBankDepositFromInventoryAdjustmentLine Members


        [MapPropertyFrom("OriginalEventId")]
        public int InventoryAdjustmentEventId {
            get {
                // The property type is int, so a null link cannot be returned and throws
                // HuxleyApplicationException rather than yielding zero.
                if (!OriginalEventId.HasValue) {
                    throw new HuxleyApplicationException(ExceptionCodes.ComparisonIssue, GetType().ToString() + ": ICashReceiptEventBankDepositFromInventoryAdjustmentLine.OriginalEventId Property");
                }
                return OriginalEventId.Value;
            }
            // Assignment goes through OriginalEventId, so it notifies and forces change detection
            // only if the id differs from the current one.
            set { OriginalEventId = value; }
        }


		/// <summary>
		/// Static method used to create a new CashReceiptEventBankDepositFromInventoryAdjustmentLine business entity from values provided by the business user
		/// </summary>
		/// <returns>Returns the new entity.</returns>
        public static CashReceiptEventBankDepositFromInventoryAdjustmentLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction) { 
			
			// The id is stored in the field directly, without notifications or change detection,
			// before the base factory receives the entity; the (int?) cast on the dynamic value
			// binds at runtime, so a value that cannot convert fails only when this runs.
			var newCashReceiptEventBankDepositFromInventoryAdjustmentLine = new CashReceiptEventBankDepositFromInventoryAdjustmentLine();

            // OriginalEventId
            newCashReceiptEventBankDepositFromInventoryAdjustmentLine._OriginalEventId = (int?)(newDynamicObject.OriginalEventId);

			

			// The base factory completes the line from the same dynamic object and tax
			// transaction, filling the fields common to cash receipt event lines.
			CashReceiptEventLineBase.CreateFromDynamic(newCashReceiptEventBankDepositFromInventoryAdjustmentLine, newDynamicObject, taxTransaction);
            return newCashReceiptEventBankDepositFromInventoryAdjustmentLine;
		}

		#endregion
	}
	#endregion
}

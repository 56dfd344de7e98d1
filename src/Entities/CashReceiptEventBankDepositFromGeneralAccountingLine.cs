/*
 * Defines a bank-deposit line of a cash receipt event that refers to an originating general
 * accounting event by a nullable OriginalEventId. The id can be written through the public
 * OriginalEventId property, through the private OriginalEvent navigation, or through
 * GeneralAccountingEventId. All three paths end in one backing field. Notifications and forced
 * change detection happen only on a real change. Reading the navigation first gives the lazy
 * loader and load invoker a chance to populate the cached event. CreateFromDynamic builds a new
 * line, stores the id and then delegates the remaining fields to the shared base factory.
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
	#region CashReceiptEventBankDepositFromGeneralAccountingLine

	
	[Serializable]
    public class CashReceiptEventBankDepositFromGeneralAccountingLine : CashReceiptEventBankDepositLine, VALNEVIK.Huxley.API.Entities.Lines.ICashReceiptEventBankDepositFromGeneralAccountingLine {

		/// <summary>
		/// Backing id of the general accounting event; it is null by default, and the OriginalEvent
		/// setter overwrites it whenever the navigation changes.
		/// </summary>
		private System.Nullable<int> _OriginalEventId;

        /// <summary>
        /// The event object is not part of binary serialization; after deserialization only the id
        /// survives and this field is null.
        /// </summary>
        [NonSerialized]
		private GeneralAccountingEvent _OriginalEvent;

		public CashReceiptEventBankDepositFromGeneralAccountingLine() {
			_OriginalEvent = null;
            // _Type matches the static TypeId field below; because the copy constructor chains to
            // this(), every copy gets this value before Copy runs.
            _Type = 52;
        }

		/// <summary>
		/// Used when a loader and invoker are supplied; this() runs first so the type value is set,
		/// then both are kept for the OriginalEvent getter.
		/// </summary>
		public CashReceiptEventBankDepositFromGeneralAccountingLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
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
				// Unchanged values, including null replaced by null, skip notifications and change
				// detection entirely; only 3 to 4 or null to 4 style changes go through.
				if (oldValue != newValue) {
					SendPropertyChanging();
					_OriginalEventId = value;
					SendPropertyChanged("OriginalEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		[Mapped]
		private GeneralAccountingEvent OriginalEvent {
			get {
				// With no lazy loader the getter does no loading and returns the current field,
				// which may still be null.
				if ( _LazyLoader != null ) {
					_LazyLoader.Load(this, "OriginalEvent");
				}
				_LoadInvoker?.Invoke(_OriginalEvent);
				return _OriginalEvent;
			}
			set {
				// Compares by reference, so reassigning the same event object is a no-op even
				// though a different object with the same id is treated as a change.
				if (!ReferenceEquals(_OriginalEvent, value)) {
					SendPropertyChanging();
					_OriginalEvent = value;
					SendPropertyChanged("OriginalEvent");
					if( value != null ) {
						// The id is copied from the event's RealId straight into the field,
						// bypassing the OriginalEventId setter and its own notification; setting
						// null clears the id to null.
						_OriginalEventId = ((IEntityServices)value).RealId;
					} else {
						_OriginalEventId = default(System.Nullable<int>);
					}
                    ((IEntityServices)this).ForceDetectChanges();
				}
            }
		}


		protected CashReceiptEventBankDepositFromGeneralAccountingLine(CashReceiptEventBankDepositFromGeneralAccountingLine other) : this() { Copy (other); }

		/// <summary>
		/// Clone builds through the protected copy constructor, so the new line has the default
		/// type value and no cached event before Copy fills it.
		/// </summary>
		public override ISAPICashReceiptEventLineBase Clone() { return new CashReceiptEventBankDepositFromGeneralAccountingLine(this); }

        [NonSerialized]
        public static int CashReceiptEventBankDepositFromGeneralAccountingLine_TypeId = 52; 

		#region ICashReceiptEventBankDepositFromGeneralAccountingLine Members


        [MapPropertyFrom("OriginalEventId")]
        public int GeneralAccountingEventId {
            get {
                // GeneralAccountingEventId is a plain int, so a null link cannot be represented
                // and is reported as HuxleyApplicationException rather than as zero.
                if (!OriginalEventId.HasValue) {
                    throw new HuxleyApplicationException(ExceptionCodes.ComparisonIssue, GetType().ToString() + ": ICashReceiptEventBankDepositFromGeneralAccountingLine.OriginalEventId Property");
                }
                return OriginalEventId.Value;
            }
            // Routes through OriginalEventId, so assignment here raises change notifications and
            // forces change detection when the value differs.
            set { OriginalEventId = value; }
        }


		/// <summary>
		/// Static method used to create a new CashReceiptEventBankDepositFromGeneralAccountingLine business entity from values provided by the business user
		/// </summary>
		/// <returns>Returns the new entity.</returns>
        public static CashReceiptEventBankDepositFromGeneralAccountingLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction) { 
			
			// The id is written to the field directly, before the base factory runs and without
			// any notification; the dynamic cast is resolved at runtime, so an OriginalEventId
			// that does not convert to int? throws here.
			var newCashReceiptEventBankDepositFromGeneralAccountingLine = new CashReceiptEventBankDepositFromGeneralAccountingLine();

            // OriginalEventId
            newCashReceiptEventBankDepositFromGeneralAccountingLine._OriginalEventId = (int?)(newDynamicObject.OriginalEventId);

			

			// The shared base factory then fills the common line fields from the same dynamic
			// object and tax transaction, and the populated line is returned.
			CashReceiptEventLineBase.CreateFromDynamic(newCashReceiptEventBankDepositFromGeneralAccountingLine, newDynamicObject, taxTransaction);
            return newCashReceiptEventBankDepositFromGeneralAccountingLine;
		}

		#endregion
	}
	#endregion
}

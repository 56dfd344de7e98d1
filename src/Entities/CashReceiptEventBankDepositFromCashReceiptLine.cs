/*
 * Defines a bank-deposit line of a cash receipt event that links back to an originating cash
 * receipt event through a nullable OriginalEventId. The public id property and the private
 * OriginalEvent navigation both write the same backing id. Each raises change notifications and
 * forces change detection only when its value really changes. The navigation getter first lets the
 * lazy loader and the load invoker run, then returns the cached event. Instances come from the
 * constructors, from Clone through the copy constructor, or from CreateFromDynamic, which sets the
 * id and then hands the entity to the shared base factory.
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
	#region CashReceiptEventBankDepositFromCashReceiptLine

	
	[Serializable]
    public class CashReceiptEventBankDepositFromCashReceiptLine : CashReceiptEventBankDepositLine, VALNEVIK.Huxley.API.Entities.Lines.ICashReceiptEventBankDepositFromCashReceiptLine {

		/// <summary>
		/// Backing id of the originating event; it is null until set, and the navigation setter
		/// keeps it in step with _OriginalEvent.
		/// </summary>
		private System.Nullable<int> _OriginalEventId;

        /// <summary>
        /// This field is excluded from binary serialization, so a deserialized line carries only
        /// _OriginalEventId and this field comes back null.
        /// </summary>
        [NonSerialized]
		private CashReceiptEvent _OriginalEvent;

		public CashReceiptEventBankDepositFromCashReceiptLine() {
			_OriginalEvent = null;
            // _Type gets the same value as the static TypeId field below, and the copy constructor
            // relies on this() to set it before Copy runs.
            _Type = 48;
        }

		/// <summary>
		/// Chaining to this() sets the type value first, then stores the loader and invoker that
		/// the OriginalEvent getter uses.
		/// </summary>
		public CashReceiptEventBankDepositFromCashReceiptLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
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
				// Nullable comparison means null to null, or 7 to 7, counts as unchanged, so no
				// notification fires and change detection is not forced.
				if (oldValue != newValue) {
					SendPropertyChanging();
					_OriginalEventId = value;
					SendPropertyChanged("OriginalEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
			}
		}

		[Mapped]
		private CashReceiptEvent OriginalEvent {
			get {
				// Without a lazy loader, as for a line built by new or CreateFromDynamic, the
				// getter returns whatever the field already holds.
				if ( _LazyLoader != null ) {
					_LazyLoader.Load(this, "OriginalEvent");
				}
				_LoadInvoker?.Invoke(_OriginalEvent);
				return _OriginalEvent;
			}
			set {
				// Reference comparison: assigning the same instance again does nothing, while a
				// different instance carrying the same id still raises notifications.
				if (!ReferenceEquals(_OriginalEvent, value)) {
					SendPropertyChanging();
					_OriginalEvent = value;
					SendPropertyChanged("OriginalEvent");
					if( value != null ) {
						// Writes the backing id directly rather than through OriginalEventId, so
						// only the OriginalEvent notification is raised; assigning an event whose
						// RealId is 12 leaves OriginalEventId at 12.
						_OriginalEventId = ((IEntityServices)value).RealId;
					} else {
						_OriginalEventId = default(System.Nullable<int>);
					}
                    ((IEntityServices)this).ForceDetectChanges();
				}
            }
		}


		protected CashReceiptEventBankDepositFromCashReceiptLine(CashReceiptEventBankDepositFromCashReceiptLine other) : this() { Copy (other); }

		/// <summary>
		/// The copy starts from this(), with the default type value and a null event, before Copy
		/// fills it from this instance.
		/// </summary>
		public override ISAPICashReceiptEventLineBase Clone() { return new CashReceiptEventBankDepositFromCashReceiptLine(this); }

        [NonSerialized]
        public static int CashReceiptEventBankDepositFromCashReceiptLine_TypeId = 48; 

		#region ICashReceiptEventBankDepositFromCashReceiptLine Members


        [MapPropertyFrom("OriginalEventId")]
        public int CashReceiptEventId {
            get {
                // The interface exposes a non-nullable int, so an unset link raises
                // HuxleyApplicationException instead of returning zero.
                if (!OriginalEventId.HasValue) {
                    throw new HuxleyApplicationException(ExceptionCodes.ComparisonIssue, GetType().ToString() + ": ICashReceiptEventBankDepositFromCashReceiptLine.OriginalEventId Property");
                }
                return OriginalEventId.Value;
            }
            // The setter goes through OriginalEventId, so unlike CreateFromDynamic this path
            // raises change notifications.
            set { OriginalEventId = value; }
        }


		/// <summary>
		/// Static method used to create a new CashReceiptEventBankDepositFromCashReceiptLine business entity from values provided by the business user
		/// </summary>
		/// <returns>Returns the new entity.</returns>
        public static CashReceiptEventBankDepositFromCashReceiptLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction) { 
			
			// The id field is set directly, skipping notifications and change detection, before
			// the base factory sees the entity; the cast from the dynamic value is bound at
			// runtime, so a value that cannot convert to int? fails only when this runs.
			var newCashReceiptEventBankDepositFromCashReceiptLine = new CashReceiptEventBankDepositFromCashReceiptLine();

            // OriginalEventId
            newCashReceiptEventBankDepositFromCashReceiptLine._OriginalEventId = (int?)(newDynamicObject.OriginalEventId);

			

			// The base factory fills the fields shared by cash receipt event lines from the same
			// dynamic object and tax transaction.
			CashReceiptEventLineBase.CreateFromDynamic(newCashReceiptEventBankDepositFromCashReceiptLine, newDynamicObject, taxTransaction);
            return newCashReceiptEventBankDepositFromCashReceiptLine;
		}

		#endregion
	}
	#endregion
}

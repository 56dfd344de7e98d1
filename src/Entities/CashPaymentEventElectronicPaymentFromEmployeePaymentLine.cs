/*
 * An electronic payment line tied to an employee payment: a nullable key, plus a lazily loaded
 * navigation to that payment, both raising change notifications when set. Setting the navigation
 * rewrites the key, but setting the key leaves the navigation as it was. Clone and
 * CreateFromDynamic build new lines through the parameterless constructor, so the type code and
 * the handler subscription are always in place before any data is copied in.
 */
using System;
using System.ComponentModel;

using APIType = VALNEVIK.Huxley.API.Entities.Lines.ICashPaymentEventElectronicPaymentFromEmployeePaymentLine;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Electronic payment line tied to an employee (pay run) payment, stored under type code 64
    /// with the employee payment's id in OriginalEventId.
    /// </summary>
    [Serializable]
    public class CashPaymentEventElectronicPaymentFromEmployeePaymentLine : CashPaymentEventElectronicPaymentLine, APIType
    {
        private int? _OriginalEventId;
        [NonSerialized]
        private EmployeePaymentEvent _OriginalEvent;

        /// <summary>
        /// Subscribes the line's own OnPropertyChangedEvent to its PropertyChanged; the
        /// parameterless constructor calls it, and every other constructor chains to that one.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }

        public CashPaymentEventElectronicPaymentFromEmployeePaymentLine() : base()
        {
            _OriginalEvent = default(EmployeePaymentEvent);
            // Replaces the base code 24.
            this._Type = 64;
            this.OnCreated();
        }

        /// <summary>
        /// The loaders are stored after this() has run; where either is null, the navigation getter
        /// skips that step.
        /// </summary>
        public CashPaymentEventElectronicPaymentFromEmployeePaymentLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("OriginalEventId")]
        public int? OriginalEventId
        {
            get
            {
                return _OriginalEventId;
            }
            set
            {
                // Equal values return at once, with no events and no forced change detection; null
                // against null counts as equal.
                if (_OriginalEventId != value)
                {
                    // Changing is raised before the field is written and Changed after it; then
                    // change detection is forced so the context sees the new key.
                    this.SendPropertyChanging();
                    this._OriginalEventId = value;
                    this.SendPropertyChanged("OriginalEventId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Setting the event also overwrites OriginalEventId with the event's RealId, or null when
        /// cleared.
        /// </summary>
        [MappedAttribute()]
        private EmployeePaymentEvent OriginalEvent
        {
            get
            {
                // The lazy loader fills _OriginalEvent on first read; the load invoker is then
                // handed that value, which may still be null.
                _LazyLoader?.Load(this, nameof(OriginalEvent));
                _LoadInvoker?.Invoke(_OriginalEvent);
                return _OriginalEvent;
            }
            set
            {
                if (_OriginalEvent != value)
                {
                    this.SendPropertyChanging();
                    this._OriginalEvent = value;
                    this.SendPropertyChanged("OriginalEvent");
                    // The key is written to the field directly, not through the OriginalEventId
                    // setter, so no OriginalEventId notification fires.
                    if (value != null)
                        this._OriginalEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    else
                        this._OriginalEventId = null;

                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Copy fills the base fields and the key comes from the other line's field; the navigation
        /// is not copied, so the clone keeps the null set by this().
        /// </summary>
        protected CashPaymentEventElectronicPaymentFromEmployeePaymentLine(CashPaymentEventElectronicPaymentFromEmployeePaymentLine other) : this()
        {
            this.Copy(other);
            this._OriginalEventId = other._OriginalEventId;
        }

        public override VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventLineBase Clone()
        {
            return new CashPaymentEventElectronicPaymentFromEmployeePaymentLine(this);
        }

        /// <summary>
        /// The constructor writes 64 itself rather than reading this field.
        /// </summary>
        [System.NonSerialized]
        public static int CashPaymentEventElectronicPaymentFromEmployeePaymentLine_TypeId = 64;

        /// <summary>
        /// Builds a detached line from dynamic source data; the id goes into the field, so no
        /// change events fire.
        /// </summary>
        public static CashPaymentEventElectronicPaymentFromEmployeePaymentLine CreateFromDynamic(dynamic cashPaymentLineBase, TaxTransaction taxTransaction)
        {
            var line = new CashPaymentEventElectronicPaymentFromEmployeePaymentLine();
            CashPaymentEventLineBase.CreateFromDynamic(line, cashPaymentLineBase, taxTransaction);
            // The key is written to the field after the base fields are filled, so it raises no
            // events.
            line._OriginalEventId = cashPaymentLineBase.OriginalEventId;
            return line;
        }
    }
}

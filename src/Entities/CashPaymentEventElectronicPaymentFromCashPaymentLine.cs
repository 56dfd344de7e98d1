using System;
using System.ComponentModel;

using APIType = VALNEVIK.Huxley.API.Entities.Lines.ICashPaymentEventElectronicPaymentFromCashPaymentLine;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Electronic payment line tied to a cash payment (spend money) event, stored under type code
    /// 57 with the cash payment's id in OriginalEventId.
    /// </summary>
    [Serializable]
    public class CashPaymentEventElectronicPaymentFromCashPaymentLine : CashPaymentEventElectronicPaymentLine, APIType
    {
        private int? _OriginalEventId;
        [NonSerialized]
        private CashPaymentEvent _OriginalEvent;

        private void OnCreated()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }

        public CashPaymentEventElectronicPaymentFromCashPaymentLine() : base()
        {
            _OriginalEvent = default(CashPaymentEvent);
            // Replaces the base code 24; 57 is the electronic payment code of
            // CashPaymentEventElectronicPaymentLine_TypeIds for a line paid from a cash payment.
            this._Type = 57;
            this.OnCreated();
        }

        public CashPaymentEventElectronicPaymentFromCashPaymentLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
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
                if (_OriginalEventId != value)
                {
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
        private CashPaymentEvent OriginalEvent
        {
            get
            {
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
                    if (value != null)
                        this._OriginalEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    else
                        this._OriginalEventId = null;

                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        protected CashPaymentEventElectronicPaymentFromCashPaymentLine(CashPaymentEventElectronicPaymentFromCashPaymentLine other) : this()
        {
            this.Copy(other);
            this._OriginalEventId = other._OriginalEventId;
        }

        public override VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventLineBase Clone()
        {
            return new CashPaymentEventElectronicPaymentFromCashPaymentLine(this);
        }

        [System.NonSerialized]
        public static new int CashPaymentEventElectronicPaymentFromCashPaymentLine_TypeId = 57;

        /// <summary>
        /// Builds a detached line from dynamic source data; the id goes into the field, so no
        /// change events fire, and the shared base fields are filled after it.
        /// </summary>
        internal static CashPaymentEventElectronicPaymentFromCashPaymentLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            CashPaymentEventElectronicPaymentFromCashPaymentLine line = new CashPaymentEventElectronicPaymentFromCashPaymentLine();
            line._OriginalEventId = businessEventLine.OriginalEventId;
            CashPaymentEventLineBase.CreateFromDynamic(line, businessEventLine, taxTransaction);
            return line;
        }
    }
}

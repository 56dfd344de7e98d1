/*
 * Models a cash payment line with type code 77 that links to a pay-liability event. The link is
 * held as a nullable OriginalEventId column and as a private, lazily loaded OriginalEvent
 * navigation. Assigning either raises changing and changed notifications and then forces change
 * detection on the entity. Assigning the navigation also replaces the id with the event's RealId.
 * PayLiabilityEventId presents the id as a non-nullable int for the API interface. New lines come
 * from the constructors, from the public CreateFromDynamic, or from Clone through the protected
 * copy constructor.
 */
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;

using APIType = VALNEVIK.Huxley.API.Entities.Lines.ICashPaymentEventElectronicPaymentFromPayLiabilityLine;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashPaymentEventElectronicPaymentFromPayLiabilityLine : CashPaymentEventElectronicPaymentLine, APIType
    {
        /// <summary>
        /// Persisted link to the pay-liability event; null means the line has no linked event.
        /// </summary>
        private int? _OriginalEventId;
        /// <summary>
        /// Marked NonSerialized, so binary serialization keeps only the id and this reference is
        /// null afterwards.
        /// </summary>
        [NonSerialized]
        private PayLiabilityEvent _OriginalEvent;

        /// <summary>
        /// Called from the parameterless constructor, which every other constructor chains to, so
        /// the change handler is always attached.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }

        public CashPaymentEventElectronicPaymentFromPayLiabilityLine() : base()
        {
            _OriginalEvent = default(PayLiabilityEvent);
            // Replaces the base type code 24; 77 equals
            // CashPaymentEventElectronicPaymentFromPayLiabilityLine_TypeId and is listed among the
            // electronic payment type ids.
            this._Type = 77;
            this.OnCreated();
        }

        /// <summary>
        /// The loaders are stored after this() has set the type code; the OriginalEvent getter
        /// calls them on each read.
        /// </summary>
        public CashPaymentEventElectronicPaymentFromPayLiabilityLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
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
                return ((int?)(_OriginalEventId));
            }
            set
            {
                // Equal values, including two nulls, skip the notifications and the forced
                // detection.
                if ((_OriginalEventId != value))
                {
                    this.SendPropertyChanging();
                    this._OriginalEventId = value;
                    this.SendPropertyChanged("OriginalEventId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        private PayLiabilityEvent OriginalEvent
        {
            get
            {
                // Lazy loading comes first and the load invoker runs second, on the loaded field;
                // either call is skipped when its loader is null.
                _LazyLoader?.Load(this, nameof(OriginalEvent));
                _LoadInvoker?.Invoke(_OriginalEvent);
                return _OriginalEvent;
            }
            set
            {
                if ((_OriginalEvent != value))
                {
                    this.SendPropertyChanging();
                    this._OriginalEvent = value;
                    this.SendPropertyChanged("OriginalEvent");
                    // The id field is set without going through OriginalEventId, so only the
                    // OriginalEvent notification is sent; null clears the id.
                    if (value != null)
                        this._OriginalEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    else
                        this._OriginalEventId = null;

                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Calls this() before Copy, so a clone gets type 77 and its own handler before other's
        /// values are copied in.
        /// </summary>
        protected CashPaymentEventElectronicPaymentFromPayLiabilityLine(CashPaymentEventElectronicPaymentFromPayLiabilityLine other) : this()
        {
            this.Copy(other);
        }

        public override VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventLineBase Clone()
        {
            return new CashPaymentEventElectronicPaymentFromPayLiabilityLine(this);
        }

        [System.NonSerialized]
        public static new int CashPaymentEventElectronicPaymentFromPayLiabilityLine_TypeId = 77;

        [VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom("OriginalEventId")]
        public int PayLiabilityEventId
        {
            get
            {
                // Example: an id of 15 returns 15; a null id throws HuxleyApplicationException
                // with code InvalidOperation and a message naming the runtime type.
                if (this.OriginalEventId.HasValue)
                    return this.OriginalEventId.Value;
                else
                    throw new VALNEVIK.Huxley.API.HuxleyApplicationException(VALNEVIK.Huxley.API.ExceptionCodes.InvalidOperation, (this.GetType().ToString() + ": ICashPaymentEventElectronicPaymentFromPayLiabilityLine.OriginalEventId Property"));
            }
            set
            {
                this.OriginalEventId = value;
            }
        }

        public static CashPaymentEventElectronicPaymentFromPayLiabilityLine CreateFromDynamic(dynamic cashPaymentLineBase, TaxTransaction taxTransaction)
        {
            CashPaymentEventElectronicPaymentFromPayLiabilityLine cashPaymentEventElectronicPaymentLine = new CashPaymentEventElectronicPaymentFromPayLiabilityLine();
            CashPaymentEventLineBase.CreateFromDynamic(cashPaymentEventElectronicPaymentLine, cashPaymentLineBase, taxTransaction);
            // Unlike the pay-bill line, the id is assigned after the shared base fill. It is read
            // from the dynamic object at run time and fails there if it cannot convert to int?.
            cashPaymentEventElectronicPaymentLine._OriginalEventId = cashPaymentLineBase.OriginalEventId;
            return cashPaymentEventElectronicPaymentLine;
        }
    }
}

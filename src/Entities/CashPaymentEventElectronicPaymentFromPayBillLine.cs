/*
 * Models a cash payment line with type code 63 that points back to a pay-bill event. The link is
 * stored twice: as a nullable OriginalEventId column and as a private, lazily loaded OriginalEvent
 * navigation. Setting either one sends change notifications and then forces change detection, and
 * setting the navigation also rewrites the id from the event's RealId. PayBillEventId exposes the
 * id as a plain int for the API interface. Instances come from the constructors, from a dynamic
 * source through CreateFromDynamic, or from Clone through the protected copy constructor.
 */
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;

using APIType = VALNEVIK.Huxley.API.Entities.Lines.ICashPaymentEventElectronicPaymentFromPayBillLine;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashPaymentEventElectronicPaymentFromPayBillLine : CashPaymentEventElectronicPaymentLine, APIType
    {
        /// <summary>
        /// Backing value for the OriginalEventId column; null means no pay-bill event is linked.
        /// </summary>
        private int? _OriginalEventId;
        /// <summary>
        /// Binary serialization skips this field, so a deserialized line keeps only the id and this
        /// field comes back null.
        /// </summary>
        [NonSerialized]
        private PayBillEvent _OriginalEvent;

        /// <summary>
        /// Runs from the parameterless constructor, so every constructor path, clones included,
        /// ends up with OnPropertyChangedEvent subscribed to PropertyChanged.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }

        public CashPaymentEventElectronicPaymentFromPayBillLine() : base()
        {
            _OriginalEvent = default(PayBillEvent);
            // Overwrites the 24 set by the base constructor; the value matches
            // CashPaymentEventElectronicPaymentFromPayBillLine_TypeId and appears in the parent's
            // type-id list.
            this._Type = 63;
            this.OnCreated();
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the type code and handler are in place,
        /// then keeps the two loaders that the OriginalEvent getter calls.
        /// </summary>
        public CashPaymentEventElectronicPaymentFromPayBillLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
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
                // Assigning an equal value, null included, sends no notifications and does not
                // force detection.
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
        private PayBillEvent OriginalEvent
        {
            get
            {
                // The lazy loader runs before the load invoker sees the field; when neither was
                // supplied, the getter only returns what the field already holds.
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
                    // The id field is written directly, so no OriginalEventId notification is sent
                    // for it; assigning null clears the id.
                    if (value != null)
                        this._OriginalEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    else
                        this._OriginalEventId = null;

                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Runs this() before Copy, so the type code and handler are set before other's values are
        /// taken over.
        /// </summary>
        protected CashPaymentEventElectronicPaymentFromPayBillLine(CashPaymentEventElectronicPaymentFromPayBillLine other) : this()
        {
            this.Copy(other);
        }

        public override VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventLineBase Clone()
        {
            return new CashPaymentEventElectronicPaymentFromPayBillLine(this);
        }

        [System.NonSerialized]
        public static new int CashPaymentEventElectronicPaymentFromPayBillLine_TypeId = 63;

        [VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom("OriginalEventId")]
        public int PayBillEventId
        {
            get
            {
                // Example: OriginalEventId 42 returns 42, while a null id throws
                // HuxleyApplicationException with InvalidOperation and this type's name.
                if (this.OriginalEventId.HasValue)
                    return this.OriginalEventId.Value;
                else
                    throw new VALNEVIK.Huxley.API.HuxleyApplicationException(VALNEVIK.Huxley.API.ExceptionCodes.InvalidOperation, (this.GetType().ToString() + ": ICashPaymentEventElectronicPaymentFromPayBillLine.OriginalEventId Property"));
            }
            set
            {
                this.OriginalEventId = value;
            }
        }

        internal static CashPaymentEventElectronicPaymentFromPayBillLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            CashPaymentEventElectronicPaymentFromPayBillLine cashPaymentEventElectronicPaymentFromPayBillLine = new CashPaymentEventElectronicPaymentFromPayBillLine();
            // The dynamic OriginalEventId is bound at run time, so a value that cannot convert to
            // int? fails here; the id is set before the shared base fields are filled in.
            cashPaymentEventElectronicPaymentFromPayBillLine._OriginalEventId = businessEventLine.OriginalEventId;
            CashPaymentEventLineBase.CreateFromDynamic(cashPaymentEventElectronicPaymentFromPayBillLine, businessEventLine, taxTransaction);
            return cashPaymentEventElectronicPaymentFromPayBillLine;
        }
    }
}

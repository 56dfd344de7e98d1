/*
 * Declares the serializable purchase event entity, which derives from BaseTransferEvent. It
 * implements the voucher, line collection, inventory, shipping, e-invoice, cloning and
 * business-event interfaces, whose members are defined across the partial class. The constructor
 * writes a discriminator into _Type, and the static type id here holds the same number, so both
 * identify a purchase event.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using System;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Validation;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public partial class PurchaseEvent : BaseTransferEvent,
                                         ISAPIPurchaseEvent,
                                         ISAPIEventVoucher,
                                         ISAPIBaseTransferEvent,
                                         IBaseTransferEvent,
                                         IBaseTransferEventBase,
                                         IBusinessDocument,
                                         IForeignCurrencyDetails,
                                         IAggregateRoot,
                                         IBusinessObject,
                                         IDomainObject,
                                         IEquatable<IDomainObject>,
                                         INotifyObjectPropertyChanged,
                                         IEntity,
                                         IRowVersion,
                                         IBusinessEventBase,
                                         ISAPIBusinessEvent,
                                         IFinanciallyChangeableEvent,
                                         IPurchaseEvent,
                                         IPurchaseEventVoucher,
                                         IEventVoucher<IPurchaseEventLineBase>,
                                         IEventVoucher,
                                         IVoucher,
                                         IVoucher<IPurchaseEventLineBase>,
                                         ISupportEInvoiceEvents,
                                         ICloneable<ISAPIPurchaseEvent>,
                                         ISalePurchase,
                                         ISalePurchaseRoot,
                                         IShipping,
                                         IEventRoot,
                                         ITransferEvent,
                                         IInventoryBasedEvent,
                                         IBaseInventoryBasedEvent,
                                         ILineCollection<IPurchaseEventLineBase, ISAPIPurchaseEventLineBase, PurchaseEventLineBase>,
                                         ILineCollection,
                                         ISAPIBusinessEventHasEventProperties
    {
        // Static, so instance serialization never includes it, whatever attribute it carries. Its
        // value 7 matches the 7 the parameterless constructor assigns to _Type.
        [NonSerialized]
        public static int PurchaseEvent_TypeId = 7;
    }
}

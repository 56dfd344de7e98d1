/*
 * Card contract covering type, name, identifier, payment method and currency settings, plus custom
 * list values, tags and custom field values held as lists, and addresses keyed by an int. Supplier
 * data, namely the ABN, tax id number, buying details and refund details, is read-only, as is the
 * shipping address.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICard : IBusinessObject
    {
        CardType Type { get; set; }
        string Identifier { get; set; }
        IList<int> CustomListValues { get; }
        int? AssignedCurrencyId { get; set; }
        bool IsDisplayLocalCurrency { get; set; }
        IList<int> Tags { get; }
        IList<ICardCustomFieldValue> CustomFieldValues { get; }
        IDictionary<int, IAddress> Addresses { get; }
        string ShippingAddress { get; }
        string SupplierAbn { get; }
        string SupplierTaxIdNumber { get; }
        ISupplierBuyingDetails BuyingDetails { get; }
        IPaymentDetails RefundDetails { get; }
        PayMethod PaymentMethod { get; set; }
        string Name { get; set; }
    }
}

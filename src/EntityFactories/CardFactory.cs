/*
 * Builds customer, supplier, employee and personal cards as one Card class that CardType tells
 * apart. It also builds blank child objects such as addresses, contact logs and images. Customer
 * and supplier cards get selling, buying or payment details, and the product profile's compliance
 * region chooses how those details are constructed. Australia adds an ABN object. The static
 * constructor registers interface-to-class mappings in the shared type table, and the
 * parameterless GetNewItem hands back a customer.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// This factory class builds card base, concrete objects:
    /// SAPICustomer, SAPISupplier, SAPIEmployee and SAPIPersonal.
    /// We can set booleans and certain properties in each type of
    /// object based on card types here.
    /// </summary>
    internal class CardFactory : AggregateFactory<ISAPICard, Card>, ICardFactory
    {
        public CardFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Runs once, before the first instance or static member of CardFactory is used. Entries
        /// already registered by another factory, such as IBankingDetails, keep their first
        /// mapping.
        /// </summary>
        static CardFactory()
        {
            RegisterType(typeof(IABN), typeof(ABNVO));
            RegisterType(typeof(IAddress), typeof(AddressVO));
            RegisterType(typeof(IBankingDetails), typeof(BankingDetailsVO));
            RegisterType(typeof(ICardCustomFieldValue), typeof(CardCustomFieldValue));
            RegisterType(typeof(IContactLog), typeof(ContactLog));
            RegisterType(typeof(ICustomerSellingDetails), typeof(CustomerSellingDetails));
            RegisterType(typeof(IEmployeePayAllocation), typeof(EmployeePayAllocation));
            RegisterType(typeof(IPaymentDetails), typeof(PaymentDetailsVO));
            RegisterType(typeof(ISupplierBuyingDetails), typeof(SupplierBuyingDetails));
            RegisterType(typeof(ISupplierPaymentDetails), typeof(SupplierPaymentDetails));
            RegisterType(typeof(ITerm), typeof(TermVO));
        }

        public ISAPICustomer GetNewCustomer()
        {
            var newCustomer = new Card { CardType = (short)CardType.Customer };
            AddCustomerSellingDetails(newCustomer, ProductProfile.ComplianceRegion);
            return newCustomer;
        }

        public ISAPISupplier GetNewSupplier()
        {
            var newSupplier = new Card { CardType = (short)CardType.Supplier };
            AddSupplierBuyingDetails(newSupplier, ProductProfile.ComplianceRegion);
            // Suppliers get both buying details and payment details with an empty banking object.
            // Employee and personal cards get neither.
            AddSupplierPaymentDetails(newSupplier);
            return newSupplier;
        }

        public ISAPIEmployee GetNewEmployee()
        {
            // Employees default to online banking as their payment method. Other card kinds leave
            // PaymentMethod at its Card default.
            return new Card { CardType = (short)CardType.Employee, PaymentMethod = PayMethod.OnlineBanking};
        }

        public ISAPIPersonal GetNewPersonal()
        {
            return new Card { CardType = (short)CardType.Personal };
        }

        public ISAPIAddress GetNewAddress()
        {
            return new AddressVO();
        }

        public ISAPICardCustomFieldValue GetNewCardCustomFieldValue()
        {
            return new CardCustomFieldValue();
        }

        public ISAPIEmployeePayAllocation GetNewEmployeePayAllocation()
        {
            return new EmployeePayAllocation();
        }

        public ISAPIContactLog GetNewContactLog()
        {
            return new ContactLog();
        }

        public ISAPICardImage GetNewCardImage(int cardId)
        {
            return new CardImage(cardId);
        }

        /// <summary>
        /// The base version would set a fresh UID and LastModified. This override returns
        /// GetNewCustomer directly, so neither is set here.
        /// </summary>
        public override ISAPICard GetNewItem()
        {
            return GetNewCustomer();
        }

        private static void AddCustomerSellingDetails(Card card, ComplianceRegion region)
        {
            CustomerSellingDetails customerSellingDetails = null;
            // Only Australia passes a new ABN object to the constructor. Every other region uses
            // the parameterless constructor.
            if (region == ComplianceRegion.Australia)
            {
                customerSellingDetails = new CustomerSellingDetails(new ABNVO());
            }
            else
            {
                customerSellingDetails = new CustomerSellingDetails();
            }

            // The method neither returns nor keeps the details object, so assigning Card is the
            // only place the card is handed to it.
            customerSellingDetails.Card = card;
        }

        private static void AddSupplierBuyingDetails(Card card, ComplianceRegion region)
        {
            SupplierBuyingDetails supplierBuyingDetails = null;

            if (region == ComplianceRegion.Australia)
            {
                supplierBuyingDetails = new SupplierBuyingDetails(new ABNVO());
            }
            else
            {
                supplierBuyingDetails = new SupplierBuyingDetails();
            }

            supplierBuyingDetails.Card = card;
        }

        private static void AddSupplierPaymentDetails(Card card)
        {
            var supplierPaymentDetails = new SupplierPaymentDetails();
            // BankDetails is set to a blank banking object before Card is assigned, so it is
            // already non-null at that point.
            supplierPaymentDetails.BankDetails = new BankingDetailsVO();
            supplierPaymentDetails.Card = card;
        }
    }
}

/*
 * Builds sale event aggregates from three kinds of source: a sale template, a sale order or a sale
 * quote. Each public builder starts from an empty event from the base factory's GetNewItem(),
 * bulk-copies matching interface members with InterfaceCopier, and then explicitly sets header
 * fields, credit terms and selected entries in Properties. It converts each source line through a
 * private GetLineByType overload, which picks one of the GetNew*Line methods by the line's exact
 * runtime type. It then turns a blank foreign currency code into null before returning the event.
 */
#region

#region

using System;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

using VALNEVIK.Huxley.Utilities;

using VALNEVIK.Huxley.DataAccessLayer;
using System.Linq.Expressions;

#endregion

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Factory for ISAPISaleEvent aggregates backed by SaleEvent, and also the line factory used by
    /// the conversion helpers below.
    /// </summary>
    internal class SaleEventFactory : AggregateFactory<ISAPISaleEvent, SaleEvent>, ISaleEventFactory
    {
        /// <summary>
        /// The profile is only passed to the base AggregateFactory.
        /// </summary>
        public SaleEventFactory(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Runs once per AppDomain before the first use of the type, so the base factory's
        /// interface-to-concrete mappings exist before any instance resolves a type through it.
        /// </summary>
        static SaleEventFactory()
        {
            RegisterType(typeof(ISaleEvent), typeof(SaleEvent));
            RegisterType(typeof(ISaleEventFreightLine), typeof(SaleEventFreightLine));
            RegisterType(typeof(ISaleEventItemLine), typeof(SaleEventItemLine));
            RegisterType(typeof(ISaleEventLine), typeof(SaleEventLine));
            RegisterType(typeof(ISaleEventSubTotalLine), typeof(SaleEventSubTotalLine));
            RegisterType(typeof(ISaleEventHeaderLine), typeof(SaleEventHeaderLine));
            RegisterType(typeof(ISaleEventMiscellaneousLine), typeof(SaleEventMiscellaneousLine));
            RegisterType(typeof(ISaleEventProfessionalLine), typeof(SaleEventProfessionalLine));
            RegisterType(typeof(ISaleEventHistoricalLine), typeof(SaleEventHistoricalLine));
        }

        #region Implementation of ISaleEventFactory

        /// <summary>
        /// Creates an event from a template: bulk copy first, then explicit assignments. Because of
        /// that order, the explicit values win over anything InterfaceCopier set for the same
        /// members.
        /// </summary>
        public ISAPISaleEvent GetNewItem(ISAPISaleEventTemplate saleTemplate)
        {
            ISAPISaleEvent saleEvent = GetNewItem();
            // Copies the template's matching reference and value members onto the new event. Lines
            // and most properties are handled separately below.
            InterfaceCopier.CopyReferenceAndValueType(saleEvent, saleTemplate);

            // Links the event back to the template it came from. The order and quote paths set
            // this to null instead.
            saleEvent.SourceTemplateId = saleTemplate.Id;
            saleEvent.DocumentActionIntended = saleTemplate.DocumentActionIntended;
            saleEvent.Address = saleTemplate.Address;
            saleEvent.Comment = saleTemplate.Comment;
            saleEvent.ShippingMethodId = saleTemplate.ShippingMethodId;

            saleEvent.ReferralSourceId = saleTemplate.ReferralSourceId;
            saleEvent.SalesPersonId = saleTemplate.SalesPersonId;
            saleEvent.OnlinePaymentMethod = saleTemplate.OnlinePaymentMethod;
            // Credit terms are copied field by field into the event's existing CreditTerms object
            // rather than by replacing the object.
            saleEvent.CreditTerms.PaymentType = saleTemplate.CreditTerms.PaymentType;
            saleEvent.CreditTerms.ChargeForLatePayment = saleTemplate.CreditTerms.ChargeForLatePayment;
            saleEvent.CreditTerms.DiscountForEarlyPayment = saleTemplate.CreditTerms.DiscountForEarlyPayment;
            saleEvent.CreditTerms.NumberOfDaysForBalanceDue = saleTemplate.CreditTerms.NumberOfDaysForBalanceDue;
            saleEvent.CreditTerms.NumberOfDaysForDiscount = saleTemplate.CreditTerms.NumberOfDaysForDiscount;

            // Records whether the template showed amounts tax-inclusive. This is always added on
            // the template path, whereas the order and quote paths add it only if the source has
            // the key.
            saleEvent.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen,
                new PropertyObject(saleTemplate.TaxInclusiveAmounts));

            PropertyObject canChangeTaxAmounts;
            // A surcharge flag found on the template is copied as is; otherwise the event gets an
            // explicit false. As a result, the key is always present on events built from
            // templates.
            if (saleTemplate.Properties.TryGetValue(EventPropertyKeys.CanApplySurcharge, out canChangeTaxAmounts))
            {
                saleEvent.Properties[EventPropertyKeys.CanApplySurcharge] = canChangeTaxAmounts;
            }
            else
            {
                saleEvent.Properties[EventPropertyKeys.CanApplySurcharge] = new PropertyObject(false);
            }

            PropertyObject canApplyBPay;
            // Unlike the surcharge flag, BPay gets no default: if the template lacks the key, the
            // event does not get it either.
            if (saleTemplate.Properties.TryGetValue(EventPropertyKeys.CanApplyBPay, out canApplyBPay))
            {
                saleEvent.Properties[EventPropertyKeys.CanApplyBPay] = canApplyBPay;
            }

            // Each template line is converted in order. The template's TaxInclusiveAmounts flag is
            // passed so that unit prices can be moved into their inclusive field.
            foreach (ISAPISaleEventLineTemplateBase saleLine in saleTemplate.Lines)
            {
                saleEvent.Lines.Add(GetLineByType(saleLine, saleTemplate.TaxInclusiveAmounts));
            }

            // Empty or whitespace-only codes such as "" or "  " are stored as null, so later code
            // only has to test for null.
            if (string.IsNullOrWhiteSpace(saleEvent.ForeignCurrencyCode))
            {
                saleEvent.ForeignCurrencyCode = null;
            }

            return saleEvent;
        }

        /// <summary>
        /// Converts one template line by comparing its exact runtime type, so a subclass of a
        /// listed template type matches no branch. For an unlisted type the method returns null,
        /// and the caller adds that result to Lines as it is. Most branches also copy AccountId
        /// explicitly after the bulk copy; header and subtotal lines carry none.
        /// </summary>
        private ISAPISaleEventLineBase GetLineByType(ISAPISaleEventLineTemplateBase templateLine, bool isInclusive)
        {
            Type type = templateLine.GetType();
            ISAPISaleEventLineBase newLine = null;

            // Plain account line: new SaleEventLine, then bulk copy and AccountId.
            if (type == typeof(SaleEventLineTemplate))
            {
                newLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventLine>((ISaleEventLine)newLine, templateLine);
                ((ISaleEventLine)newLine).AccountId = ((ISaleEventLineTemplate)templateLine).AccountId;
            }
            else if (type == typeof(SaleEventItemLineTemplate))
            {
                // Item line: the new item line is filled from the template, and then its price may
                // be moved to the inclusive field.
                newLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventItemLine>((ISaleEventItemLine)newLine, templateLine);
                ((ISaleEventItemLine)newLine).AccountId = ((ISaleEventItemLineTemplate)templateLine).AccountId;

                // With tax-inclusive amounts, the copied UnitAmount is really a gross price, so it
                // is moved. For example, a template price of 110 becomes UnitAmountInclusive 110
                // and UnitAmount 0. Without the flag, the 110 stays in UnitAmount.
                if (isInclusive)
                {
                    ((ISaleEventItemLine)newLine).UnitAmountInclusive = ((ISaleEventItemLine)newLine).UnitAmount.Value;
                    ((ISaleEventItemLine)newLine).UnitAmount.Value = decimal.Zero;
                }
            }
            else if (type == typeof(SaleEventFreightLineTemplate))
            {
                newLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventFreightLine>((ISaleEventFreightLine)newLine, templateLine);
                ((ISaleEventFreightLine)newLine).AccountId = ((ISaleEventFreightLineTemplate)templateLine).AccountId;
            }
            else if (type == typeof(SaleEventHeaderLineTemplate))
            {
                // Header lines have no account, so only the bulk copy applies.
                newLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventHeaderLine>((ISaleEventHeaderLine)newLine, templateLine);
            }
            else if (type == typeof(SaleEventSubTotalLineTemplate))
            {
                // Subtotal lines likewise get only the bulk copy.
                newLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventSubTotalLine>((ISaleEventSubTotalLine)newLine, templateLine);
            }
            else if (type == typeof(SaleEventTimeBillingLineTemplate))
            {
                // Time billing lines get the same inclusive-price move as item lines.
                newLine = GetNewTimeBillingLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventTimeBillingLine>((ISaleEventTimeBillingLine)newLine, templateLine);
                ((ISaleEventTimeBillingLine)newLine).AccountId = ((ISaleEventTimeBillingLineTemplate)templateLine).AccountId;

                // Same rule as for item lines: a UnitAmount of 55 becomes UnitAmountInclusive 55
                // and UnitAmount 0 when isInclusive is true.
                if (isInclusive)
                {
                    ((ISaleEventTimeBillingLine)newLine).UnitAmountInclusive = ((ISaleEventTimeBillingLine)newLine).UnitAmount.Value;
                    ((ISaleEventTimeBillingLine)newLine).UnitAmount.Value = decimal.Zero;
                }
            }
            else if (type == typeof(SaleEventMiscellaneousLineTemplate))
            {
                // Miscellaneous line: bulk copy plus AccountId.
                newLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventMiscellaneousLine>((ISaleEventMiscellaneousLine)newLine, templateLine);
                ((ISaleEventMiscellaneousLine)newLine).AccountId = ((ISaleEventMiscellaneousLineTemplate)templateLine).AccountId;
            }
            else if (type == typeof(SaleEventProfessionalLineTemplate))
            {
                // Professional line: bulk copy plus AccountId.
                newLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventProfessionalLine>((ISaleEventProfessionalLine)newLine, templateLine);
                ((ISaleEventProfessionalLine)newLine).AccountId = ((ISaleEventProfessionalLineTemplate)templateLine).AccountId;
            }

            return newLine;
        }

        #endregion

        #region Implementation of ISaleEventLineFactory

        /// <summary>
        /// Each GetNew* method below returns a new, unshared instance on every call, typed as its
        /// ISAPI interface.
        /// </summary>
        public ISAPISaleEventLine GetNewLine()
        {
            return new SaleEventLine();
        }

        public ISAPISaleEventItemLine GetNewItemLine()
        {
            return new SaleEventItemLine();
        }

        public ISAPISaleEventFreightLine GetNewFreightLine()
        {
            return new SaleEventFreightLine();
        }

        public ISAPISaleEventHeaderLine GetNewHeaderLine()
        {
            return new SaleEventHeaderLine();
        }

        public ISAPISaleEventSubTotalLine GetNewSubTotalLine()
        {
            return new SaleEventSubTotalLine();
        }

        public ISAPISaleEventTimeBillingLine GetNewTimeBillingLine()
        {
            return new SaleEventTimeBillingLine();
        }


        /// <summary>
        /// Converts a sale order into a new event. Lines are converted and tax transactions
        /// duplicated, paid and allocated amounts are reset, and the order's id is kept as the
        /// source.
        /// </summary>
        public ISAPISaleEvent GetSaleEvent(ISAPISaleOrder saleOrder)
        {
            ISAPISaleEvent saleEvent = GetNewItem();
            // The bulk copy may carry over order members whose names match event members. The next
            // lines reset the ones that must not be inherited.
            InterfaceCopier.CopyReferenceAndValueType(saleEvent, saleOrder);
            // The event comes from an order, not a template, so any template link picked up by the
            // copy is cleared.
            saleEvent.SourceTemplateId  = null;
            saleEvent.SourceSaleOrderId = saleOrder.Id;

            // The order-line overload is used here. It does no inclusive-price move, but it
            // duplicates each line's tax transaction.
            foreach (ISaleOrderLineBase saleOrderLine in saleOrder.Lines)
            {
                saleEvent.Lines.Add(GetLineByType(saleOrderLine));
            }

            // Resets AllocatedAmount and PaidToDate after the copy, so the new event starts with
            // nothing allocated or paid whatever the order held.
            saleEvent.AllocatedAmount.Value = decimal.Zero;
            saleEvent.PaidToDate.Value = decimal.Zero;

            saleEvent.Address = saleOrder.Address;
            saleEvent.Comment = saleOrder.Comment;
            saleEvent.ShippingMethodId = saleOrder.ShippingMethodId;

            saleEvent.ReferralSourceId = saleOrder.ReferralSourceId;
            saleEvent.SalesPersonId = saleOrder.SalesPersonId;
            // ReferenceForCard is copied on the order and quote paths, while OnlinePaymentMethod
            // is copied only on the template path.
            saleEvent.ReferenceForCard = saleOrder.ReferenceForCard;
            saleEvent.CreditTerms.PaymentType = saleOrder.CreditTerms.PaymentType;
            saleEvent.CreditTerms.ChargeForLatePayment = saleOrder.CreditTerms.ChargeForLatePayment;
            saleEvent.CreditTerms.DiscountForEarlyPayment = saleOrder.CreditTerms.DiscountForEarlyPayment;
            saleEvent.CreditTerms.NumberOfDaysForBalanceDue = saleOrder.CreditTerms.NumberOfDaysForBalanceDue;
            saleEvent.CreditTerms.NumberOfDaysForDiscount = saleOrder.CreditTerms.NumberOfDaysForDiscount;

            // The layout value is normalised to an int. ToIntOrDefault(0) makes a value that
            // cannot be read as an integer become 0, while a value such as 2 stays 2.
            if (saleOrder.Properties.ContainsKey("Layout"))
            {
                saleEvent.Properties.Add("Layout",
                                    new PropertyObject(
                                        saleOrder.Properties["Layout"].ToIntOrDefault(0)
                                    ));
            }

            // The tax-inclusive display flag is passed on only when the order has it. There is no
            // default, unlike the template path.
            if (saleOrder.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                saleEvent.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen,
                                    saleOrder.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen]);
            }

            // Same blank-to-null currency rule as the template path.
            if (string.IsNullOrWhiteSpace(saleEvent.ForeignCurrencyCode))
            {
                saleEvent.ForeignCurrencyCode = null;
            }

            return saleEvent;
        }

        /// <summary>
        /// Converts a sale quote into a new event. It follows the order path, except that it gives
        /// the event a new UID and does not reset AllocatedAmount or PaidToDate.
        /// </summary>
        public ISAPISaleEvent GetSaleEvent(ISAPISaleQuote saleQuote)
        {
            ISAPISaleEvent saleEvent = GetNewItem();
            InterfaceCopier.CopyReferenceAndValueType(saleEvent, saleQuote);
            // Replaces any UID the bulk copy took from the quote with a new Guid. The order path
            // has no such step.
            saleEvent.UID = Guid.NewGuid();
            saleEvent.SourceTemplateId = null;
            // Clears any template link and records the quote as the source.
            saleEvent.SourceSaleQuoteId = saleQuote.Id;

            // Uses the quote-line overload, which also duplicates tax transactions.
            foreach (ISAPISaleQuoteLineBase saleQuoteLine in saleQuote.Lines)
            {
                saleEvent.Lines.Add(GetLineByType(saleQuoteLine));
            }

            saleEvent.Address = saleQuote.Address;
            saleEvent.Comment = saleQuote.Comment;
            saleEvent.ShippingMethodId = saleQuote.ShippingMethodId;

            saleEvent.ReferralSourceId = saleQuote.ReferralSourceId;
            saleEvent.SalesPersonId = saleQuote.SalesPersonId;
            saleEvent.ReferenceForCard = saleQuote.ReferenceForCard;
            saleEvent.CreditTerms.PaymentType = saleQuote.CreditTerms.PaymentType;
            saleEvent.CreditTerms.ChargeForLatePayment = saleQuote.CreditTerms.ChargeForLatePayment;
            saleEvent.CreditTerms.DiscountForEarlyPayment = saleQuote.CreditTerms.DiscountForEarlyPayment;
            saleEvent.CreditTerms.NumberOfDaysForBalanceDue = saleQuote.CreditTerms.NumberOfDaysForBalanceDue;
            saleEvent.CreditTerms.NumberOfDaysForDiscount = saleQuote.CreditTerms.NumberOfDaysForDiscount;

            // Same layout rule as for orders: values that cannot be read as integers become 0.
            if (saleQuote.Properties.ContainsKey("Layout"))
            {
                saleEvent.Properties.Add("Layout",
                                    new PropertyObject(
                                        saleQuote.Properties["Layout"].ToIntOrDefault(0)
                                    ));
            }

            // Copied only if the quote has the key.
            if (saleQuote.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                saleEvent.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen,
                                    saleQuote.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen]);
            }

            // Blank or whitespace codes become null, as in the other two builders.
            if (string.IsNullOrWhiteSpace(saleEvent.ForeignCurrencyCode))
            {
                saleEvent.ForeignCurrencyCode = null;
            }

            return saleEvent;
        }

        /// <summary>
        /// Miscellaneous, professional and historical line instances are created here the same way
        /// as the other line kinds.
        /// </summary>
        public ISAPISaleEventMiscellaneousLine GetNewMiscellaneousLine()
        {
            return new SaleEventMiscellaneousLine();
        }

        public ISAPISaleEventProfessionalLine GetNewProfessionalLine()
        {
            return new SaleEventProfessionalLine();
        }

        /// <summary>
        /// The three GetLineByType overloads never use this factory method.
        /// </summary>
        public ISAPISaleEventHistoricalLine GetNewHistoricalLine()
        {
            return new SaleEventHistoricalLine();
        }

        /// <summary>
        /// Returns a new payment schedule. Nothing else in this class calls it.
        /// </summary>
        public IInvoicePaymentSchedule GetNewPaymentSchedule()
        {
            return new InvoicePaymentSchedule();
        }

        /// <summary>
        /// Converts an order line by its exact runtime type. It casts to the concrete
        /// SaleOrder*Line class to read AccountId, and it returns null for any type not listed.
        /// </summary>
        private ISAPISaleEventLineBase GetLineByType(ISaleOrderLineBase saleOrderLine)
        {
            Type type = saleOrderLine.GetType();
            ISAPISaleEventLineBase newLine = null;

            // Each branch creates the matching event line, bulk-copies through the event line
            // interface, and then sets AccountId from the concrete order line where that kind of
            // line has one.
            if (type == typeof(SaleOrderLine))
            {
                newLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventLine>((ISaleEventLine)newLine, saleOrderLine);
                ((ISaleEventLine)newLine).AccountId = ((SaleOrderLine)saleOrderLine).AccountId;
            }
            else if (type == typeof(SaleOrderItemLine))
            {
                newLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventItemLine>((ISaleEventItemLine)newLine, saleOrderLine);
                ((ISaleEventItemLine)newLine).AccountId = ((SaleOrderItemLine)saleOrderLine).AccountId;
            }
            else if (type == typeof(SaleOrderFreightLine))
            {
                newLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventFreightLine>((ISaleEventFreightLine)newLine, saleOrderLine);
                ((ISaleEventFreightLine)newLine).AccountId = ((SaleOrderFreightLine)saleOrderLine).AccountId;
            }
            else if (type == typeof(SaleOrderHeaderLine))
            {
                // Header and subtotal lines get only the bulk copy.
                newLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventHeaderLine>((ISaleEventHeaderLine)newLine, saleOrderLine);
            }
            else if (type == typeof(SaleOrderSubTotalLine))
            {
                newLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventSubTotalLine>((ISaleEventSubTotalLine)newLine, saleOrderLine);
            }
            else if (type == typeof(SaleOrderTimeBillingLine))
            {
                newLine = GetNewTimeBillingLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventTimeBillingLine>((ISaleEventTimeBillingLine)newLine, saleOrderLine);
                ((ISaleEventTimeBillingLine)newLine).AccountId = ((SaleOrderTimeBillingLine)saleOrderLine).AccountId;
            }
            else if (type == typeof(SaleOrderProfessionalLine))
            {
                newLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventProfessionalLine>((ISaleEventProfessionalLine)newLine, saleOrderLine);
                ((ISaleEventProfessionalLine)newLine).AccountId = ((SaleOrderProfessionalLine)saleOrderLine).AccountId;
            }
            else if (type == typeof(SaleOrderMiscellaneousLine))
            {
                newLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventMiscellaneousLine>((ISaleEventMiscellaneousLine)newLine, saleOrderLine);
                ((ISaleEventMiscellaneousLine)newLine).AccountId = ((SaleOrderMiscellaneousLine)saleOrderLine).AccountId;
            }

            // Applies only to taxable source lines that produced a line. A null newLine (unmatched
            // type) skips this block.
            if (saleOrderLine is ITaxableLine && newLine != null)
            {
                // The explicit cast throws if a non-null transaction is not an
                // ISAPITaxTransaction. A null value passes through and is handled below.
                var taxTransaction = (ISAPITaxTransaction)((ITaxableLine)saleOrderLine).TaxTransaction;

                // The event line is given the result of Duplicate() rather than the order line's
                // transaction object. The new line must also implement ITaxableLine, or the cast
                // on it throws.
                if (taxTransaction != null)
                {
                    ((ITaxableLine)newLine).TaxTransaction = taxTransaction.Duplicate();
                }
            }

            return newLine;
        }

        /// <summary>
        /// Quote-line counterpart of the order-line overload. It dispatches on the same eight line
        /// kinds, reads AccountId from the concrete SaleQuote*Line class, and applies the same
        /// tax-transaction step.
        /// </summary>
        private ISAPISaleEventLineBase GetLineByType(ISAPISaleQuoteLineBase saleQuoteLine)
        {
            Type type = saleQuoteLine.GetType();
            ISAPISaleEventLineBase newLine = null;

            if (type == typeof(SaleQuoteLine))
            {
                newLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventLine>((ISaleEventLine)newLine, saleQuoteLine);
                ((ISaleEventLine)newLine).AccountId = ((SaleQuoteLine)saleQuoteLine).AccountId;
            }
            else if (type == typeof(SaleQuoteItemLine))
            {
                newLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventItemLine>((ISaleEventItemLine)newLine, saleQuoteLine);
                ((ISaleEventItemLine)newLine).AccountId = ((SaleQuoteItemLine)saleQuoteLine).AccountId;
            }
            else if (type == typeof(SaleQuoteFreightLine))
            {
                newLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventFreightLine>((ISaleEventFreightLine)newLine, saleQuoteLine);
                ((ISaleEventFreightLine)newLine).AccountId = ((SaleQuoteFreightLine)saleQuoteLine).AccountId;
            }
            else if (type == typeof(SaleQuoteHeaderLine))
            {
                // Header and subtotal quote lines carry no account, so only the bulk copy runs.
                newLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventHeaderLine>((ISaleEventHeaderLine)newLine, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteSubTotalLine))
            {
                newLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventSubTotalLine>((ISaleEventSubTotalLine)newLine, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteTimeBillingLine))
            {
                newLine = GetNewTimeBillingLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventTimeBillingLine>((ISaleEventTimeBillingLine)newLine, saleQuoteLine);
                ((ISaleEventTimeBillingLine)newLine).AccountId = ((SaleQuoteTimeBillingLine)saleQuoteLine).AccountId;
            }
            else if (type == typeof(SaleQuoteProfessionalLine))
            {
                newLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventProfessionalLine>((ISaleEventProfessionalLine)newLine, saleQuoteLine);
                ((ISaleEventProfessionalLine)newLine).AccountId = ((SaleQuoteProfessionalLine)saleQuoteLine).AccountId;
            }
            else if (type == typeof(SaleQuoteMiscellaneousLine))
            {
                newLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleEventMiscellaneousLine>((ISaleEventMiscellaneousLine)newLine, saleQuoteLine);
                ((ISaleEventMiscellaneousLine)newLine).AccountId = ((SaleQuoteMiscellaneousLine)saleQuoteLine).AccountId;
            }

            // As for orders, the tax transaction step runs only when the source line is taxable
            // and a matching event line was created.
            if (saleQuoteLine is ITaxableLine && newLine != null)
            {
                // The cast has the same rules as on the order path: null is allowed, and any other
                // type must be an ISAPITaxTransaction.
                var taxTransaction = (ISAPITaxTransaction)((ITaxableLine)saleQuoteLine).TaxTransaction;

                // With no transaction on the source line, the new line's TaxTransaction keeps
                // whatever the new line and the bulk copy left there.
                if (taxTransaction != null)
                {
                    ((ITaxableLine)newLine).TaxTransaction = taxTransaction.Duplicate();
                }
            }

            return newLine;
        }

        #endregion
    }
}

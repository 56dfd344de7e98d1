/*
 * Builds purchase event aggregates from three sources: a purchase event template, a purchase quote
 * or a purchase order. Each public GetNewItem overload starts from the empty aggregate returned by
 * the base factory's parameterless GetNewItem. It bulk-copies matching interface members with
 * InterfaceCopier, then sets source ids, address, comment, shipping method and credit terms
 * explicitly. Each source line goes through a GetLineByType overload, which picks the event line
 * class for the source line's exact runtime type. Quote and order lines carry a duplicate of their
 * tax transaction across, while template lines can instead move item unit amounts into the
 * inclusive field.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;

    /// <summary>
    /// Holds no instance state of its own; the parameterless GetNewItem and RegisterType used here
    /// come from AggregateFactory, and the conversion overloads below are what
    /// IPurchaseEventFactory exposes.
    /// </summary>
    internal class PurchaseEventFactory : AggregateFactory<ISAPIPurchaseEvent, PurchaseEvent>,
                                          IPurchaseEventFactory
    {
        /// <summary>
        /// The product profile is passed straight to the base factory and nothing else is stored.
        /// </summary>
        public PurchaseEventFactory(IProductProfile profile) : base(profile)
        {}

        #region Static inialiser

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, and pairs
        /// each purchase event interface with the concrete class that implements it.
        /// </summary>
        static PurchaseEventFactory()
        {
            //deliberately not registering PurchaseOrderBase as this class won't be saved to het Repository tier
            RegisterType(typeof(IPurchaseEvent), typeof(PurchaseEvent));
            RegisterType(typeof(IPurchaseEventAdjustmentLine), typeof(PurchaseEventAdjustmentLine));
            RegisterType(typeof(IPurchaseEventFreightLine), typeof(PurchaseEventFreightLine));
            RegisterType(typeof(IPurchaseEventItemLine), typeof(PurchaseEventItemLine));
            RegisterType(typeof(IPurchaseEventLine), typeof(PurchaseEventLine));
            RegisterType(typeof(IPurchaseEventSubTotalLine), typeof(PurchaseEventSubTotalLine));
            RegisterType(typeof(IPurchaseEventHeaderLine), typeof(PurchaseEventHeaderLine));
            RegisterType(typeof(IPurchaseEventMiscellaneousLine), typeof(PurchaseEventMiscellaneousLine));
            RegisterType(typeof(IPurchaseEventProfessionalLine), typeof(PurchaseEventProfessionalLine));
            // Historical lines are registered even though no GetLineByType overload produces them;
            // only GetNewHistoricalLine creates one.
            RegisterType(typeof(IPurchaseEventHistoricalLine), typeof(PurchaseEventHistoricalLine));
        }

        #endregion

        #region Aggregate Factory Methods

        #region ToAggregate (SAPI to SAPIAggregate)

        /// <summary>
        /// Converts a template into a new event: the bulk copy comes first, and the explicit
        /// assignments after it overwrite whatever the copier wrote for those members. The
        /// template's TaxInclusiveAmounts flag is used twice, once stored as a property and once
        /// passed to each line conversion.
        /// </summary>
        public ISAPIPurchaseEvent GetNewItem(ISAPIPurchaseEventTemplate purchaseTemplate)
        {
            ISAPIPurchaseEvent aggregateEntity = GetNewItem();
            InterfaceCopier.CopyReferenceAndValueType(aggregateEntity, purchaseTemplate);
            // Records which template the event came from; the quote and order overloads set this
            // to null instead.
            aggregateEntity.SourceTemplateId = purchaseTemplate.Id;
            aggregateEntity.DocumentActionIntended = purchaseTemplate.DocumentActionIntended;

            //Shared properties
            aggregateEntity.Address = purchaseTemplate.Address;
            // These assignments and the Address assignment above run after the bulk copy, so the
            // template's values are the ones the event ends up with.
            aggregateEntity.Comment = purchaseTemplate.Comment;
            aggregateEntity.ShippingMethodId = purchaseTemplate.ShippingMethodId;
            // Credit terms are copied field by field into the event's existing CreditTerms object
            // rather than by replacing the reference, so GetNewItem() must already supply a
            // non-null CreditTerms.
            aggregateEntity.CreditTerms.PaymentType = purchaseTemplate.CreditTerms.PaymentType;
            aggregateEntity.CreditTerms.ChargeForLatePayment = purchaseTemplate.CreditTerms.ChargeForLatePayment;
            aggregateEntity.CreditTerms.DiscountForEarlyPayment = purchaseTemplate.CreditTerms.DiscountForEarlyPayment;
            aggregateEntity.CreditTerms.NumberOfDaysForBalanceDue = purchaseTemplate.CreditTerms.NumberOfDaysForBalanceDue;
            aggregateEntity.CreditTerms.NumberOfDaysForDiscount = purchaseTemplate.CreditTerms.NumberOfDaysForDiscount;

            //TaxInclusiveOnScreen property
            aggregateEntity.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, 
                new PropertyObject(purchaseTemplate.TaxInclusiveAmounts));

            //process the Lines
            foreach (var line in purchaseTemplate.Lines)
                aggregateEntity.Lines.Add(GetLineByType(line,purchaseTemplate.TaxInclusiveAmounts));
            
            // Lines appear in the same order as in the template, one converted line for each
            // template line.
            return aggregateEntity;
        }
        
        #endregion
        
        #region Sub Section private ('factory') methods...

        /// <summary>
        /// Maps a purchase order line to the matching event line by exact type equality, so a
        /// subclass of any listed class falls through every branch. In that case newLine stays
        /// null, the tax step is skipped and null is returned. Financial lines also get their
        /// AccountId by casting the source to its concrete class, while header and subtotal lines
        /// carry no account.
        /// </summary>
        private ISAPIPurchaseEventLineBase GetLineByType(IPurchaseOrderLineBase purchaseOrderLine)
        {
            var lineType = purchaseOrderLine.GetType();
            ISAPIPurchaseEventLineBase newLine = null;

            // For example, a PurchaseOrderItemLine fails this test and matches the second branch,
            // producing a PurchaseEventItemLine with the order line's AccountId.
            if (lineType == typeof(PurchaseOrderLine))
            {
                newLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseOrderLine);
                ((ISAPIPurchaseEventLine) newLine).AccountId = ((PurchaseOrderLine) purchaseOrderLine).AccountId;
            }
            else if (lineType == typeof(PurchaseOrderItemLine))
            {
                newLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseOrderLine);
                ((ISAPIPurchaseEventItemLine) newLine).AccountId = ((PurchaseOrderItemLine) purchaseOrderLine).AccountId;
            }
            else if (lineType == typeof(PurchaseOrderFreightLine))
            {
                newLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseOrderLine);
                ((ISAPIPurchaseEventFreightLine) newLine).AccountId = ((PurchaseOrderFreightLine) purchaseOrderLine).AccountId;
            }
            else if (lineType == typeof(PurchaseOrderMiscellaneousLine))
            {
                newLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseOrderLine);
                ((ISAPIPurchaseEventMiscellaneousLine) newLine).AccountId = ((PurchaseOrderMiscellaneousLine) purchaseOrderLine).AccountId;
            }
            else if (lineType == typeof(PurchaseOrderProfessionalLine))
            {
                newLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseOrderLine);
                ((ISAPIPurchaseEventProfessionalLine) newLine).AccountId = ((PurchaseOrderProfessionalLine) purchaseOrderLine).
                                                                       AccountId;
            }
            else if (lineType == typeof(PurchaseOrderHeaderLine))
            {
                newLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseOrderLine);
            }
            else if (lineType == typeof(PurchaseOrderSubTotalLine))
            {
                newLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseOrderLine);
            }
            
            //since this line can be a ITaxableLine and copyin does not retain 'TaxTransation'
            //determine if the source line has tax and copy it to the tax type of the destination
            if (purchaseOrderLine is ITaxableLine && newLine != null)
            {
                // The source tax transaction is cast to ISAPITaxTransaction so Duplicate can be
                // called on it. The destination therefore receives the result of Duplicate and not
                // the order line's own object.
                var sourceLineTax = (ISAPITaxTransaction) ((ITaxableLine)purchaseOrderLine).TaxTransaction;
                if (sourceLineTax != null)
                {
                    ((ITaxableLine) newLine).TaxTransaction = sourceLineTax.Duplicate();
                }
            }

            // Returns null when the order line's runtime type matched none of the branches.
            return newLine;
        }

        /// <summary>
        /// Maps a template line to an event line in the same way as the order overload, but reads
        /// AccountId through IPurchaseEventFinancialLineTemplate and never copies a tax
        /// transaction. Template classes not listed here leave newLine null, and that null is
        /// returned.
        /// </summary>
        private ISAPIPurchaseEventLineBase GetLineByType(IPurchaseEventLineTemplateBase templateLine, bool isInclusive)
        {
            var lineType = templateLine.GetType();
            ISAPIPurchaseEventLineBase newLine = null;

            if (lineType == typeof(PurchaseEventLineTemplate))
            {
                newLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, templateLine);
                ((ISAPIPurchaseEventLine) newLine).AccountId = ((IPurchaseEventFinancialLineTemplate) templateLine).AccountId;
            }
            else if (lineType == typeof(PurchaseEventItemLineTemplate))
            {
                newLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, templateLine);
                ((ISAPIPurchaseEventItemLine) newLine).AccountId = ((IPurchaseEventFinancialLineTemplate) templateLine).AccountId;
                // When the template holds tax-inclusive amounts, the copied unit amount is moved
                // to the inclusive field and the exclusive one is zeroed. For example, a template
                // unit amount of 110 becomes UnitAmountInclusive 110 and UnitAmount 0. Reading
                // UnitAmount.Value requires the copied UnitAmount to have a value.
                if (isInclusive)
                {
                    ((IPurchaseEventItemLine)newLine).UnitAmountInclusive = ((IPurchaseEventItemLine)newLine).UnitAmount.Value;
                    ((IPurchaseEventItemLine)newLine).UnitAmount = 0;
                }
            }
            else if (lineType == typeof(PurchaseEventFreightLineTemplate))
            {
                newLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, templateLine);
                ((ISAPIPurchaseEventFreightLine) newLine).AccountId = ((IPurchaseEventFinancialLineTemplate) templateLine).AccountId;
            }
            else if (lineType == typeof(PurchaseEventMiscellaneousLineTemplate))
            {
                newLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, templateLine);
                ((ISAPIPurchaseEventMiscellaneousLine) newLine).AccountId = ((IPurchaseEventFinancialLineTemplate) templateLine).AccountId;
            }
            else if (lineType == typeof(PurchaseEventProfessionalLineTemplate))
            {
                newLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, templateLine);
                ((ISAPIPurchaseEventProfessionalLine) newLine).AccountId = ((IPurchaseEventFinancialLineTemplate) templateLine).
                                                                       AccountId;
            }
            else if (lineType == typeof(PurchaseEventHeaderLineTemplate))
            {
                newLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, templateLine);
            }
            else if (lineType == typeof(PurchaseEventSubTotalLineTemplate))
            {
                newLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, templateLine);
            }

            // Item lines are the only type whose amounts depend on isInclusive; every other branch
            // ignores it.
            return newLine;
        }

        #endregion

        #region Structural instance (new) methods...

        /// <summary>
        /// Each of these creators returns a fresh concrete line with no values set. The conversion
        /// methods fill those lines in after calling them.
        /// </summary>
        public ISAPIPurchaseEventLine GetNewLine()
        {
            return new PurchaseEventLine();
        }

        public ISAPIPurchaseEventItemLine GetNewItemLine()
        {
            return new PurchaseEventItemLine();
        }


        public ISAPIPurchaseEventFreightLine GetNewFreightLine()
        {
            return new PurchaseEventFreightLine();
        }

        public ISAPIPurchaseEventMiscellaneousLine GetNewMiscellaneousLine()
        {
            return new PurchaseEventMiscellaneousLine();
        }

        public ISAPIPurchaseEventProfessionalLine GetNewProfessionalLine()
        {
            return new PurchaseEventProfessionalLine();
        }

        public ISAPIPurchaseEventHeaderLine GetNewHeaderLine()
        {
            return new PurchaseEventHeaderLine();
        }

        public ISAPIPurchaseEventSubTotalLine GetNewSubTotalLine()
        {
            return new PurchaseEventSubTotalLine();
        }

        /// <summary>
        /// Not used by any conversion path in this class; it is public for callers that need a
        /// historical line.
        /// </summary>
        public ISAPIPurchaseEventHistoricalLine GetNewHistoricalLine()
        {
            return new PurchaseEventHistoricalLine();
        }

        #endregion

        #endregion

        #region Structural instance methods...

        /// <summary>
        /// Converts a purchase quote into a new event. After the bulk copy it clears
        /// SourceTemplateId and gives the event a new UID, so the event keeps no template link and
        /// gets its own identity whatever the copier brought across from the quote.
        /// </summary>
        public ISAPIPurchaseEvent GetNewItem(ISAPIPurchaseQuote purchaseQuote)
        {
            ISAPIPurchaseEvent aggregateEntity = GetNewItem();
            InterfaceCopier.CopyReferenceAndValueType(aggregateEntity, purchaseQuote);
            aggregateEntity.SourceTemplateId = null;
            aggregateEntity.UID = Guid.NewGuid();

            foreach (var line in purchaseQuote.Lines)
                aggregateEntity.Lines.Add(GetLineByType(line));
            
            // Links the event back to the quote, and is set whether or not any lines were
            // converted.
            aggregateEntity.SourcePurchaseQuoteId = purchaseQuote.Id;

            //propagate from quote to event
            aggregateEntity.Address = purchaseQuote.Address;
            aggregateEntity.Comment = purchaseQuote.Comment;
            aggregateEntity.ShippingMethodId = purchaseQuote.ShippingMethodId;
            // Unlike the template overload, ReferenceForCard is also carried from the source.
            aggregateEntity.ReferenceForCard = purchaseQuote.ReferenceForCard;

            // As with the template, the credit-term fields are written into the event's existing
            // CreditTerms object one by one.
            aggregateEntity.CreditTerms.PaymentType = purchaseQuote.CreditTerms.PaymentType;
            aggregateEntity.CreditTerms.ChargeForLatePayment = purchaseQuote.CreditTerms.ChargeForLatePayment;
            aggregateEntity.CreditTerms.DiscountForEarlyPayment = purchaseQuote.CreditTerms.DiscountForEarlyPayment;
            aggregateEntity.CreditTerms.NumberOfDaysForBalanceDue = purchaseQuote.CreditTerms.NumberOfDaysForBalanceDue;
            aggregateEntity.CreditTerms.NumberOfDaysForDiscount = purchaseQuote.CreditTerms.NumberOfDaysForDiscount;

            //TaxInclusiveOnScreen property
            if (purchaseQuote.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                aggregateEntity.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, 
                    purchaseQuote.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen]);
            }
            
            return aggregateEntity;
        }

        /// <summary>
        /// Converts a purchase order into a new event. The base result is cast to PurchaseEvent, so
        /// GetNewItem() must return that class here or the cast throws. Unlike the quote overload,
        /// this one leaves the UID as the bulk copy set it.
        /// </summary>
        public ISAPIPurchaseEvent GetNewItem(ISAPIPurchaseOrder purchaseOrder)
        {
            PurchaseEvent aggregateEntity = (PurchaseEvent)GetNewItem();
            InterfaceCopier.CopyReferenceAndValueType(aggregateEntity, purchaseOrder);
            aggregateEntity.SourceTemplateId = null;
            // Links the event back to its order; SourceTemplateId is cleared just before so no
            // template link survives the copy.
            aggregateEntity.SourcePurchaseOrderId = purchaseOrder.Id;

            foreach (var line in purchaseOrder.Lines)
                aggregateEntity.Lines.Add(GetLineByType(line));

            // Allocated and paid-to-date amounts, both local and foreign, are reset to zero after
            // the copy, so the new event starts with none of the order's allocations or payments.
            // PaidToDate is zeroed through its Value member rather than by replacing the object.
            aggregateEntity.AllocatedAmount = 0;
            aggregateEntity.AllocatedAmountForeign = 0;
            aggregateEntity.PaidToDate.Value = 0;
            aggregateEntity.PaidToDateForeign = 0;

            //propagate from PO to event
            aggregateEntity.Address = purchaseOrder.Address;
            aggregateEntity.Comment = purchaseOrder.Comment;
            aggregateEntity.ShippingMethodId = purchaseOrder.ShippingMethodId;
            aggregateEntity.ReferenceForCard = purchaseOrder.ReferenceForCard;
            aggregateEntity.CreditTerms.PaymentType = purchaseOrder.CreditTerms.PaymentType;
            aggregateEntity.CreditTerms.ChargeForLatePayment = purchaseOrder.CreditTerms.ChargeForLatePayment;
            aggregateEntity.CreditTerms.DiscountForEarlyPayment = purchaseOrder.CreditTerms.DiscountForEarlyPayment;
            aggregateEntity.CreditTerms.NumberOfDaysForBalanceDue = purchaseOrder.CreditTerms.NumberOfDaysForBalanceDue;
            aggregateEntity.CreditTerms.NumberOfDaysForDiscount = purchaseOrder.CreditTerms.NumberOfDaysForDiscount;

            // Taxable payments reporting is carried across only in the order overload; the
            // template and quote overloads do not set it.
            aggregateEntity.TaxablePaymentsReporting = purchaseOrder.TaxablePaymentsReporting;
            
            //TaxInclusiveOnScreen property
            if (purchaseOrder.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                aggregateEntity.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, 
                    purchaseOrder.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen]);
            }

            return aggregateEntity;
        }

        /// <summary>
        /// Maps a quote line to an event line. The branches test exact types, so their order does
        /// not change the result; a quote line of any other class gives null. Financial quote lines
        /// supply AccountId through their concrete class.
        /// </summary>
        private ISAPIPurchaseEventLineBase GetLineByType(IPurchaseQuoteLineBase purchaseQuoteLine)
        {
            var lineType = purchaseQuoteLine.GetType();
            ISAPIPurchaseEventLineBase newLine = null;

            if (lineType == typeof(PurchaseQuoteLine))
            {
                newLine = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseQuoteLine);
                ((ISAPIPurchaseEventLine) newLine).AccountId = ((PurchaseQuoteLine) purchaseQuoteLine).AccountId;
            }

            else if (lineType == typeof(PurchaseQuoteMiscellaneousLine))
            {
                newLine = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseQuoteLine);
                ((ISAPIPurchaseEventMiscellaneousLine) newLine).AccountId = ((PurchaseQuoteMiscellaneousLine) purchaseQuoteLine).
                                                                        AccountId;
            }
            else if (lineType == typeof(PurchaseQuoteProfessionalLine))
            {
                newLine = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseQuoteLine);
                ((ISAPIPurchaseEventProfessionalLine) newLine).AccountId = ((PurchaseQuoteProfessionalLine) purchaseQuoteLine).
                                                                       AccountId;
            }
            else if (lineType == typeof(PurchaseQuoteItemLine))
            {
                newLine = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseQuoteLine);
                ((ISAPIPurchaseEventItemLine) newLine).AccountId = ((PurchaseQuoteItemLine) purchaseQuoteLine).AccountId;
            }
            else if (lineType == typeof(PurchaseQuoteFreightLine))
            {
                newLine = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseQuoteLine);
                ((ISAPIPurchaseEventFreightLine) newLine).AccountId = ((PurchaseQuoteFreightLine) purchaseQuoteLine).AccountId;
            }
            else if (lineType == typeof(PurchaseQuoteHeaderLine))
            {
                newLine = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseQuoteLine);
            }
            else if (lineType == typeof(PurchaseQuoteSubTotalLine))
            {
                newLine = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType(newLine, purchaseQuoteLine);
            }
            
            //since this line can be a ITaxableLine and copyin does not retain 'TaxTransation'
            //determine if the source line has tax and copy it to the tax type of the destination
            if (purchaseQuoteLine is ITaxableLine && newLine != null)
            {
                // As for order lines, a taxable quote line's transaction is passed on as a
                // duplicate, and only when it is non-null. The cast on newLine assumes that
                // whenever the source is an ITaxableLine, the chosen event line is one too.
                var sourceLineTax = (ISAPITaxTransaction) ((ITaxableLine)purchaseQuoteLine).TaxTransaction;
                if (sourceLineTax != null)
                {
                    ((ITaxableLine) newLine).TaxTransaction = sourceLineTax.Duplicate();
                }
            }

            // The caller adds this result to the event's Lines as is, including null for an
            // unmatched type.
            return newLine;
        }

        #endregion
    }
}

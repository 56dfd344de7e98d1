/*
 * Builds new purchase orders by copying from other documents: a purchase order template, a
 * purchase quote, an existing purchase order, an item, a sale quote or a sale order. Each public
 * GetNewItem overload rejects a null source, creates the target order, copies header values where
 * that overload does so, and then passes each source line to a private mapper. The mapper picks
 * the purchase order line kind from the line's exact runtime type, creates the line through the
 * public line creation methods and copies members with InterfaceCopier. For taxable source lines,
 * the sale, quote and order mappers also attach the result of Duplicate() on the source's tax
 * transaction. A static constructor registers interface-to-class pairs with AggregateFactoryBase
 * before the factory type is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Factory for purchase order aggregates and their lines; the public line creation methods at
    /// the end are used both by callers and by the private mappers in this class.
    /// </summary>
    internal class PurchaseOrderFactory : AggregateFactory<ISAPIPurchaseOrder, PurchaseOrder>, IPurchaseOrderFactory
    {
        /// <summary>
        /// The profile is handed unchanged to the AggregateFactory base constructor and is not read
        /// anywhere in this class.
        /// </summary>
        public PurchaseOrderFactory(IProductProfile profile)
            : base(profile)
        {

        }

        /// <summary>
        /// C# runs a static constructor once, before the first instance is created or any static
        /// member is touched, so these registrations are in place before any GetNewItem call.
        /// </summary>
        static PurchaseOrderFactory()
        {
            // Registers the order interface with its concrete class, followed by eight line
            // interfaces with theirs, for nine RegisterType calls in all.
            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrder), typeof(PurchaseOrder));

            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrderAdjustmentLine), typeof(PurchaseOrderAdjustmentLine));
            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrderFreightLine), typeof(PurchaseOrderFreightLine));
            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrderItemLine), typeof(PurchaseOrderItemLine));
            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrderLine), typeof(PurchaseOrderLine));
            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrderSubTotalLine), typeof(PurchaseOrderSubTotalLine));
            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrderHeaderLine), typeof(PurchaseOrderHeaderLine));
            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrderMiscellaneousLine), typeof(PurchaseOrderMiscellaneousLine));
            AggregateFactoryBase.RegisterType(typeof(IPurchaseOrderProfessionalLine), typeof(PurchaseOrderProfessionalLine));
        }

        /// <summary>
        /// Creates an order from a template: it copies the header, copies credit terms into the
        /// target's own CreditTerms object and records the template's Id, then converts each
        /// template line with the template's tax-inclusive setting.
        /// </summary>
        public ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseOrderTemplate source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            ISAPIPurchaseOrder target = GetNewItem();
            // The header copy runs before the explicit assignments below, so those assignments
            // take precedence over anything this copy set for the same members.
            InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrder>(target, source);
            // Credit terms are copied by a separate call into the target's existing CreditTerms
            // object instead of replacing that object.
            InterfaceCopier.CopyReferenceAndValueType<ISAPITerm>(target.CreditTerms, source.CreditTerms);

            // This overload is the only one that records a template origin; every other overload
            // either sets SourceTemplateId to null or leaves it unset.
            target.SourceTemplateId = source.Id;
            target.DocumentActionIntended = source.DocumentActionIntended;

            // The template's TaxInclusiveAmounts flag is stored under the IsTaxInclusiveOnScreen
            // key as a new PropertyObject, and the same flag is passed to each line conversion
            // below.
            target.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, new PropertyObject(source.TaxInclusiveAmounts));

            foreach (ISAPIPurchaseOrderLineTemplateBase templateLine in source.Lines)
            {
                // The isInclusive argument affects only item lines, where it moves the unit amount
                // into UnitAmountInclusive.
                target.Lines.Add(GetLineByType(templateLine, source.TaxInclusiveAmounts));
            }

            return target;
        }

        /// <summary>
        /// Creates an order from a purchase quote: it copies the header, converts the quote lines,
        /// then copies five credit term fields one by one and carries over the tax-inclusive
        /// property when the quote has it.
        /// </summary>
        public ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseQuote source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            ISAPIPurchaseOrder target = GetNewItem();
            InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrder>(target, source);

            // A quote is not a template, so any template id the header copy may have set is
            // cleared here.
            target.SourceTemplateId = null;

            foreach (ISAPIPurchaseQuoteLineBase sourceQuoteLine in source.Lines)
            {
                target.Lines.Add(GetLineByType(sourceQuoteLine));
            }
            // The five credit term values are assigned one at a time into the target's existing
            // CreditTerms object, after the lines have been added.
            target.CreditTerms.PaymentType = source.CreditTerms.PaymentType;
            target.CreditTerms.ChargeForLatePayment = source.CreditTerms.ChargeForLatePayment;
            target.CreditTerms.DiscountForEarlyPayment = source.CreditTerms.DiscountForEarlyPayment;
            target.CreditTerms.NumberOfDaysForBalanceDue = source.CreditTerms.NumberOfDaysForBalanceDue;
            target.CreditTerms.NumberOfDaysForDiscount = source.CreditTerms.NumberOfDaysForDiscount;
            // The key is added only when the quote carries it, so an order made from a quote
            // without the key has no IsTaxInclusiveOnScreen entry at all.
            if (source.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                target.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, source.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen]);
            }

            return target;
        }

        /// <summary>
        /// Creates a copy of an existing purchase order, keeping its intended document action and
        /// tax-inclusive setting but not its template link, and converting every line into a new
        /// line of the same kind.
        /// </summary>
        public ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseOrder source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            ISAPIPurchaseOrder target = GetNewItem();
            InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrder>(target, source);

            target.SourceTemplateId = null;
            target.DocumentActionIntended = source.DocumentActionIntended;
            // This stores the value held under the source's IsTaxInclusiveOnScreen key, or false
            // when the source has no such key.
            // Properties.Add runs on a freshly created order, so a duplicate key can only arise if
            // GetNewItem() already sets this key.
            if (source.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                target.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, source.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen]);
            }
            else
            {
                target.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, new PropertyObject(false));
            }

            // Each line is rebuilt by the purchase order mapper, which matches on exact runtime
            // type.
            foreach (ISAPIPurchaseOrderLineBase sourceOrderLine in source.Lines)
            {
                target.Lines.Add(GetLineByType(sourceOrderLine));
            }

            return target;
        }

        /// <summary>
        /// Creates an empty order and fills in only the supplier: CardId is taken from the item's
        /// PurchasedItem.SupplierId, and nothing else from the item is copied.
        /// </summary>
        public ISAPIPurchaseOrder GetNewItem(ISAPIItem source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            ISAPIPurchaseOrder target = GetNewItem();

            target.CardId = source.PurchasedItem.SupplierId;

            return target;
        }

        /// <summary>
        /// Builds an order from a sale quote's lines only; no header values, credit terms or
        /// properties are taken from the quote.
        /// </summary>
        public ISAPIPurchaseOrder GetNewItem(ISAPISaleQuote source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // The order is created directly with new PurchaseOrder, not through the parameterless
            // GetNewItem used by the other overloads, so nothing that method does to a new order
            // happens here.
            ISAPIPurchaseOrder purchaseOrder = new PurchaseOrder { SourceTemplateId = null };
            foreach (ISAPISaleQuoteLineBase saleQuoteLine in source.Lines)
            {
                purchaseOrder.Lines.Add(GetPurchaseOrderLineByType(saleQuoteLine));
            }
            return purchaseOrder;
        }

        /// <summary>
        /// Builds an order from a sale order's lines only; as with the sale quote overload, the
        /// header, credit terms and properties are not copied.
        /// </summary>
        public ISAPIPurchaseOrder GetNewItem(ISAPISaleOrder source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // As in the sale quote overload, the order is constructed directly with
            // SourceTemplateId set to null and receives only converted lines.
            ISAPIPurchaseOrder purchaseOrder = new PurchaseOrder { SourceTemplateId = null };
            foreach (ISAPISaleOrderLineBase saleOrderLine in source.Lines)
            {
                purchaseOrder.Lines.Add(GetPurchaseOrderLineByType(saleOrderLine));
            }
            return purchaseOrder;
        }

        /// <summary>
        /// Maps one sale quote line to the purchase order line of the matching kind;
        /// InterfaceCopier is called with the sale quote interface type, whereas the purchase quote
        /// and template mappers pass the purchase order interface.
        /// </summary>
        private ISAPIPurchaseOrderLineBase GetPurchaseOrderLineByType(ISAPISaleQuoteLineBase saleQuoteLine)
        {
            if (saleQuoteLine == null)
            {
                throw new ArgumentNullException("saleQuoteLine");
            }

            // Branches compare the exact runtime type, so a subclass of any listed class matches
            // none of them.
            Type type = saleQuoteLine.GetType();
            // When no branch matches, line stays null; a non-taxable source then yields a null
            // line, and the caller adds that null to the order's Lines.
            ISAPIPurchaseOrderLineBase line = null;

            if (type == typeof(SaleQuoteLine))
            {
                line = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuoteLine>(line, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteSubTotalLine))
            {
                line = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuoteSubTotalLine>(line, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteItemLine))
            {
                line = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuoteItemLine>(line, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteHeaderLine))
            {
                line = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuoteHeaderLine>(line, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteFinancialLine))
            {
                line = GetNewFinancialLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuoteFinancialLine>(line, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteFreightLine))
            {
                line = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuoteFreightLine>(line, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteMiscellaneousLine))
            {
                line = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuoteMiscellaneousLine>(line, saleQuoteLine);
            }
            else if (type == typeof(SaleQuoteProfessionalLine))
            {
                line = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleQuoteProfessionalLine>(line, saleQuoteLine);
            }

            // For a taxable line with a tax transaction, the transaction is cast to
            // ISAPITaxTransaction, which throws InvalidCastException for any other implementation.
            // The new line receives the result of Duplicate(), not the source's object. If line is
            // still null at this point, the member access throws NullReferenceException.
            if (saleQuoteLine is ITaxableLine)
            {
                ISAPITaxTransaction taxTransaction = (ISAPITaxTransaction)((ITaxableLine)saleQuoteLine).TaxTransaction;
                if (taxTransaction != null)
                {
                    ((ITaxableLine)line).TaxTransaction = taxTransaction.Duplicate();
                }
            }
            // A null line is returned only when no type branch matched and the tax step either did
            // not apply or found no transaction.
            return line;
        }

        /// <summary>
        /// Same mapping as the sale quote version, applied to sale order line types and copied
        /// through the sale order interfaces.
        /// </summary>
        private ISAPIPurchaseOrderLineBase GetPurchaseOrderLineByType(ISAPISaleOrderLineBase saleOrderLine)
        {
            if (saleOrderLine == null)
            {
                throw new ArgumentNullException("saleOrderLine");
            }

            // The match is on exact runtime type, so only the eight listed sale order classes
            // produce a line.
            Type type = saleOrderLine.GetType();
            ISAPIPurchaseOrderLineBase line = null;

            if (type == typeof(SaleOrderLine))
            {
                line = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleOrderLine>(line, saleOrderLine);
            }
            else if (type == typeof(SaleOrderSubTotalLine))
            {
                line = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleOrderSubTotalLine>(line, saleOrderLine);
            }
            else if (type == typeof(SaleOrderItemLine))
            {
                line = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleOrderItemLine>(line, saleOrderLine);
            }
            else if (type == typeof(SaleOrderHeaderLine))
            {
                line = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleOrderHeaderLine>(line, saleOrderLine);
            }
            else if (type == typeof(SaleOrderFinancialLine))
            {
                line = GetNewFinancialLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleOrderFinancialLine>(line, saleOrderLine);
            }
            else if (type == typeof(SaleOrderFreightLine))
            {
                line = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleOrderFreightLine>(line, saleOrderLine);
            }
            else if (type == typeof(SaleOrderMiscellaneousLine))
            {
                line = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleOrderMiscellaneousLine>(line, saleOrderLine);
            }
            else if (type == typeof(SaleOrderProfessionalLine))
            {
                line = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPISaleOrderProfessionalLine>(line, saleOrderLine);
            }

            // This tax step follows the same rules as the sale quote mapper: a cast to
            // ISAPITaxTransaction, assignment of the result of Duplicate() and a
            // NullReferenceException if no line was created.
            if (saleOrderLine is ITaxableLine)
            {
                ISAPITaxTransaction taxTransaction = (ISAPITaxTransaction)((ITaxableLine)saleOrderLine).TaxTransaction;
                if (taxTransaction != null)
                {
                    ((ITaxableLine)line).TaxTransaction = taxTransaction.Duplicate();
                }
            }
            return line;
        }

        /// <summary>
        /// Rebuilds a purchase order line as a new line of the same kind and is used when copying
        /// an existing order.
        /// </summary>
        private ISAPIPurchaseOrderLineBase GetLineByType(ISAPIPurchaseOrderLineBase sourceLine)
        {
            if (sourceLine == null)
            {
                throw new ArgumentNullException("sourceLine");
            }

            // Matching uses exact runtime type equality, so lines of types derived from these
            // classes fall through every branch.
            Type type = sourceLine.GetType();
            ISAPIPurchaseOrderLineBase line = null;

            if (type == typeof(PurchaseOrderLine))
            {
                line = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderLine>(line, sourceLine);
            }
            else if (type == typeof(PurchaseOrderSubTotalLine))
            {
                line = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderSubTotalLine>(line, sourceLine);
            }
            else if (type == typeof(PurchaseOrderItemLine))
            {
                line = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderItemLine>(line, sourceLine);
            }
            else if (type == typeof(PurchaseOrderHeaderLine))
            {
                line = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderHeaderLine>(line, sourceLine);
            }
            else if (type == typeof(PurchaseOrderFinancialLine))
            {
                line = GetNewFinancialLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderFinancialLine>(line, sourceLine);
            }
            else if (type == typeof(PurchaseOrderFreightLine))
            {
                line = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderFreightLine>(line, sourceLine);
            }
            else if (type == typeof(PurchaseOrderMiscellaneousLine))
            {
                line = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderMiscellaneousLine>(line, sourceLine);
            }
            else if (type == typeof(PurchaseOrderProfessionalLine))
            {
                line = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderProfessionalLine>(line, sourceLine);
            }

            // A source line with a tax transaction gets that transaction's Duplicate() result;
            // lines without one keep whatever tax transaction the new line started with.
            if (sourceLine is ITaxableLine)
            {
                ISAPITaxTransaction taxTransaction = (ISAPITaxTransaction)((ITaxableLine)sourceLine).TaxTransaction;
                if (taxTransaction != null)
                {
                    ((ITaxableLine)line).TaxTransaction = taxTransaction.Duplicate();
                }
            }
            return line;
        }

        /// <summary>
        /// Converts a template line into an order line. Unlike the other mappers, it takes an
        /// isInclusive flag and has no tax transaction step, so template lines never bring a tax
        /// transaction across.
        /// </summary>
        private ISAPIPurchaseOrderLineBase GetLineByType(ISAPIPurchaseOrderLineTemplateBase templateLine, bool isInclusive)
        {
            if (templateLine == null)
            {
                throw new ArgumentNullException("templateLine");
            }

            // Only the eight exact template classes listed below are recognised; any other type
            // returns null.
            Type type = templateLine.GetType();
            ISAPIPurchaseOrderLineBase line = null;

            if (type == typeof(PurchaseOrderLineTemplate))
            {
                line = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderLine>(line, templateLine);
            }
            else if (type == typeof(PurchaseOrderSubTotalLineTemplate))
            {
                line = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderSubTotalLine>(line, templateLine);
            }
            else if (type == typeof(PurchaseOrderItemLineTemplate))
            {
                line = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderItemLine>(line, templateLine);
                // For a tax-inclusive template, the copied unit amount is treated as inclusive. It
                // is moved into UnitAmountInclusive and UnitAmount.Value is set to 0: a template
                // unit amount of 110 becomes UnitAmountInclusive 110 and UnitAmount 0. This must
                // run after the copy, which sets UnitAmount first.
                if (isInclusive)
                {
                    ((ISAPIPurchaseOrderItemLine)line).UnitAmountInclusive = ((IVoucherItemLine)line).UnitAmount.Value;
                    ((IVoucherItemLine)line).UnitAmount.Value = 0;
                }
            }
            else if (type == typeof(PurchaseOrderHeaderLineTemplate))
            {
                line = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderHeaderLine>(line, templateLine);
            }
            else if (type == typeof(PurchaseOrderFinancialLineTemplate))
            {
                line = GetNewFinancialLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderFinancialLine>(line, templateLine);
            }
            else if (type == typeof(PurchaseOrderFreightLineTemplate))
            {
                line = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderFreightLine>(line, templateLine);
            }
            else if (type == typeof(PurchaseOrderMiscellaneousLineTemplate))
            {
                line = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderMiscellaneousLine>(line, templateLine);
            }
            else if (type == typeof(PurchaseOrderProfessionalLineTemplate))
            {
                line = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderProfessionalLine>(line, templateLine);
            }
            // For every kind except item lines, isInclusive has no effect and the line is a plain
            // member copy.
            return line;
        }

        /// <summary>
        /// Converts a purchase quote line to the purchase order line of the matching kind, copying
        /// through the purchase order interface and duplicating any tax transaction.
        /// </summary>
        private ISAPIPurchaseOrderLineBase GetLineByType(ISAPIPurchaseQuoteLineBase purchaseQuoteLine)
        {
            if (purchaseQuoteLine == null)
            {
                throw new ArgumentNullException("purchaseQuoteLine");
            }

            // Exact type equality again decides the branch, so unknown or derived quote line types
            // leave line null.
            Type type = purchaseQuoteLine.GetType();
            ISAPIPurchaseOrderLineBase line = null;

            if (type == typeof(PurchaseQuoteLine))
            {
                line = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderLine>(line, purchaseQuoteLine);
            }
            else if (type == typeof(PurchaseQuoteSubTotalLine))
            {
                line = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderSubTotalLine>(line, purchaseQuoteLine);
            }
            else if (type == typeof(PurchaseQuoteItemLine))
            {
                line = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderItemLine>(line, purchaseQuoteLine);
            }
            else if (type == typeof(PurchaseQuoteHeaderLine))
            {
                line = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderHeaderLine>(line, purchaseQuoteLine);
            }
            else if (type == typeof(PurchaseQuoteFinancialLine))
            {
                line = GetNewFinancialLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderFinancialLine>(line, purchaseQuoteLine);
            }
            else if (type == typeof(PurchaseQuoteFreightLine))
            {
                line = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderFreightLine>(line, purchaseQuoteLine);
            }
            else if (type == typeof(PurchaseQuoteMiscellaneousLine))
            {
                line = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderMiscellaneousLine>(line, purchaseQuoteLine);
            }
            else if (type == typeof(PurchaseQuoteProfessionalLine))
            {
                line = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISAPIPurchaseOrderProfessionalLine>(line, purchaseQuoteLine);
            }

            // The tax transaction step matches the other mappers: it runs only for ITaxableLine
            // sources with a non-null transaction.
            if (purchaseQuoteLine is ITaxableLine)
            {
                ISAPITaxTransaction taxTransaction = (ISAPITaxTransaction)((ITaxableLine)purchaseQuoteLine).TaxTransaction;
                if (taxTransaction != null)
                {
                    ((ITaxableLine)line).TaxTransaction = taxTransaction.Duplicate();
                }
            }
            return line;
        }

        /// <summary>
        /// Each line creation method returns a fresh concrete instance on every call; the mappers
        /// rely on this so that no two order lines share an object.
        /// </summary>
        public ISAPIPurchaseOrderLine GetNewLine()
        {
            return new PurchaseOrderLine();
        }

        public ISAPIPurchaseOrderFinancialLine GetNewFinancialLine()
        {
            return new PurchaseOrderFinancialLine();
        }
        public ISAPIPurchaseOrderFreightLine GetNewFreightLine()
        {
            return new PurchaseOrderFreightLine();
        }
        public ISAPIPurchaseOrderHeaderLine GetNewHeaderLine()
        {
            return new PurchaseOrderHeaderLine();
        }
        public ISAPIPurchaseOrderItemLine GetNewItemLine()
        {
            return new PurchaseOrderItemLine();
        }
        public ISAPIPurchaseOrderSubTotalLine GetNewSubTotalLine()
        {
            return new PurchaseOrderSubTotalLine();
        }
        /// <summary>
        /// No mapper in this class produces adjustment lines; this method is their only creation
        /// path here.
        /// </summary>
        public ISAPIPurchaseOrderAdjustmentLine GetNewAdjustmentLine()
        {
            return new PurchaseOrderAdjustmentLine();
        }
        public ISAPIPurchaseOrderMiscellaneousLine GetNewMiscellaneousLine()
        {
            return new PurchaseOrderMiscellaneousLine();
        }
        public ISAPIPurchaseOrderProfessionalLine GetNewProfessionalLine()
        {
            return new PurchaseOrderProfessionalLine();
        }
    }
}

/*
 * Builds sale orders and their lines, either empty or converted from a sale order template or a
 * sale quote. GetNewItem(template) and GetSaleOrder(quote) follow the same path: they create a
 * blank order through the inherited parameterless GetNewItem and bulk-copy matching properties
 * from the source. They then set origin links, credit terms and tax-display properties explicitly,
 * and rebuild every source line through a private GetLineByType overload. Each overload picks the
 * order line kind by the source line's exact runtime type and creates it through the public
 * GetNew*Line methods. A blank foreign currency code is turned into null before the order is
 * returned.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.API.Services.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Aggregate factory whose aggregate is a business-layer SaleOrder exposed through
    /// ISAPISaleOrder, and which also serves as the ISaleOrderFactory for creating individual order
    /// lines.
    /// </summary>
    internal class SaleOrderFactory : AggregateFactory<ISAPISaleOrder, SaleOrder>, ISaleOrderFactory
    {
        /// <summary>
        /// The product profile is only passed on to the base factory; this class keeps no state of
        /// its own.
        /// </summary>
        public SaleOrderFactory(VALNEVIK.Huxley.API.Configuration.IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Runs once, before the type is first used. It makes nine registrations, the order itself
        /// and eight line interfaces, each mapped to its business-layer class.
        /// </summary>
        static SaleOrderFactory()
        {
            // Register instance types against common types, so we can obtain instances of the instance types when a common type is used to request an instance.
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.ISaleOrder), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrder));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderAdjustmentLine), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderAdjustmentLine));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderFreightLine), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderFreightLine));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderItemLine), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderItemLine));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderLine), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderLine));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderSubTotalLine), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderSubTotalLine));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderHeaderLine), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderHeaderLine));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderMiscellaneousLine), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderMiscellaneousLine));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISaleOrderProfessionalLine), typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderProfessionalLine));
        }

        /// <summary>
        /// Builds an order from a template. The source must also implement ISaleOrderTemplate,
        /// because the casts below read the credit terms, lines and tax flag through that
        /// interface; otherwise they throw InvalidCastException.
        /// </summary>
        public ISAPISaleOrder GetNewItem(ISAPISaleOrderTemplate source)
        {
            var item = GetNewItem();

            // Copy all the order's properties without consideration for any missing "gap" properties therein. 
            item.CopyReferenceAndValueType(source);

            // Records which template the order came from, so the order can be traced back to it
            // after the copy.
            item.SourceTemplateId = source.Id;
            item.DocumentActionIntended = ((ISaleOrderTemplate)source).DocumentActionIntended;
            // Credit terms are set one field at a time on the order's existing CreditTerms object
            // rather than by replacing the object, and this runs after the bulk copy so these
            // values win.
            item.CreditTerms.PaymentType = ((ISaleOrderTemplate)source).CreditTerms.PaymentType;
            item.CreditTerms.ChargeForLatePayment = ((ISaleOrderTemplate)source).CreditTerms.ChargeForLatePayment;
            item.CreditTerms.DiscountForEarlyPayment = ((ISaleOrderTemplate)source).CreditTerms.DiscountForEarlyPayment;
            item.CreditTerms.NumberOfDaysForBalanceDue = ((ISaleOrderTemplate)source).CreditTerms.NumberOfDaysForBalanceDue;
            item.CreditTerms.NumberOfDaysForDiscount = ((ISaleOrderTemplate)source).CreditTerms.NumberOfDaysForDiscount;
            // Stores the template's TaxInclusiveAmounts flag on the order under the
            // IsTaxInclusiveOnScreen key. The same flag also steers unit-amount handling for item
            // and time billing lines below.
            item.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, new VALNEVIK.Huxley.API.Core.PropertyObject(((ISaleOrderTemplate)source).TaxInclusiveAmounts));

            // Copy all the lines too.
            // We cannot use generics for this because the Lines collection is a Read Only property.
            foreach (ISAPISaleOrderLineTemplateBase line in ((ISaleOrderTemplate)source).Lines)
            {
                // Each template line is converted with the template's inclusive flag. A line whose
                // exact type matches no branch comes back as null, and that null is what gets
                // added.
                item.Lines.Add(GetLineByType(line, ((ISaleOrderTemplate)source).TaxInclusiveAmounts));
            }

            //Removes Foreign Currency Code from entity if empty 
            if (string.IsNullOrWhiteSpace(item.ForeignCurrencyCode))
            {
                item.ForeignCurrencyCode = null;
            }

            return item;

        }

        /// <summary>
        /// This takes a template order line and gets a new business layer order line for it of the correct type
        /// </summary>
        /// <param name="templateLine">The template line to get an order line for</param>
        /// <param name="isInclusive">True if sales tax inclusive IS checked, False if exclusive</param>
        /// <returns>The section order line object generated from the template line</returns>
        private ISAPISaleOrderLineBase GetLineByType(ISAPISaleOrderLineTemplateBase templateLine, bool isInclusive)
        {
            // Matching uses exact type equality, not "is", so a subclass of any listed template
            // class falls through every branch and the method returns null.
            var temporaryLineHolderForType = templateLine.GetType();
            ISAPISaleOrderLineBase lineToReturn = null;
            if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderLineTemplate))
            {
                lineToReturn = GetNewLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderSubTotalLineTemplate))
            {
                lineToReturn = GetNewSubTotalLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderItemLineTemplate))
            {
                lineToReturn = GetNewItemLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
                // Runs after the bulk copy because that copy fills UnitAmount. For example, a
                // template unit amount of 110 on a tax-inclusive template ends with
                // UnitAmountInclusive = 110 and UnitAmount.Value = 0; on an exclusive template it
                // stays UnitAmount.Value = 110.
                if (isInclusive)
                {
                    ((ISaleOrderItemLine)lineToReturn).UnitAmountInclusive = ((ISaleOrderItemLine)lineToReturn).UnitAmount.Value;
                    ((ISaleOrderItemLine)lineToReturn).UnitAmount.Value = 0;
                }
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderTimeBillingLineTemplate))
            {
                lineToReturn = GetNewTimeBillingLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
                // Same move as for item lines: the copied unit amount becomes the inclusive amount
                // and the plain amount is zeroed.
                if (isInclusive)
                {
                    ((ISaleOrderTimeBillingLine)lineToReturn).UnitAmountInclusive = ((ISaleOrderTimeBillingLine)lineToReturn).UnitAmount.Value;
                    ((ISaleOrderTimeBillingLine)lineToReturn).UnitAmount.Value = 0;
                }
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderHeaderLineTemplate))
            {
                lineToReturn = GetNewHeaderLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderFinancialLineTemplate))
            {
                lineToReturn = GetNewFinancialLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderFreightLineTemplate))
            {
                lineToReturn = GetNewFreightLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderMiscellaneousLineTemplate))
            {
                lineToReturn = GetNewMiscellaneousLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrderProfessionalLineTemplate))
            {
                lineToReturn = GetNewProfessionalLine();
                lineToReturn.CopyReferenceAndValueType(templateLine);
            }

            // Null when the template line's type matched none of the branches above.
            return lineToReturn;
        }
        
        /// <summary>
        /// Converts a sale quote into a new order. The quote's lines are rebuilt as order lines,
        /// and the order is linked back to the quote through OriginatingQuoteId.
        /// </summary>
        public ISAPISaleOrder GetSaleOrder(ISAPISaleQuote source)
        {
            var item = GetNewItem();
            item.CopyReferenceAndValueType(source);
            // Assigned after the bulk copy, so anything the copy placed in SourceTemplateId is
            // overwritten and the order does not appear to come from a template.
            item.SourceTemplateId = null;//so we don't get confused with the source above
            item.DocumentActionIntended = source.DocumentActionIntended;
            // Every order made from a quote starts as NotFilled, whatever the quote's own state.
            item.Status = SaleOrderStatus.NotFilled;//not filled

            foreach (ISAPISaleQuoteLineBase line in source.Lines)
            {
                // Uses the one-argument overload: quote lines keep their unit amounts as copied,
                // with no inclusive/exclusive shift like the template path.
                item.Lines.Add(GetLineByType(line));
            }

            // Set after the lines are built; it links the order back to the quote it was converted
            // from.
            item.OriginatingQuoteId = source.Id;

            item.CreditTerms.PaymentType = source.CreditTerms.PaymentType;
            item.CreditTerms.ChargeForLatePayment = source.CreditTerms.ChargeForLatePayment;
            item.CreditTerms.DiscountForEarlyPayment = source.CreditTerms.DiscountForEarlyPayment;
            item.CreditTerms.NumberOfDaysForBalanceDue = source.CreditTerms.NumberOfDaysForBalanceDue;
            item.CreditTerms.NumberOfDaysForDiscount = source.CreditTerms.NumberOfDaysForDiscount;

            // Layout is carried over only when the quote has it. The value goes through
            // ToIntOrDefault(0), so a value that cannot be read as an integer arrives as 0.
            if (source.Properties.ContainsKey("Layout"))
            {
                item.Properties.Add("Layout", new VALNEVIK.Huxley.API.Core.PropertyObject(source.Properties["Layout"].ToIntOrDefault(0)));
            }

            // Unlike the template path, which always adds this key, a quote without the key leaves
            // the order without it too.
            if (source.Properties.ContainsKey(EventPropertyKeys.IsTaxInclusiveOnScreen))
            {
                item.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, source.Properties[EventPropertyKeys.IsTaxInclusiveOnScreen]);
            }

            //Removes Foreign Currency Code from entity if empty 
            if (string.IsNullOrWhiteSpace(item.ForeignCurrencyCode))
            {
                item.ForeignCurrencyCode = null;
            }

            return item;
        }

        /// <summary>
        /// This gets the correct sale order line type from the sale qoute line object
        /// </summary>
        /// <param name="saleQuoteLine">The sale quote line to get a sale order line from</param>
        /// <returns>The corresponding sale order line to the sale quote line</returns>
        private ISAPISaleOrderLineBase GetLineByType(ISAPISaleQuoteLineBase saleQuoteLine)
        {
            // Chooses the order line kind by the quote line's exact runtime type; a type not
            // listed leaves lineToReturn null.
            var temporaryLineHolderForType = saleQuoteLine.GetType();
            ISAPISaleOrderLineBase lineToReturn = null;
            if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteLine))
            {
                lineToReturn = GetNewLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteSubTotalLine))
            {
                lineToReturn = GetNewSubTotalLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteItemLine))
            {
                lineToReturn = GetNewItemLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteTimeBillingLine))
            {
                lineToReturn = GetNewTimeBillingLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteHeaderLine))
            {
                lineToReturn = GetNewHeaderLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteFinancialLine))
            {
                lineToReturn = GetNewFinancialLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteFreightLine))
            {
                lineToReturn = GetNewFreightLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteMiscellaneousLine))
            {
                lineToReturn = GetNewMiscellaneousLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }
            else if (temporaryLineHolderForType == typeof(VALNEVIK.Huxley.BusinessLayer.Entities.SaleQuoteProfessionalLine))
            {
                lineToReturn = GetNewProfessionalLine();
                lineToReturn.CopyReferenceAndValueType(saleQuoteLine);
            }

            // Runs after the line is built. If the quote line is taxable and has a tax
            // transaction, the order line gets its own Duplicate of it rather than the same
            // object. This requires the new line to implement ITaxableLine as well, or the cast
            // fails.
            if (saleQuoteLine is VALNEVIK.Huxley.BusinessLayer.API.ITaxableLine && ((VALNEVIK.Huxley.BusinessLayer.API.ITaxableLine)saleQuoteLine).TaxTransaction != null)
            {
                ((VALNEVIK.Huxley.BusinessLayer.API.ITaxableLine)lineToReturn).TaxTransaction = ((ISAPITaxTransaction)((VALNEVIK.Huxley.BusinessLayer.API.ITaxableLine)saleQuoteLine).TaxTransaction).Duplicate();
            }
            return lineToReturn;
        }

        /// <summary>
        /// Each line factory below returns a new, unshared instance on every call; both
        /// GetLineByType overloads rely on this so no two order lines share an object.
        /// </summary>
        public ISAPISaleOrderLine GetNewLine()
        {
            return new SaleOrderLine();
        }

        public ISAPISaleOrderTimeBillingLine GetNewTimeBillingLine()
        {
            return new SaleOrderTimeBillingLine();
        }

        public ISAPISaleOrderSubTotalLine GetNewSubTotalLine()
        {
            return new SaleOrderSubTotalLine();
        }

        public ISAPISaleOrderItemLine GetNewItemLine()
        {
            return new SaleOrderItemLine();
        }

        public ISAPISaleOrderHeaderLine GetNewHeaderLine()
        {
            return new SaleOrderHeaderLine();
        }

        public ISAPISaleOrderFinancialLine GetNewFinancialLine()
        {
            return new SaleOrderFinancialLine();
        }

        public ISAPISaleOrderFreightLine GetNewFreightLine()
        {
            return new SaleOrderFreightLine();
        }

        public ISAPISaleOrderAdjustmentLine GetNewAdjustmentLine()
        {
            return new SaleOrderAdjustmentLine();
        }

        public ISAPISaleOrderMiscellaneousLine GetNewMiscellaneousLine()
        {
            return new SaleOrderMiscellaneousLine();
        }

        public ISAPISaleOrderProfessionalLine GetNewProfessionalLine()
        {
            return new SaleOrderProfessionalLine();
        }

        
    }
}

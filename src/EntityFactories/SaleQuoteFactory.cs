/*
 * Builds sale quotes from saved sale quote templates. GetNewItem copies the template's header,
 * links the quote back through SourceTemplateId and copies the five credit term values one at a
 * time. It also stores the template's TaxInclusiveAmounts flag as the quote's
 * IsTaxInclusiveOnScreen property. Each template line is then turned into a quote line by
 * GetLineByType. For inclusive templates, item and time billing lines move the stored unit price
 * into UnitAmountInclusive and set UnitAmount to zero. This reverses how SaleOrderTemplateFactory
 * stores inclusive prices.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class SaleQuoteFactory : AggregateFactory<ISAPISaleQuote, SaleQuote>, ISaleQuoteFactory
    {
        /// <summary>
        /// The profile goes unchanged to the base aggregate factory.
        /// </summary>
        public SaleQuoteFactory(VALNEVIK.Huxley.API.Configuration.IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Builds a new quote from a template. Header fields come first, then the template link,
        /// credit terms and the inclusive flag, and the lines are added last in template order.
        /// </summary>
        public ISAPISaleQuote GetNewItem(ISAPISaleQuoteTemplate actualEvent)
        {
            var newItem = GetNewItem();
            InterfaceCopier.CopyReferenceAndValueType(newItem, actualEvent);
            // Keeps the template's Id so the quote can be traced back to the template it came
            // from.
            newItem.SourceTemplateId = actualEvent.Id;
            newItem.DocumentActionIntended = actualEvent.DocumentActionIntended;

            // Credit terms are set field by field on the quote's own CreditTerms object: payment
            // type, late charge, early discount, balance due days and discount days.
            newItem.CreditTerms.PaymentType =
                actualEvent.CreditTerms.PaymentType;
            newItem.CreditTerms.ChargeForLatePayment =
                actualEvent.CreditTerms.ChargeForLatePayment;
            newItem.CreditTerms.DiscountForEarlyPayment =
                actualEvent.CreditTerms.DiscountForEarlyPayment;
            newItem.CreditTerms.NumberOfDaysForBalanceDue =
                actualEvent.CreditTerms.NumberOfDaysForBalanceDue;
            newItem.CreditTerms.NumberOfDaysForDiscount =
                actualEvent.CreditTerms.NumberOfDaysForDiscount;

            // Uses the same property key that Save2Template reads, so the quote carries the
            // inclusive setting under which the template's amounts were saved.
            newItem.Properties.Add(EventPropertyKeys.IsTaxInclusiveOnScreen, new PropertyObject(actualEvent.TaxInclusiveAmounts));

            // Each line's conversion is told whether the template amounts are inclusive, because
            // item and time billing prices depend on it.
            foreach (var line in actualEvent.Lines)
            {
                newItem.Lines.Add(GetLineByType(line, actualEvent.TaxInclusiveAmounts));
            }

            return newItem;
        }

        /// <summary>
        /// Runs once, before the first use of this type, and registers the concrete class for the
        /// quote and for each quote line interface.
        /// </summary>
        static SaleQuoteFactory()
        {
            RegisterType(typeof(ISaleQuote), typeof(SaleQuote));
            RegisterType(typeof(ISaleQuoteAdjustmentLine), typeof(SaleQuoteAdjustmentLine));
            RegisterType(typeof(ISaleQuoteFreightLine), typeof(SaleQuoteFreightLine));
            RegisterType(typeof(ISaleQuoteItemLine), typeof(SaleQuoteItemLine));
            RegisterType(typeof(ISaleQuoteLine), typeof(SaleQuoteLine));
            RegisterType(typeof(ISaleQuoteSubTotalLine), typeof(SaleQuoteSubTotalLine));
            RegisterType(typeof(ISaleQuoteHeaderLine), typeof(SaleQuoteHeaderLine));
            RegisterType(typeof(ISaleQuoteMiscellaneousLine), typeof(SaleQuoteMiscellaneousLine));
            RegisterType(typeof(ISaleQuoteProfessionalLine), typeof(SaleQuoteProfessionalLine));
        }

        /// <summary>
        /// Chooses a new quote line by the template line's exact runtime type and copies the
        /// members of the matching quote line interface. It returns null when no branch matches.
        /// </summary>
        private ISAPISaleQuoteLineBase GetLineByType(ISaleQuoteLineTemplateBase templateLine, bool isInclusive)
        {
            Type type = templateLine.GetType();
            ISAPISaleQuoteLineBase lineBase = null;

            if (type == typeof(SaleQuoteLineTemplate))
            {
                lineBase = GetNewLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteLine>(lineBase, templateLine);
            }
            // A separate if-chain begins here. For a plain line template none of its branches
            // match, so the line built above is kept.
            if (type == typeof(SaleQuoteTimeBillingLineTemplate))
            {
                lineBase = GetNewTimeBillingLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteTimeBillingLine>(lineBase, templateLine);

                // The template's UnitAmount holds the inclusive price when saved inclusive. For
                // example, 110 moves to UnitAmountInclusive and UnitAmount becomes 0.
                if (isInclusive)
                {
                    var item = (ISaleQuoteTimeBillingLine)lineBase;
                    item.UnitAmountInclusive = item.UnitAmount.Value;
                    item.UnitAmount.Value = 0;
                }
            }
            else if (type == typeof(SaleQuoteItemLineTemplate))
            {
                lineBase = GetNewItemLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteItemLine>(lineBase, templateLine);

                // Item lines get the same inclusive handling as time billing lines: the stored
                // unit price becomes UnitAmountInclusive and UnitAmount is set to zero.
                if (isInclusive)
                {
                    var item = (ISaleQuoteItemLine)lineBase;
                    item.UnitAmountInclusive = item.UnitAmount.Value;
                    item.UnitAmount.Value = 0;
                }

            }
            else if (type == typeof(SaleQuoteFreightLineTemplate))
            {
                lineBase = GetNewFreightLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteFreightLine>(lineBase, templateLine);
            }
            else if (type == typeof(SaleQuoteHeaderLineTemplate))
            {
                lineBase = GetNewHeaderLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteHeaderLine>(lineBase, templateLine);
            }
            else if (type == typeof(SaleQuoteSubTotalLineTemplate))
            {
                lineBase = GetNewSubTotalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteSubTotalLine>(lineBase, templateLine);
            }
            else if (type == typeof(SaleQuoteFinancialLineTemplate))
            {
                lineBase = GetNewFinancialLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteFinancialLine>(lineBase, templateLine);
            }
            else if (type == typeof(SaleQuoteMiscellaneousLineTemplate))
            {
                lineBase = GetNewMiscellaneousLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteMiscellaneousLine>(lineBase, templateLine);
            }
            else if(type == typeof(SaleQuoteProfessionalLineTemplate))
            {
                lineBase = GetNewProfessionalLine();
                InterfaceCopier.CopyReferenceAndValueType<ISaleQuoteProfessionalLine>(lineBase, templateLine);
            }

            return lineBase;
        }

        /// <summary>
        /// Each creator below returns a new, empty quote line of one kind, ready to be filled by a
        /// copy.
        /// </summary>
        public ISAPISaleQuoteLine GetNewLine()
        {
            return new SaleQuoteLine();
        }

        public ISAPISaleQuoteTimeBillingLine GetNewTimeBillingLine()
        {
            return new SaleQuoteTimeBillingLine();
        }

        public ISAPISaleQuoteSubTotalLine GetNewSubTotalLine()
        {
            return new SaleQuoteSubTotalLine();
        }

        public ISAPISaleQuoteItemLine GetNewItemLine()
        {
            return new SaleQuoteItemLine();
        }

        public ISAPISaleQuoteHeaderLine GetNewHeaderLine()
        {
            return new SaleQuoteHeaderLine();
        }

        public ISAPISaleQuoteFinancialLine GetNewFinancialLine()
        {
            return new SaleQuoteFinancialLine();
        }

        public ISAPISaleQuoteFreightLine GetNewFreightLine()
        {
            return new SaleQuoteFreightLine();
        }

        public ISAPISaleQuoteAdjustmentLine GetNewAdjustmentLine()
        {
            return new SaleQuoteAdjustmentLine();
        }

        public ISAPISaleQuoteMiscellaneousLine GetNewMiscellaneousLine()
        {
            return new SaleQuoteMiscellaneousLine();
        }

        public ISAPISaleQuoteProfessionalLine GetNewProfessionalLine()
        {
            return new SaleQuoteProfessionalLine();
        }
    }
}

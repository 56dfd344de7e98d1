/*
 * Builds per-template filter criteria and the query types they plug into. Each criterion class
 * takes one integer in its constructor and stores in _expression a lambda that compares one field
 * of a template, or of its line templates, with that captured value. Each query class fixes
 * Query's three type arguments: an entity type, an ISAPI type and a criterion interface. Every
 * criterion implements one of those interfaces, which ties it to the query for its template kind.
 * For example, SaleQuoteTemplateCardIdCriterion implements ISaleQuoteTemplateCriterion, the third
 * argument of SaleQuoteTemplateQuery.
 */
using System.Linq;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Templates;
using System.Linq.Expressions;


namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate
{
    public class PurchaseOrderTemplateTaxCodeIdCriterion : InvocationCriterion<PurchaseOrderTemplate>, IPurchaseOrderTemplateCriterion
    {
        public PurchaseOrderTemplateTaxCodeIdCriterion(int id)
        {
            // OfType keeps only financial lines, since other line kinds are not inspected for
            // TaxCodeId, and Any returns true on the first match. With lines [financial TaxCodeId
            // 3, non-financial], an id of 3 matches and 5 does not. A template with no financial
            // lines never matches.
            _expression = (c) => c.PurchaseOrderLineTemplate.OfType<PurchaseOrderFinancialLineTemplate>().Any(l => l.TaxCodeId == id);
        }
    }

    public class PurchaseQuoteTemplateTaxCodeIdCriterion : InvocationCriterion<PurchaseQuoteTemplate>, IPurchaseQuoteTemplateCriterion
    {
        public PurchaseQuoteTemplateTaxCodeIdCriterion(int id)
        {
            // Same rule as the purchase order tax-code filter, applied to the
            // PurchaseQuoteFinancialLineTemplate lines of a quote template.
            _expression = (c) => c.PurchaseQuoteLineTemplate.OfType<PurchaseQuoteFinancialLineTemplate>().Any(l => l.TaxCodeId == id);
        }
    }

    /// <summary>
    /// This category filter and the ones below compare CategoryId by plain equality. There is one
    /// class per template kind because each must implement its own kind's criterion interface.
    /// </summary>
    public class GeneralAccountingTemplateCategoryIdCriterion : InvocationCriterion<GeneralAccountingEventTemplate>, IGeneralAccountingTemplateCriterion
    {
        public GeneralAccountingTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class CashPaymentTemplateCategoryIdCriterion : InvocationCriterion<CashPaymentEventTemplate>, ICashPaymentEventTemplateCriterion
    {
        public CashPaymentTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class CashReceiptTemplateCategoryIdCriterion : InvocationCriterion<CashReceiptEventTemplate>, ICashReceiptEventTemplateCriterion
    {
        public CashReceiptTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }
    
    /// <summary>
    /// Query over the base BusinessEventTemplate entity. Unlike the kind-specific queries below, it
    /// declares its own constructors.
    /// </summary>
    public class BusinessEventTemplateQuery : Query<VALNEVIK.Huxley.BusinessLayer.Entities.BusinessEventTemplate, ISAPIBusinessEventTemplate, IBusinessEventTemplateCriterion>, IBusinessEventTemplateQuery
    {
        public BusinessEventTemplateQuery() { }
        /// <summary>
        /// Passes an existing query to the matching base constructor, which decides what carries
        /// over.
        /// </summary>
        public BusinessEventTemplateQuery(BusinessEventTemplateQuery query) : base(query) { }
    }

    public class CashPaymentEventTemplateAccountIdCriterion : InvocationCriterion<CashPaymentEventTemplate>, ICashPaymentEventTemplateCriterion
    {
        public CashPaymentEventTemplateAccountIdCriterion(int id)
        {
            // Matches on the template's own AccountId or on any line that is a
            // CashPaymentEventLineTemplateBase with that account. With header account 10 and one
            // such line on account 20, both 10 and 20 match. The || tests the header first and
            // skips the line scan when it matches.
            _expression = (c) => c.AccountId == id || c.BusinessEventLineTemplate.OfType<CashPaymentEventLineTemplateBase>().Any(l => l.AccountId == id);
        }
    }

    /// <summary>
    /// Declares no members and only binds the cash payment entity, ISAPI type and criterion
    /// interface to Query.
    /// </summary>
    public class CashPaymentEventTemplateQuery : Query<CashPaymentEventTemplate, ISAPICashPaymentEventTemplate, ICashPaymentEventTemplateCriterion>
    {
    }

    public class CashReceiptEventTemplateAccountIdCriterion : InvocationCriterion<CashReceiptEventTemplate>, ICashReceiptEventTemplateCriterion
    {
        public CashReceiptEventTemplateAccountIdCriterion(int id)
        {
            // Mirrors the cash payment account filter, but checks CashReceiptEventLineTemplateBase
            // lines.
            _expression = (c) => c.AccountId == id || c.BusinessEventLineTemplate.OfType<CashReceiptEventLineTemplateBase>().Any(l => l.AccountId == id);
        }
    }

    public class CashReceiptEventTemplatePaymentMethodIdCriterion : InvocationCriterion<CashReceiptEventTemplate>, ICashReceiptEventTemplateCriterion
    {
        public CashReceiptEventTemplatePaymentMethodIdCriterion(int id)
        {
            // The null check avoids dereferencing missing payment details. A template whose
            // PaymentDetails is null yields false for every id, so this filter never returns it.
            _expression = (c) => c.PaymentDetails != null ? c.PaymentDetails.PaymentMethodId == id : false;
        }
    }

    /// <summary>
    /// Binds cash receipt templates to Query without adding members, like the cash payment query
    /// above.
    /// </summary>
    public class CashReceiptEventTemplateQuery : Query<CashReceiptEventTemplate, ISAPICashReceiptEventTemplate, ICashReceiptEventTemplateCriterion>
    {
    }

    public class CashReceiptEventTemplateCategoryIdCriterion : InvocationCriterion<CashReceiptEventTemplate>, ICashReceiptEventTemplateCriterion
    {
        public CashReceiptEventTemplateCategoryIdCriterion(int id)
        {
            // Builds the same CategoryId equality as CashReceiptTemplateCategoryIdCriterion and
            // implements the same interface.
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class CashPaymentEventTemplateCategoryIdCriterion : InvocationCriterion<CashPaymentEventTemplate>, ICashPaymentEventTemplateCriterion
    {
        public CashPaymentEventTemplateCategoryIdCriterion(int id)
        {
            // Likewise equivalent to CashPaymentTemplateCategoryIdCriterion.
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class PurchaseEventTemplateCategoryIdCriterion : InvocationCriterion<PurchaseEventTemplate>, IPurchaseEventTemplateCriterion
    {
        public PurchaseEventTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class PurchaseOrderTemplateCategoryIdCriterion : InvocationCriterion<PurchaseOrderTemplate>, IPurchaseOrderTemplateCriterion
    {
        public PurchaseOrderTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class PurchaseQuoteTemplateCategoryIdCriterion : InvocationCriterion<PurchaseQuoteTemplate>, IPurchaseQuoteTemplateCriterion
    {
        public PurchaseQuoteTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class SaleEventTemplateCategoryIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class SaleOrderTemplateCategoryIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class SaleQuoteTemplateCategoryIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class TransferMoneyTemplateCategoryIdCriterion : InvocationCriterion<TransferMoneyEventTemplate>, ITransferMoneyTemplateCriterion
    {
        public TransferMoneyTemplateCategoryIdCriterion(int id)
        {
            _expression = (c) => c.CategoryId == id;
        }
    }

    public class PurchaseEventTemplateShippingMethodIdCriterion : InvocationCriterion<PurchaseEventTemplate>, IPurchaseEventTemplateCriterion
    {
        public PurchaseEventTemplateShippingMethodIdCriterion(int shippingMethodId)
        {
            // The shipping-method filters for the six purchase and sale template kinds all compare
            // ShippingMethodId with the captured value by equality. Each kind has its own class
            // for the same interface reason as the category filters.
            _expression = (c) => c.ShippingMethodId == shippingMethodId;
        }
    }

    public class PurchaseOrderTemplateShippingMethodIdCriterion : InvocationCriterion<PurchaseOrderTemplate>, IPurchaseOrderTemplateCriterion
    {
        public PurchaseOrderTemplateShippingMethodIdCriterion(int shippingMethodId)
        {
            _expression = (c) => c.ShippingMethodId == shippingMethodId;
        }
    }

    public class PurchaseQuoteTemplateShippingMethodIdCriterion : InvocationCriterion<PurchaseQuoteTemplate>, IPurchaseQuoteTemplateCriterion
    {
        public PurchaseQuoteTemplateShippingMethodIdCriterion(int shippingMethodId)
        {
            _expression = (c) => c.ShippingMethodId == shippingMethodId;
        }
    }

    public class SaleEventTemplateShippingMethodIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateShippingMethodIdCriterion(int shippingMethodId)
        {
            _expression = (c) => c.ShippingMethodId == shippingMethodId;
        }
    }

    public class SaleOrderTemplateShippingMethodIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateShippingMethodIdCriterion(int shippingMethodId)
        {
            _expression = (c) => c.ShippingMethodId == shippingMethodId;
        }
    }

    public class SaleQuoteTemplateShippingMethodIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateShippingMethodIdCriterion(int shippingMethodId)
        {
            _expression = (c) => c.ShippingMethodId == shippingMethodId;
        }
    }

    /// <summary>
    /// General accounting templates are filtered through IGeneralAccountingTemplateCriterion, which
    /// GeneralAccountingTemplateCategoryIdCriterion implements.
    /// </summary>
    public class GeneralAccountingEventTemplateQuery : Query<GeneralAccountingEventTemplate, ISAPIGeneralAccountingEventTemplate, IGeneralAccountingTemplateCriterion>
    {
    }

    public class PurchaseQuoteTemplateCardIdCriterion : InvocationCriterion<PurchaseQuoteTemplate>, IPurchaseQuoteTemplateCriterion
    {
        public PurchaseQuoteTemplateCardIdCriterion(int id)
        {
            // This card filter and the ones below match a template whose CardId equals the given
            // id.
            _expression = (c) => c.CardId == id;
        }
    }

    public class SaleEventTemplateSalesPersonIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateSalesPersonIdCriterion(int salesPersonId)
        {
            // The sales-person filters shown here cover the three sale template kinds, and each
            // compares SalesPersonId with the captured value.
            _expression = (SaleEventTemplate s) => s.SalesPersonId == salesPersonId;
        }
    }

    public class SaleOrderTemplateSalesPersonIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateSalesPersonIdCriterion(int salesPersonId)
        {
            _expression = (SaleOrderTemplate s) => s.SalesPersonId == salesPersonId;
        }
    }

    public class SaleQuoteTemplateSalesPersonIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateSalesPersonIdCriterion(int salesPersonId)
        {
            _expression = (SaleQuoteTemplate s) => s.SalesPersonId == salesPersonId;
        }
    }

    public class SaleEventTemplateReferralSourceIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateReferralSourceIdCriterion(int referralSourceId)
        {
            // The referral-source filters follow the same pattern over ReferralSourceId for sale
            // events, orders and quotes.
            _expression = (SaleEventTemplate c) => c.ReferralSourceId == referralSourceId;
        }
    }

    public class SaleOrderTemplateReferralSourceIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateReferralSourceIdCriterion(int referralSourceId)
        {
            _expression = (SaleOrderTemplate c) => c.ReferralSourceId == referralSourceId;
        }
    }

    public class SaleQuoteTemplateReferralSourceIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateReferralSourceIdCriterion(int referralSourceId)
        {
            _expression = (SaleQuoteTemplate c) => c.ReferralSourceId == referralSourceId;
        }
    }

    public class SaleQuoteTemplateCardIdCriterion : InvocationCriterion<SaleQuoteTemplate>, ISaleQuoteTemplateCriterion
    {
        public SaleQuoteTemplateCardIdCriterion(int id)
        {
            // The explicitly typed lambda parameter, used here and in later classes, builds the
            // same predicate as the untyped form used above.
            _expression = (SaleQuoteTemplate c) => c.CardId == id;
        }
    }

    /// <summary>
    /// The quote queries are parameterised by the quote criterion interfaces, which the quote card,
    /// category, shipping, tax-code and other quote filters implement.
    /// </summary>
    public class PurchaseQuoteTemplateQuery : Query<PurchaseQuoteTemplate, ISAPIPurchaseQuoteTemplate, IPurchaseQuoteTemplateCriterion>
    {
    }

    public class SaleQuoteTemplateQuery : Query<SaleQuoteTemplate, ISAPISaleQuoteTemplate, ISaleQuoteTemplateCriterion>
    {
    }

    public class PurchaseOrderTemplateCardIdCriterion : InvocationCriterion<PurchaseOrderTemplate>, IPurchaseOrderTemplateCriterion
    {
        public PurchaseOrderTemplateCardIdCriterion(int id)
        {
            _expression = (PurchaseOrderTemplate c) => c.CardId == id;
        }
    }

    /// <summary>
    /// Purchase order query bound to IPurchaseOrderTemplateCriterion, the interface of the order
    /// card, category, shipping and tax-code filters.
    /// </summary>
    public class PurchaseOrderTemplateQuery : Query<PurchaseOrderTemplate, ISAPIPurchaseOrderTemplate, IPurchaseOrderTemplateCriterion>
    {
    }

    public class SaleOrderTemplateCardIdCriterion : InvocationCriterion<SaleOrderTemplate>, ISaleOrderTemplateCriterion
    {
        public SaleOrderTemplateCardIdCriterion(int id)
        {
            _expression = (SaleOrderTemplate c) => c.CardId == id;
        }
    }

    /// <summary>
    /// Sale order query bound to ISaleOrderTemplateCriterion, which the sale order card, category,
    /// shipping, sales-person and referral filters implement.
    /// </summary>
    public class SaleOrderTemplateQuery : Query<SaleOrderTemplate, ISAPISaleOrderTemplate, ISaleOrderTemplateCriterion>
    {
    }

    public class PurchaseEventTemplateCardIdCriterion : InvocationCriterion<PurchaseEventTemplate>, IPurchaseEventTemplateCriterion
    {
        public PurchaseEventTemplateCardIdCriterion(int id)
        {
            // Purchase event card filter. The purchase event query below is parameterised by
            // IPurchaseEventTemplateCriterion, which this filter implements.
            _expression = (PurchaseEventTemplate c) => c.CardId == id;
        }
    }

    /// <summary>
    /// The ISAPI type is written with its full namespace because it lives in the Events namespace,
    /// and there is no using directive for that namespace at the top.
    /// </summary>
    public class PurchaseEventTemplateQuery : Query<PurchaseEventTemplate, VALNEVIK.Huxley.Services.API.Events.ISAPIPurchaseEventTemplate, IPurchaseEventTemplateCriterion>
    {
    }

    public class SaleEventTemplateQuery : Query<SaleEventTemplate, VALNEVIK.Huxley.Services.API.Events.ISAPISaleEventTemplate, ISaleEventTemplateCriterion>
    {
    }

    public class SaleEventTemplateCardIdCriterion : InvocationCriterion<SaleEventTemplate>, ISaleEventTemplateCriterion
    {
        public SaleEventTemplateCardIdCriterion(int id)
        {
            _expression = (SaleEventTemplate c) => c.CardId == id;
        }
    }

    /// <summary>
    /// Among the classes shown, the only filter for transfer-money templates is the category
    /// criterion, which works through ITransferMoneyTemplateCriterion.
    /// </summary>
    public class TransferMoneyTemplateQuery : Query<TransferMoneyEventTemplate, ISAPITransferMoneyEventTemplate, ITransferMoneyTemplateCriterion>
    {
    }
}

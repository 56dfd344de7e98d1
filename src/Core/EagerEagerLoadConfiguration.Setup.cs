/*
 * Fills the eager-load include table held by the base EagerLoadConfiguration when an instance is
 * constructed. The constructor calls SetupIncludes, which hands one include definition per entity
 * type to the inherited RegisterIncludes. Some definitions are members declared in other parts of
 * this partial class. Some are method groups on a single IncludeQueries instance created for the
 * setup. The rest are registered in groups by Configure and Register helper methods. No
 * registration happens outside the constructor, so callers get the whole set of entries as soon as
 * construction returns.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    using global::VALNEVIK.Huxley.BusinessLayer.Entities;
    using global::VALNEVIK.Huxley.DataAccessLayer.Data;

    internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
    {
        /// <summary>
        /// The base EagerLoadConfiguration constructor runs before this body, so whatever state the
        /// base sets up for RegisterIncludes already exists when the registrations start.
        /// </summary>
        public EagerEagerLoadConfiguration()
        {
            // Registration is done here rather than on first use, so a caller never sees an
            // instance with only part of the includes registered.
            SetupIncludes();
        }

        /// <summary>
        /// Registers the includes that the other parts of this class define, one entry per entity
        /// type, in entity name order. Called once from the constructor.
        /// </summary>
        private void SetupIncludes()
        {
            // One IncludeQueries instance serves every queries.X argument below. Each method group
            // converted to a delegate binds to this same object, so any state it holds is shared
            // by all of those registrations.
            var queries = new IncludeQueries();

            // From here on, each call pairs an explicit entity type argument with the definition
            // for that type. Keeping the calls in entity name order makes a missing or duplicated
            // type easy to spot when an entry is added.
            RegisterIncludes<Account>(AccountEagerLoadQuery);
            RegisterIncludes<AccountBankDetail>(AccountBankDetailEagerLoadQuery);
            RegisterIncludes<AccountIdentifierSequence>(AccountIdentifierSequenceEagerLoadPath);
            RegisterIncludes<BaseTransferEvent>(BaseTransferEventEagerLoadPath);
            RegisterIncludes<BaseTransferEventTemplate>(BaseTransferEventTemplateEagerLoadPath);
            RegisterIncludes<BuildItemEvent>(BuildItemEventEagerLoadPath);
            RegisterIncludes<BuildItemEventTemplate>(BuildItemEventTemplateEagerLoadPath);
            // These three calls give no type argument, so the entity type is taken from the
            // argument itself. Renaming or retyping BusinessEventIncludes,
            // BusinessEventLineIncludes or BusinessEventTemplateIncludes can silently change which
            // entity the entry is registered under.
            RegisterIncludes(BusinessEventIncludes);
            RegisterIncludes(BusinessEventLineIncludes);
            RegisterIncludes(BusinessEventTemplateIncludes);
            // The arguments switch from the EagerLoadQuery/EagerLoadPath naming to the Include
            // prefix, but the call shape does not change: one entity type and one definition from
            // another part of this class.
            RegisterIncludes<Card>(IncludeCard);
            RegisterIncludes<CardAddress>(IncludeCardAddress);
            RegisterIncludes<CashPaymentEvent>(IncludeCashPaymentEvent);
            RegisterIncludes<CashPaymentEventTemplate>(IncludeCashPaymentEventTemplate);
            RegisterIncludes<CashReceiptEvent>(IncludeCashReceiptEvent);
            RegisterIncludes<CashReceiptEventTemplate>(IncludeCashReceiptEventTemplate);
            RegisterIncludes<CustomerSellingDetails>(IncludeCustomerSellingDetails);
            RegisterIncludes<DeductionPayrollCategory>(IncludeDeductionPayrollCategory);
            RegisterIncludes<ElectronicReportingSpecificationDataTemplate>(IncludeElectronicReportingSpecificationDataTemplate);
            RegisterIncludes<EmployeePayAllocation>(IncludeEmployeePayAllocation);
            RegisterIncludes<EmployeePaymentEvent>(IncludeEmployeePaymentEvent);
            RegisterIncludes<EmployeePaymentEventDeductionLine>(IncludeEmployeePaymentEventDeductionLine);
            RegisterIncludes<EmployeePaymentEventExpenseLine>(IncludeEmployeePaymentEventExpenseLine);
            RegisterIncludes<EmployeePaymentEventFinancialAndHourlyLine>(IncludeEmployeePaymentEventFinancialAndHourlyLine);
            RegisterIncludes<EmployeePaymentEventFinancialLine>(IncludeEmployeePaymentEventFinancialLine);
            RegisterIncludes<EmployeePaymentEventHourlyWagesLine>(IncludeEmployeePaymentEventHourlyWagesLine);
            // From here, definitions come from the shared queries instance instead of members of
            // this class. Base and derived line types such as EmployeePaymentEventLineBase and
            // EmployeePaymentEventLine each get their own call and their own definition, so a
            // change to one does not carry over to the other.
            RegisterIncludes<EmployeePaymentEventLine>(queries.IncludeEventLineJobAllocations);
            RegisterIncludes<EmployeePaymentEventLineBase>(queries.IncludeEventLineBaseJobAllocations);
            RegisterIncludes<EmployeePaymentEventSuperannuationDeductionAfterTaxLine>(queries.IncludeEventSuperannuationDeductionAfterTaxLineJobAllocations);
            RegisterIncludes<EmployeePaymentEventSuperannuationDeductionBeforeTaxLine>(queries.IncludeEventSuperannuationDeductionBeforeTaxLineJobAllocations);
            RegisterIncludes<EmployeePaymentEventSuperannuationExpenseLine>(queries.IncludeEventSuperannuationExpenseLineJobAllocations);
            RegisterIncludes<EmployeePaymentEventTaxLine>(queries.IncludeEventTaxLineJobAllocations);
            // The EmployeePaymentTemplate family mirrors the EmployeePaymentEvent family above,
            // with one call per line type. A new line subtype added to one family likely needs a
            // matching call here.
            RegisterIncludes<EmployeePaymentSummary>(queries.IncludePaymentSummaryFields);
            RegisterIncludes<EmployeePaymentTemplate>(queries.IncludeTemplateLinesAndAllocations);
            RegisterIncludes<EmployeePaymentTemplateDeductionLine>(queries.IncludeTemplateDeductionLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateExpenseLine>(queries.IncludeTemplateExpenseLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateFinancialAndHourlyLine>(queries.IncludeTemplateFinancialAndHourlyLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateFinancialLine>(queries.IncludeTemplateFinancialLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateHourlyWagesLine>(queries.IncludeTemplateHourlyWagesLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateLine>(queries.IncludeTemplateLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateLineBase>(queries.IncludeTemplateLineBaseJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateSuperannuationDeductionAfterTaxLine>(queries.IncludeTemplateSuperannuationDeductionAfterTaxLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine>(queries.IncludeTemplateSuperannuationDeductionBeforeTaxLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateSuperannuationExpenseLine>(queries.IncludeTemplateSuperannuationExpenseLineJobAllocations);
            RegisterIncludes<EmployeePaymentTemplateTaxLine>(queries.IncludeTemplateTaxLineJobAllocations);
            RegisterIncludes<EmployeePayrollCategoryRegisters>(queries.IncludePayrollCategoryRegister);
            RegisterIncludes<EmployeePayrollDetails>(queries.IncludePayrollDetailsLinesTerminationAndAccruals);
            RegisterIncludes<EmployeePayrollHistory>(queries.IncludePayrollHistoryCategories);
            RegisterIncludes<EntitlementPayrollCategory>(queries.IncludeEntitlementCategoryMaps);
            RegisterIncludes<ExemptFringeBenefitPaymentSummaryField>(queries.IncludeReportableFieldCategoryMaps);
            RegisterIncludes<ExpensePayrollCategory>(queries.IncludeExpenseCategoryExemptMaps);
            RegisterIncludes<FringeBenefitPaymentSummaryField>(queries.IncludeFringeBenefitPaymentSummaryFieldMaps);
            RegisterIncludes<GeneralAccountingEvent>(queries.IncludeGeneralAccountingEventLines);
            RegisterIncludes<GeneralAccountingEventTemplate>(queries.IncludeGeneralAccountingEventTemplateLines);
            RegisterIncludes<IdentifierSequence>(queries.IncludeIdentifierSequenceNumber);
            RegisterIncludes<InventoriedItem>(queries.IncludeInventoriedItemAutoBuilds);
            RegisterIncludes<InventoryAdjustmentEvent>(queries.IncludeInventoryAdjustmentEventLines);
            RegisterIncludes<InventoryAdjustmentEventTemplate>(queries.IncludeInventoryAdjustmentEventTemplateProperties);
            RegisterIncludes<Item>(queries.IncludeItemDetails);
            RegisterIncludes<ItemAutoBuild>(queries.IncludeItemAutoBuildLines);
            RegisterIncludes<JournalTransaction>(queries.IncludeJournalLines);
            RegisterIncludes<Location>(queries.IncludeLocationAddress);
            RegisterIncludes<NameablePaymentSummaryField>(queries.IncludeNameablePaymentSummaryFieldMaps);
            RegisterIncludes<PayBillEvent>(queries.IncludePayBillEventLines);
            RegisterIncludes<PayLiabilityEvent>(queries.IncludePayLiabilityEventLines);
            RegisterIncludes<PayLiabilityEventDeductionLine>(queries.IncludePayLiabilityDeductionLineRecords);
            RegisterIncludes<PayLiabilityEventExpenseLine>(queries.IncludePayLiabilityExpenseLineRecords);
            RegisterIncludes<PayLiabilityEventLineBase>(queries.IncludePayLiabilityLineRecords);
            RegisterIncludes<PayLiabilityEventSuperannuationDeductionAfterTaxLine>(queries.IncludePayLiabilitySuperannuationAfterTaxLineRecords);
            RegisterIncludes<PayLiabilityEventSuperannuationDeductionBeforeTaxLine>(queries.IncludePayLiabilitySuperannuationBeforeTaxLineRecords);
            RegisterIncludes<PayLiabilityEventSuperannuationExpenseLine>(queries.IncludePayLiabilitySuperannuationExpenseLineRecords);
            RegisterIncludes<PayLiabilityEventTaxLine>(queries.IncludePayLiabilityTaxLineRecords);
            // These helper calls take the place of single RegisterIncludes lines. Each one sits
            // where its entity names fall in alphabetical order, so the PayRefundEvent through
            // PurchaseOrderItemLineTemplate entries stay in sequence with the surrounding calls.
            ConfigurePayRefundEventEagerLoadPaths();
            ConfigurePayrollCategoryEagerLoadPaths();
            ConfigurePayrollCategoryBaseEagerLoadPaths();
            ConfigurePayRunEagerLoadPaths();
            ConfigurePaySuperannuationEventEagerLoadPaths();
            ConfigureProcessPayrollEmployeeFilterEagerLoadPaths();
            ConfigurePurchaseEventEagerLoadPaths();
            ConfigurePurchaseEventTemplateEagerLoadPaths();
            ConfigurePurchaseOrderEagerLoadPaths();
            ConfigurePurchaseOrderFinancialLineTemplateEagerLoadPaths();
            ConfigurePurchaseOrderFreightLineTemplateEagerLoadPaths();
            ConfigurePurchaseOrderItemLineTemplateEagerLoadPaths();
            // The group of helpers switches from Configure to Register naming, but it keeps the
            // same rule: each helper is placed at the alphabetical point of the types it names,
            // such as PurchaseOrderTemplate, PurchaseQuoteLineTemplate, and the receive and sale
            // types.
            RegisterPurchaseOrderTemplateIncludes();
            RegisterPurchaseQuoteLineTemplateIncludes();
            RegisterReceiveAndSaleIncludes();
            // The SaleOrder line-template types, including the LineTemplateBase type, each
            // register a separate tax-code include from the shared queries instance.
            RegisterIncludes<SaleOrderFreightLineTemplate>(queries.IncludeFreightLineTemplateTaxCode);
            RegisterIncludes<SaleOrderItemLineTemplate>(queries.IncludeItemLineTemplateTaxCode);
            RegisterIncludes<SaleOrderLineTemplate>(queries.IncludeLineTemplateTaxCode);
            RegisterIncludes<SaleOrderLineTemplateBase>(queries.IncludeLineTemplateBaseTaxCode);
            RegisterIncludes<SaleOrderMiscellaneousLineTemplate>(queries.IncludeMiscellaneousLineTemplateTaxCode);
            RegisterIncludes<SaleOrderProfessionalLineTemplate>(queries.IncludeProfessionalLineTemplateTaxCode);
            // Definitions return to members of this partial class for the remaining SaleOrder and
            // SaleQuote types. Only the entity type and the argument need to match when editing
            // these lines.
            RegisterIncludes<SaleOrderTemplate>(IncludeSaleOrderTemplateRelations);
            RegisterIncludes<SaleOrderTimeBillingLineTemplate>(IncludeSaleOrderTimeBillingLineTemplateTaxCode);
            RegisterIncludes<SaleQuote>(IncludeSaleQuoteRelations);
            RegisterIncludes<SaleQuoteFinancialLineTemplate>(IncludeSaleQuoteFinancialLineTemplateTaxCode);
            RegisterIncludes<SaleQuoteFreightLineTemplate>(IncludeSaleQuoteFreightLineTemplateTaxCode);
            RegisterIncludes<SaleQuoteItemLineTemplate>(IncludeSaleQuoteItemLineTemplateTaxCode);
            // The last six SaleQuote types use EagerLoad-prefixed members. They are still passed
            // to the same RegisterIncludes with an explicit type argument, so the naming
            // difference does not affect how they are registered.
            RegisterIncludes<SaleQuoteLineTemplate>(EagerLoadSaleQuoteLineTemplate);
            RegisterIncludes<SaleQuoteLineTemplateBase>(EagerLoadSaleQuoteLineTemplateBase);
            RegisterIncludes<SaleQuoteMiscellaneousLineTemplate>(EagerLoadSaleQuoteMiscellaneousLineTemplate);
            RegisterIncludes<SaleQuoteProfessionalLineTemplate>(EagerLoadSaleQuoteProfessionalLineTemplate);
            RegisterIncludes<SaleQuoteTemplate>(EagerLoadSaleQuoteTemplate);
            // SaleQuoteTimeBillingLineTemplate is the final alphabetical entry. A new entity type
            // should be inserted at its sorted position in this method rather than appended after
            // it.
            RegisterIncludes<SaleQuoteTimeBillingLineTemplate>(EagerLoadSaleQuoteTimeBillingLineTemplate);
        }
    }
}

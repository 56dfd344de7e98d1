/*
 * Maps each aggregate interface type to the factory that builds it, and hands out one lazily
 * created factory per interface for each instance of this class. The static constructor fills a
 * shared registry once, storing for every interface the constructor of its factory class that
 * takes a single IProductProfile. On request, an instance looks the interface up in that registry,
 * and if it has not yet built that factory, invokes the stored constructor with its own profile.
 * It then caches the result under a lock. Interfaces never registered yield null rather than an
 * exception.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{

	public class AggregateFactoryFactory : IAggregateFactoryFactory
	{
		/// <summary>
		/// Guards _factoryList, a plain Dictionary that is not safe for concurrent use, so the
		/// check-then-create sequence in GetAggregateFactory happens as one step.
		/// </summary>
		private readonly object _threadLock = new object();
		/// <summary>
		/// Per-instance cache of built factories, keyed by aggregate interface type. Two instances
		/// of this class never share factory objects, so each factory is bound to the profile of
		/// the instance that created it.
		/// </summary>
		private readonly Dictionary<Type, IAggregateFactoryBase> _factoryList = new Dictionary<Type, IAggregateFactoryBase>();
		/// <summary>
		/// Registry shared by all instances, mapping aggregate interface to the factory constructor
		/// to invoke. It is written only while the static constructor runs, so later readers see a
		/// complete table.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, ConstructorInfo> TypeList;
		/// <summary>
		/// Passed as the sole argument to every factory constructor this instance invokes.
		/// </summary>
		private IProductProfile ProductProfile { get; set; }

		public AggregateFactoryFactory(IProductProfile profile)
		{
			ProductProfile = profile;
		}

		/// <summary>
		/// Runs once, before the first use of the class. If any registration throws (duplicate
		/// interface or missing constructor), type initialization fails and every later access to
		/// the class raises TypeInitializationException, so a bad registration line breaks all
		/// factory lookups, not just its own.
		/// </summary>
		static AggregateFactoryFactory()
		{
			TypeList = new ConcurrentDictionary<Type, ConstructorInfo>();
			
			PopulateFactoryDictionary();
		}

        /// <summary>
        /// Lazy iterator: nothing is built until the caller enumerates, and each step creates and
        /// caches that factory if it does not exist yet, so a full enumeration instantiates every
        /// registered factory. ConcurrentDictionary does not promise enumeration order, so the
        /// sequence need not follow the registration order.
        /// </summary>
        public IEnumerable<IAggregateFactoryBase> GetAllFactories()
        {
            foreach (var kvp in TypeList)
            {
                yield return GetAggregateFactory(kvp.Key);
            }
        }

		/// <summary>
		/// Returns null when T was never registered, since a null reference survives both casts. If
		/// the registered factory does not implement IAggregateFactory&lt;T&gt;, the cast throws
		/// InvalidCastException at this point.
		/// </summary>
		public IAggregateFactory<T> GetAggregateFactory<T>() where T : IAggregateRoot
		{
			return (IAggregateFactory<T>)(object)GetAggregateFactory(typeof(T));
		}

		internal IAggregateFactoryBase GetAggregateFactory(Type t)
		{
			ConstructorInfo resultConstructor;
			// The registry lookup needs no lock because the dictionary is concurrent and no longer
			// changes after static initialization. An unregistered type returns null before any
			// cache work is done.
			if(!TypeList.TryGetValue(t, out resultConstructor))
			{
				return null;
			}

			// Without the lock, two threads asking for the same type could both miss the cache and
			// both construct a factory, and the second Add would throw ArgumentException for the
			// duplicate key.
			lock(_threadLock)
			{
				IAggregateFactoryBase factory;
				if (_factoryList.TryGetValue(t, out factory))
				{
					return factory;
				}

				// The stored constructor may be non-public, because registration searched
				// non-public constructors too. If the constructor throws, ConstructorInfo.Invoke
				// wraps the error in TargetInvocationException, nothing is cached, and the next
				// request for the type tries again.
				factory = (IAggregateFactoryBase)resultConstructor.Invoke(new object[] {ProductProfile});
				
				// Add rather than the indexer is fine here, because the TryGetValue above, under
				// the same lock, ensures the key is absent.
				_factoryList.Add(t, factory);
				return factory;
			}
		}

		/// <summary>
		/// Each line pairs an aggregate interface with the factory class for it. A new aggregate
		/// needs a line here whose factory has an instance constructor taking exactly one
		/// IProductProfile; otherwise static initialization fails. Listing the same interface twice
		/// also fails, so the order of lines only matters for which duplicate raises the error.
		/// </summary>
		private static void PopulateFactoryDictionary()
		{
			RegisterAggregateFactory(typeof(ISAPIAccount), typeof(AccountFactory));
			RegisterAggregateFactory(typeof(ISAPIAccountBalance), typeof(AccountBalanceFactory));
			RegisterAggregateFactory(typeof(ISAPIAccountBalanceForeign), typeof(AccountBalanceForeignFactory));
			RegisterAggregateFactory(typeof(ISAPICard), typeof(CardFactory));
			RegisterAggregateFactory(typeof(ISAPICardBalanceAndHistory), typeof(CardBalanceAndHistoryFactory));
			RegisterAggregateFactory(typeof(ISAPICardBalanceForeign), typeof(CardBalanceForeignFactory));
			RegisterAggregateFactory(typeof(ISAPIContactLog), typeof(ContactLogFactory));
			RegisterAggregateFactory(typeof(ISAPICardRegister), typeof(CardRegisterFactory));
			RegisterAggregateFactory(typeof(ISAPICashPaymentEvent), typeof(CashPaymentEventFactory));
			RegisterAggregateFactory(typeof(ISAPICashPaymentEventTemplate), typeof(CashPaymentEventTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPICashReceiptEvent), typeof(CashReceiptEventFactory));
			RegisterAggregateFactory(typeof(ISAPICashReceiptEventTemplate), typeof(CashReceiptEventTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPICategory), typeof(CategoryFactory));
			RegisterAggregateFactory(typeof(ISAPIComment), typeof(CommentFactory));
            RegisterAggregateFactory(typeof(ISAPILicence), typeof(LicenceFactory));
			RegisterAggregateFactory(typeof(ISAPIUnitOfMeasure), typeof(UnitOfMeasureFactory));

			RegisterAggregateFactory(typeof(ISAPICreateFromTemplateAction), typeof(CreateFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreateCashPaymentEventFromTemplateAction), typeof(CreateCashPaymentEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreateCashReceiptEventFromTemplateAction), typeof(CreateCashReceiptEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreateGeneralAccountingEventFromTemplateAction), typeof(CreateGeneralAccountingEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreatePurchaseEventFromTemplateAction), typeof(CreatePurchaseEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreatePurchaseOrderFromTemplateAction), typeof(CreatePurchaseOrderFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreatePurchaseQuoteFromTemplateAction), typeof(CreatePurchaseQuoteFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreateSaleEventFromTemplateAction), typeof(CreateSaleEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreateSaleOrderFromTemplateAction), typeof(CreateSaleOrderFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreateSaleQuoteFromTemplateAction), typeof(CreateSaleQuoteFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPICreateTransferMoneyFromTemplateAction), typeof(CreateTransferMoneyFromTemplateActionFactory));

			RegisterAggregateFactory(typeof(ISAPICurrency), typeof(CurrencyFactory));
			RegisterAggregateFactory(typeof(ISAPICustomField), typeof(CustomFieldFactory));
			RegisterAggregateFactory(typeof(ISAPICustomList), typeof(CustomListFactory));
			RegisterAggregateFactory(typeof(ISAPICustomListValue), typeof(CustomListValueFactory));
			RegisterAggregateFactory(typeof(ISAPICustomForm), typeof(CustomFormFactory));
			RegisterAggregateFactory(typeof(ISAPICustomReport), typeof(CustomReportFactory));
			
			RegisterAggregateFactory(typeof(ISAPIGeneralAccountingEvent), typeof(GeneralAccountingEventFactory));
			RegisterAggregateFactory(typeof(ISAPIGeneralAccountingEventTemplate), typeof(GeneralAccountingEventTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPIItem), typeof(ItemFactory));
			RegisterAggregateFactory(typeof(ISAPIInventoryPool), typeof(InventoryPoolFactory));
			RegisterAggregateFactory(typeof(ISAPIInventoryTransaction), typeof(InventoryTransactionFactory));
			RegisterAggregateFactory(typeof(ISAPIBuildItemEvent), typeof(BuildItemEventFactory));
			RegisterAggregateFactory(typeof(ISAPIInventoryAdjustmentEvent), typeof(InventoryAdjustmentEventFactory));
			RegisterAggregateFactory(typeof(ISAPIReceiveItemEvent), typeof(ReceiveItemEventFactory));
			RegisterAggregateFactory(typeof(ISAPIInventoryMoveEvent), typeof(InventoryMoveEventFactory));
			RegisterAggregateFactory(typeof(ISAPIJob), typeof(JobFactory));
			RegisterAggregateFactory(typeof(ISAPIJobBudget), typeof(JobBudgetFactory));
			RegisterAggregateFactory(typeof(ISAPIJournalTransaction), typeof(JournalTransactionFactory));
			RegisterAggregateFactory(typeof(ISAPILocation), typeof(LocationFactory));
			RegisterAggregateFactory(typeof(ISAPIPaymentMethod), typeof(PaymentMethodFactory));
			RegisterAggregateFactory(typeof(ISAPIPriceLevel), typeof(PriceLevelFactory));

			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction), typeof(PromptUserToCreateCashPaymentEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreateCashReceiptEventFromTemplateAction), typeof(PromptUserToCreateCashReceiptEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreateGeneralAccountingEventFromTemplateAction), typeof(PromptUserToCreateGeneralAccountingEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreatePurchaseEventFromTemplateAction), typeof(PromptUserToCreatePurchaseEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreatePurchaseOrderFromTemplateAction), typeof(PromptUserToCreatePurchaseOrderFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreatePurchaseQuoteFromTemplateAction), typeof(PromptUserToCreatePurchaseQuoteFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreateSaleEventFromTemplateAction), typeof(PromptUserToCreateSaleEventFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreateSaleOrderFromTemplateAction), typeof(PromptUserToCreateSaleOrderFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreateSaleQuoteFromTemplateAction), typeof(PromptUserToCreateSaleQuoteFromTemplateActionFactory));
			RegisterAggregateFactory(typeof(ISAPIPromptUserToCreateTransferMoneyFromTemplateAction), typeof(PromptUserToCreateTransferMoneyFromTemplateActionFactory));

			RegisterAggregateFactory(typeof(ISAPIPeriodicSchedule), typeof(PeriodicScheduleFactory));
			RegisterAggregateFactory(typeof(ISAPISubPeriodicSchedule), typeof(SubPeriodicScheduleFactory));
			RegisterAggregateFactory(typeof(ISAPISingleEventSchedule), typeof(SingleEventScheduleFactory));

			RegisterAggregateFactory(typeof(ISAPIPurchaseEvent), typeof(PurchaseEventFactory));
			RegisterAggregateFactory(typeof(ISAPIPurchaseEventTemplate), typeof(PurchaseEventTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPIPurchaseOrder), typeof(PurchaseOrderFactory));
			RegisterAggregateFactory(typeof(ISAPIPurchaseOrderTemplate), typeof(PurchaseOrderTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPIPurchaseQuote), typeof(PurchaseQuoteFactory));
			RegisterAggregateFactory(typeof(ISAPIPurchaseQuoteTemplate), typeof(PurchaseQuoteTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPIReferralSource), typeof(ReferralSourceFactory));
			RegisterAggregateFactory(typeof(ISAPISaleEvent), typeof(SaleEventFactory));
			RegisterAggregateFactory(typeof(ISAPISaleEventTemplate), typeof(SaleEventTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPISaleOrder), typeof(SaleOrderFactory));
			RegisterAggregateFactory(typeof(ISAPISaleOrderTemplate), typeof(SaleOrderTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPISaleQuote), typeof(SaleQuoteFactory));
			RegisterAggregateFactory(typeof(ISAPISaleQuoteTemplate), typeof(SaleQuoteTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPIShippingMethod), typeof(ShippingMethodFactory));
			RegisterAggregateFactory(typeof(ISAPITag), typeof(TagFactory));
			// Where no dedicated factory subclass exists, the closed generic base factory is
			// registered directly with the entity type. It must itself offer the single
			// IProductProfile constructor that RegisterAggregateFactory looks for.
			RegisterAggregateFactory(typeof(ISAPITaxTableData), typeof(AggregateFactory<ISAPITaxTableData, Entities.TaxTableData>));
			RegisterAggregateFactory(typeof(ISAPITaxCode), typeof(TaxCodeFactory));
			RegisterAggregateFactory(typeof(ISAPIUser), typeof(UserFactory));
			RegisterAggregateFactory(typeof(ISAPIUserAudit), typeof(UserAuditFactory));
			RegisterAggregateFactory(typeof(ISAPIRole), typeof(RoleFactory));
			RegisterAggregateFactory(typeof(ISAPISequenceNumber), typeof(SequenceNumberFactory));
			RegisterAggregateFactory(typeof(ISAPIIdentifierSequence), typeof(IdentifierSequenceFactory));
			RegisterAggregateFactory(typeof(ISAPIAccountIdentifierSequence), typeof(AccountIdentifierSequenceFactory));
			RegisterAggregateFactory(typeof(ISAPIReceivePaymentEvent), typeof(ReceivePaymentEventFactory));
			RegisterAggregateFactory(typeof(ISAPIPayRefundEvent), typeof(PayRefundEventFactory));
			RegisterAggregateFactory(typeof(ISAPISettleSaleReturnEvent), typeof(SettleSaleReturnEventFactory));
			RegisterAggregateFactory(typeof(ISAPIReceiveRefundEvent), typeof(ReceiveRefundEventFactory));
			RegisterAggregateFactory(typeof(ISAPIPayBillEvent), typeof(PayBillEventFactory));
			RegisterAggregateFactory(typeof(ISAPISettlePurchaseReturnEvent), typeof(SettlePurchaseReturnEventFactory));
			RegisterAggregateFactory(typeof(ISAPIBASLinkOptions), typeof(BASLinkOptionsFactory));
			RegisterAggregateFactory(typeof(ISAPINZGSTReturnOptions), typeof(NZGSTReturnOptionsFactory));
			

			#region " Payroll "
			RegisterAggregateFactory(typeof(ISAPIWagesPayrollCategory), typeof(WagesPayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPIDeductionPayrollCategory), typeof(DeductionPayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPIEntitlementPayrollCategory), typeof(EntitlementPayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPIExpensePayrollCategory), typeof(ExpensePayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPIPayRun), typeof(PayRunFactory));
			RegisterAggregateFactory(typeof(ISAPIEmployeePayrollDetails), typeof(EmployeePayrollDetailsFactory));
			RegisterAggregateFactory(typeof(ISAPIEmployeePaymentTemplate), typeof(EmployeePaymentTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPIEmployeePaymentEvent), typeof(EmployeePaymentEventFactory));
			RegisterAggregateFactory(typeof(ISAPITaxPayrollCategory), typeof(TaxPayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPITaxTable), typeof(TaxTableFactory));
            RegisterAggregateFactory(typeof(ISAPIEmploymentClassification), typeof(EmploymentClassificationFactory));
            RegisterAggregateFactory(typeof(ISAPIEmployeePayrollHistory), typeof(EmployeePayrollHistoryFactory));
			RegisterAggregateFactory(typeof(ISAPISuperannuationFund), typeof(SuperannuationFundFactory));
			RegisterAggregateFactory(typeof(ISAPIStatePayrollTax), typeof(StatePayrollTaxFactory));
			RegisterAggregateFactory(typeof(ISAPIElectronicReportingSpecification), typeof(ElectronicReportingSpecificationFactory));
            RegisterAggregateFactory(typeof(ISAPIElectronicReportingSpecificationDataTemplate), typeof(ElectronicReportingSpecificationDataTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPIPaymentSummarySession), typeof(PaymentSummarySessionFactory));
			RegisterAggregateFactory(typeof(ISAPISuperannuationDeductionAfterTaxPayrollCategory), typeof(SuperannuationDeductionAfterTaxPayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPISuperannuationDeductionBeforeTaxPayrollCategory), typeof(SuperannuationDeductionBeforeTaxPayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPISuperannuationExpensePayrollCategory), typeof(SuperannuationExpensePayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPIHourlyGroupPayrollCategory), typeof(HourlyGroupPayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPIWagesGroupPayrollCategory), typeof(WagesGroupPayrollCategoryFactory));
			RegisterAggregateFactory(typeof(ISAPIEmployeePaymentSummary), typeof(EmployeePaymentSummaryFactory));
			#endregion

			RegisterAggregateFactory(typeof(ISAPITransferMoneyEventTemplate), typeof(TransferMoneyTemplateFactory));
			RegisterAggregateFactory(typeof(ISAPIUserPreferences), typeof(UserPreferencesFactory));
			RegisterAggregateFactory(typeof(ISAPICompanyPreferences), typeof(CompanyPreferencesFactory));
			// Same closed-generic registration pattern as the tax table data entry above.
			RegisterAggregateFactory(typeof(ISAPICompanySettings), typeof(AggregateFactory<ISAPICompanySettings, Entities.CompanySettings>));
			RegisterAggregateFactory(typeof(ISAPIAuditHistory), typeof(AuditHistoryFactory));

			#region " Time Billing "
			RegisterAggregateFactory(typeof(ISAPIActivity), typeof(ActivityFactory));
			RegisterAggregateFactory(typeof(ISAPIActivitySlip), typeof(ActivitySlipFactory));
			RegisterAggregateFactory(typeof(ISAPIActivityTransaction), typeof(ActivityTransactionFactory));
			RegisterAggregateFactory(typeof(ISAPIActivitySlipTransaction), typeof(ActivitySlipTransactionFactory));
			RegisterAggregateFactory(typeof(ISAPITimeBillingTaskRegisters), typeof(TimeBillingTaskRegistersFactory));
			RegisterAggregateFactory(typeof(ISAPIItemActivity), typeof(ItemActivityFactory));
			#endregion

			RegisterAggregateFactory(typeof(ISAPIPayrollSettings), typeof(PayrollSettingsFactory));
			RegisterAggregateFactory(typeof(ISAPITimesheetEntry), typeof(TimesheetEntryFactory));
			RegisterAggregateFactory(typeof(ISAPITimeSheetEntryTransaction), typeof(TimeSheetEntryTransactionFactory));
			RegisterAggregateFactory(typeof(ISAPIEmployeePayrollCategoryRegisters), typeof(EmployeePayrollCategoryRegistersFactory));
			RegisterAggregateFactory(typeof(ISAPIAccountRegister), typeof(AccountRegisterFactory));
			RegisterAggregateFactory(typeof(ISAPIJobRegister), typeof(JobRegisterFactory));
			RegisterAggregateFactory(typeof(ISAPIJobCache), typeof(JobCacheFactory));
			RegisterAggregateFactory(typeof(ISAPICategoryRegister), typeof(CategoryRegisterFactory));
			RegisterAggregateFactory(typeof(ISAPICategoryCache), typeof(CategoryCacheFactory));
			RegisterAggregateFactory(typeof(ISAPIItemRegister), typeof(ItemRegisterFactory));
			RegisterAggregateFactory(typeof(ISAPIJobBalance), typeof(JobBalanceFactory));
			RegisterAggregateFactory(typeof(ISAPICategoryBalance), typeof(CategoryBalanceFactory));
			RegisterAggregateFactory(typeof(ISAPIIBoxSuperannuationFund), typeof(IBoxSuperannuationFundFactory));
			RegisterAggregateFactory(typeof(ISAPIPaySuperannuationEvent), typeof(PaySuperannuationEventFactory));
			RegisterAggregateFactory(typeof(ISAPIPayLiabilityEvent), typeof(PayLiabilityEventFactory));
			RegisterAggregateFactory(typeof(ISAPICalendarEvent), typeof(CalendarEventFactory));
			RegisterAggregateFactory(typeof(ISAPICalendarDay), typeof(CalendarDayFactory));
			RegisterAggregateFactory(typeof(ISAPITransferMoneyEvent), typeof(TransferMoneyEventFactory));
			RegisterAggregateFactory(typeof(ISAPICompanyProperty), typeof(CompanyPropertyFactory));
			RegisterAggregateFactory(typeof(ISAPIUserProperty), typeof(UserPropertyFactory));
			RegisterAggregateFactory(typeof(ISAPIAccountBudget), typeof(AccountBudgetFactory));
			RegisterAggregateFactory(typeof(ISAPIReportBatch), typeof(ReportBatchFactory));
			RegisterAggregateFactory(typeof(ISAPISavedSelectedItem), typeof(SavedSelectedItemFactory));
			RegisterAggregateFactory(typeof(ISAPIBankFeedJournalLine), typeof(BankFeedJournalLineFactory));
			// Closed generic base factory again, so the same constructor requirement applies to
			// AggregateFactory with these type arguments.
			RegisterAggregateFactory(typeof(ISAPIBankFeedTransaction), typeof(AggregateFactory<ISAPIBankFeedTransaction, Entities.BankFeedTransaction>));
			RegisterAggregateFactory(typeof(ISAPIFormTemplateSettings), typeof(FormTemplateSettingsFactory));
			RegisterAggregateFactory(typeof(ISAPIFormPaymentSettings), typeof(FormPaymentSettingsFactory));
			RegisterAggregateFactory(typeof(ISAPIBusinessEventLifeTimeEvent), typeof(BusinessEventLifeTimeEventFactory));
			RegisterAggregateFactory(typeof(ISAPIDraftEntity), typeof(DraftEntityFactory));
			RegisterAggregateFactory(typeof(ISAPIDraftSaleEvent), typeof(AggregateFactory<ISAPIDraftSaleEvent, Entities.DraftSaleEvent>));
		}

		/// <summary>
		/// Validates and records one interface-to-factory mapping. It rejects a repeated interface
		/// and stores the first instance constructor whose only parameter is IProductProfile.
		/// </summary>
		private static void RegisterAggregateFactory(Type type, Type factoryType)
		{
			// Prevents a later line from silently replacing an earlier mapping. The duplicate
			// raises an exception during static initialization instead.
			if (TypeList.ContainsKey(type))
			{
				throw new HuxleyApplicationException(ExceptionCodes.COULD_NOT_REGISTER_TYPE);
			}
			
			// Instance plus both visibility flags returns public, internal, protected and private
			// instance constructors, but not the static constructor. For example, CommentFactory
			// has a static constructor and a public one taking IProductProfile, and only the
			// latter is returned here.
			var constructors = factoryType.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

			foreach(var constructor in constructors)
			{
				var parameters = constructor.GetParameters();
				// The parameter type must be exactly IProductProfile. A constructor with a second,
				// optional parameter, or one whose parameter is a type implementing
				// IProductProfile, does not match. Tracing CommentFactory: its one parameter,
				// profile, has type IProductProfile, so Length is 1, the comparison holds, and
				// that constructor is stored.
				if (parameters.Length == 1 && parameters[0].ParameterType == typeof (IProductProfile))
				{
					// The first matching constructor wins. Since the duplicate check above already
					// ran, this indexer write adds a new entry rather than overwriting one.
					TypeList[type] = constructor;
					return;
				}
			}

			// Reached only when no constructor matched. The message includes the factory type so
			// the failing registration line can be found.
			throw new HuxleyApplicationException(ExceptionCodes.FACTORYFACTORY_CONSTRUCTOR_NOT_FOUND, "Failed to find correct constructor for type : " + factoryType);
			
		}
	}
}

/*
 * Maps each aggregate-root interface type to the repository class that serves it, and builds each
 * repository only when it is first asked for. The constructor fills a dictionary from a fixed
 * table of interface/repository pairs. For each pair, reflection finds a constructor taking one
 * IProductProfile, and a deferred factory around it is stored in a RepositoryInstance. Lookups go
 * through GetRepository, which runs that factory on first use and returns the same object
 * afterwards for that factory instance. ProcessAspect builds a new factory and runs an operation
 * on every repository that implements a given aspect interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Entities.ProfitSplit;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Registry and lazy builder of repositories, keyed by the interface type of the aggregate each
    /// one serves. Repositories built by one RepositoryFactory are kept for that factory's lifetime
    /// and are not shared with other factory instances.
    /// </summary>
    public class RepositoryFactory : IRepositoryFactory
    {
        /// <summary>
        /// Registration happens here, so the table is complete as soon as the object exists. No
        /// repository object is created yet; each one is built on first lookup with this same
        /// profile.
        /// </summary>
        public RepositoryFactory(IProductProfile profile)
        {
            // Any duplicate key or repository type without a suitable constructor throws from this
            // call, so the factory itself fails to construct rather than failing later on lookup.
            RegisterAllRepositories(profile);
        }

        /// <summary>
        /// Casting null to an interface yields null, so an unregistered T returns null. If a
        /// registered repository does not implement IRepository&lt;T&gt; for that key, the cast
        /// throws InvalidCastException at this point.
        /// </summary>
        public IRepository<T> GetRepository<T>() where T : IAggregateRoot => (IRepository<T>) GetRepository(typeof(T));
        /// <summary>
        /// Exposes the dictionary's live key collection, so it lists exactly the interface types
        /// registered in RegisterAllRepositories.
        /// </summary>
        public IEnumerable<Type> SupportedTypes => _repositoryCache.Keys;
        /// <summary>
        /// Each registered type is passed through GetRepository, so resolving this sequence builds
        /// every repository that has not yet been created, not just the ones a caller goes on to
        /// use.
        /// </summary>
        public IEnumerable<IRepositoryBase> Repositories => SupportedTypes.Map(GetRepository);

        /// <summary>
        /// Holds a deferred constructor and the object it produced, so that a repository is created
        /// at most once per entry under the normal single-caller path.
        /// </summary>
        class RepositoryInstance
        {
            public RepositoryInstance(Func<IRepositoryBase> constructor)
            {
                // Left null on purpose; the first read of Instance is what triggers construction.
                _instance = null;
                _constructor = constructor;
            }

            /// <summary>
            /// On the first read the constructor delegate runs and its result is stored, and later
            /// reads return the stored object. If the delegate returned null, the ?? would run it
            /// again on the next read, because null is treated as not yet built.
            /// </summary>
            public IRepositoryBase Instance => _instance ?? (_instance = _constructor());
            private IRepositoryBase _instance;
            private readonly Func<IRepositoryBase> _constructor;
        }

        /// <summary>
        /// Non-generic lookup used by both GetRepository&lt;T&gt; and Repositories. When the lookup
        /// yields no entry, the ?. returns null instead of throwing, so callers must expect null
        /// for types never registered.
        /// </summary>
        internal IRepositoryBase GetRepository(Type repositoryType)
        {
            var item = _repositoryCache.GetValueElseDefault(repositoryType);
            return item?.Instance;
        }

        /// <summary>
        /// Registers one pair: type is the dictionary key the callers look up, repositoryType is
        /// the concrete class that will be instantiated for it.
        /// </summary>
        private void RegisterRepository(IProductProfile profile, Type type, Type repositoryType)
        {
            // Each key may be registered only once; a second registration throws rather than
            // silently replacing the first entry.
            if (_repositoryCache.ContainsKey(type))
                throw new HuxleyApplicationException(ExceptionCodes.InvalidParameters, $"Attempt to register duplicate repository type : {type}");
            // Instance constructors of any visibility are considered, so a repository may keep its
            // profile constructor non-public and still be created here.
            var ctors = repositoryType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var ctor in ctors)
            {
                var parameters = ctor.GetParameters();
                // The parameter type must be exactly IProductProfile; a constructor taking a
                // derived or base type does not match, and a constructor with extra parameters
                // (even optional ones) is skipped.
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(IProductProfile))
                {
                    // The lambda captures this ctor and profile, so nothing is invoked now.
                    // ConstructorInfo.Invoke wraps exceptions thrown inside the constructor in
                    // TargetInvocationException, and a class not implementing IRepositoryBase only
                    // fails on the cast when first used.
                    _repositoryCache[type] = new RepositoryInstance(() => (IRepositoryBase) ctor.Invoke(new[] {profile}));
                    // The first matching constructor wins; the order GetConstructors returns them
                    // in is not specified, though at most one can have this exact signature.
                    return;
                }
            }
            // Reached only when no constructor of the form (IProductProfile) exists, which aborts
            // the factory's construction.
            throw new HuxleyApplicationException(ExceptionCodes.InvalidOperation,
                $"Failed to find correct constructor for type : {repositoryType}");
        }

        /// <summary>
        /// Fixed table of every supported aggregate type. Every factory instance registers the same
        /// pairs with its own profile. To support a new aggregate, add a line here whose repository
        /// class has a constructor taking only IProductProfile; without it GetRepository returns
        /// null for that type.
        /// </summary>
        private void RegisterAllRepositories(IProductProfile profile)
        {
            RegisterRepository(profile, typeof(IProfitSplit), typeof(ProfitSplitRepository));
            RegisterRepository(profile, typeof(ISAPIAccount), typeof(AccountRepository));
            RegisterRepository(profile, typeof(ISAPIAccountBalance), typeof(AccountBalanceRepository));
            RegisterRepository(profile, typeof(ISAPIAccountBalanceForeign), typeof(AccountBalanceForeignRepository));
            RegisterRepository(profile, typeof(ISAPIBuildItemEvent), typeof(BuildItemEventRepository));
            RegisterRepository(profile, typeof(ISAPIBusinessEvent), typeof(BusinessEventRepository));
            RegisterRepository(profile, typeof(ISAPIBusinessEventLifeTimeEvent),
                typeof(BusinessEventLifeTimeEventRepository));
            RegisterRepository(profile, typeof(ISAPICard), typeof(CardRepository));
            RegisterRepository(profile, typeof(ISAPICardBalanceAndHistory), typeof(CardBalanceAndHistoryRepository));
            RegisterRepository(profile, typeof(ISAPICardBalanceForeign), typeof(CardBalanceForeignRepository));
            RegisterRepository(profile, typeof(ISAPIContactLog), typeof(ContactLogRepository));
            RegisterRepository(profile, typeof(ISAPICardRegister), typeof(CardRegisterRepository));
            RegisterRepository(profile, typeof(ISAPICashPaymentEvent), typeof(CashPaymentEventRepository));
            RegisterRepository(profile, typeof(ISAPICashPaymentEventTemplate), typeof(CashPaymentEventTemplateRepository));
            RegisterRepository(profile, typeof(ISAPICashReceiptEvent), typeof(CashReceiptEventRepository));
            RegisterRepository(profile, typeof(ISAPICashReceiptEventTemplate), typeof(CashReceiptEventTemplateRepository));
            RegisterRepository(profile, typeof(ISAPICategory), typeof(CategoryRepository));
            RegisterRepository(profile, typeof(ISAPIComment), typeof(CommentRepository));
            RegisterRepository(profile, typeof(ISAPICompany), typeof(CompanyRepository));
            RegisterRepository(profile, typeof(ISAPILicence), typeof(LicenceRepository));
            RegisterRepository(profile, typeof(ISAPIUnitOfMeasure), typeof(UnitOfMeasureRepository));
            // The general template-action key and each specific CreateXFromTemplateAction key
            // below are separate dictionary entries, so each lookup gets its own repository object
            // even when the entities are related.
            RegisterRepository(profile, typeof(ISAPICreateFromTemplateAction), typeof(CreateFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreateCashPaymentEventFromTemplateAction),
                typeof(CreateCashPaymentEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreateCashReceiptEventFromTemplateAction),
                typeof(CreateCashReceiptEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreateGeneralAccountingEventFromTemplateAction),
                typeof(CreateGeneralAccountingEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreatePurchaseEventFromTemplateAction),
                typeof(CreatePurchaseEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreatePurchaseOrderFromTemplateAction),
                typeof(CreatePurchaseOrderFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreatePurchaseQuoteFromTemplateAction),
                typeof(CreatePurchaseQuoteFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreateSaleEventFromTemplateAction),
                typeof(CreateSaleEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreateSaleOrderFromTemplateAction),
                typeof(CreateSaleOrderFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreateSaleQuoteFromTemplateAction),
                typeof(CreateSaleQuoteFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICreateTransferMoneyFromTemplateAction),
                typeof(CreateTransferMoneyFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPICurrency), typeof(CurrencyRepository));
            RegisterRepository(profile, typeof(ISAPICustomField), typeof(CustomFieldRepository));
            RegisterRepository(profile, typeof(ISAPICustomList), typeof(CustomListRepository));
            RegisterRepository(profile, typeof(ISAPICustomListValue), typeof(CustomListValueRepository));
            RegisterRepository(profile, typeof(ISAPICustomForm), typeof(CustomFormRepository));
            RegisterRepository(profile, typeof(ISAPICustomReport), typeof(CustomReportRepository));
            RegisterRepository(profile, typeof(ISAPIGeneralAccountingEvent), typeof(GeneralAccountingEventRepository));
            RegisterRepository(profile, typeof(ISAPIGeneralAccountingEventTemplate),
                typeof(GeneralAccountingEventTemplateRepository));
            RegisterRepository(profile, typeof(ISAPIInventoryAdjustmentEvent), typeof(InventoryAdjustmentEventRepository));
            RegisterRepository(profile, typeof(ISAPIInventoryMoveEvent), typeof(InventoryMoveEventRepository));
            RegisterRepository(profile, typeof(ISAPIInventoryPool), typeof(InventoryPoolRepository));
            RegisterRepository(profile, typeof(ISAPIInventoryTransaction), typeof(InventoryTransactionRepository));
            RegisterRepository(profile, typeof(ISAPIItem), typeof(ItemRepository));
            RegisterRepository(profile, typeof(ISAPIJob), typeof(JobRepository));
            RegisterRepository(profile, typeof(ISAPIJobBudget), typeof(JobBudgetRepository));
            RegisterRepository(profile, typeof(ISAPIJournalTransaction), typeof(JournalTransactionRepository));
            RegisterRepository(profile, typeof(ISAPILocation), typeof(LocationRepository));
            RegisterRepository(profile, typeof(ISAPIPaymentMethod), typeof(PaymentMethodRepository));
            RegisterRepository(profile, typeof(ISAPIPriceLevel), typeof(PriceLevelRepository));
            // The PromptUserTo… action keys follow the same one-entry-per-interface pattern as the
            // Create… actions above; looking up one never yields the repository of another.
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreateCashPaymentEventFromTemplateAction),
                typeof(PromptUserToCreateCashPaymentEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreateCashReceiptEventFromTemplateAction),
                typeof(PromptUserToCreateCashReceiptEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreateGeneralAccountingEventFromTemplateAction),
                typeof(PromptUserToCreateGeneralAccountingEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreatePurchaseEventFromTemplateAction),
                typeof(PromptUserToCreatePurchaseEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreatePurchaseOrderFromTemplateAction),
                typeof(PromptUserToCreatePurchaseOrderFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreatePurchaseQuoteFromTemplateAction),
                typeof(PromptUserToCreatePurchaseQuoteFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreateSaleEventFromTemplateAction),
                typeof(PromptUserToCreateSaleEventFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreateSaleOrderFromTemplateAction),
                typeof(PromptUserToCreateSaleOrderFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreateSaleQuoteFromTemplateAction),
                typeof(PromptUserToCreateSaleQuoteFromTemplateActionRepository));
            RegisterRepository(profile, typeof(ISAPIPromptUserToCreateTransferMoneyFromTemplateAction),
                typeof(PromptUserToCreateTransferMoneyFromTemplateActionRepository));
            // Registered with a closed generic repository type; GetConstructors on the closed type
            // returns constructors with the type argument already substituted, so the same
            // (IProductProfile) match applies.
            RegisterRepository(profile, typeof(ISAPIAction), typeof(ActionRepository<ISAPIAction>));
            // The ISAPISchedule key and the three specific schedule keys that follow each get
            // their own repository entry, so asking for ISAPISchedule never returns the periodic,
            // sub-periodic or single-event repository.
            RegisterRepository(profile, typeof(ISAPISchedule), typeof(ScheduleRepository<ISAPISchedule>));
            RegisterRepository(profile, typeof(ISAPIPeriodicSchedule), typeof(PeriodicScheduleRepository));
            RegisterRepository(profile, typeof(ISAPISubPeriodicSchedule), typeof(SubPeriodicScheduleRepository));
            RegisterRepository(profile, typeof(ISAPISingleEventSchedule), typeof(SingleEventScheduleRepository));
            RegisterRepository(profile, typeof(ISAPIPurchaseEvent), typeof(PurchaseEventRepository));
            RegisterRepository(profile, typeof(ISAPIPurchaseEventTemplate), typeof(PurchaseEventTemplateRepository));
            RegisterRepository(profile, typeof(ISAPIPurchaseOrder), typeof(PurchaseOrderRepository));
            RegisterRepository(profile, typeof(ISAPIPurchaseOrderTemplate), typeof(PurchaseOrderTemplateRepository));
            RegisterRepository(profile, typeof(ISAPIReceiveItemEvent), typeof(ReceiveItemEventRepository));
            RegisterRepository(profile, typeof(ISAPIReferralSource), typeof(ReferralSourceRepository));
            RegisterRepository(profile, typeof(ISAPISaleEvent), typeof(SaleEventRepository));
            RegisterRepository(profile, typeof(ISAPISaleEventTemplate), typeof(SaleEventTemplateRepository));
            RegisterRepository(profile, typeof(ISAPISaleOrder), typeof(SaleOrderRepository));
            RegisterRepository(profile, typeof(ISAPISaleOrderTemplate), typeof(SaleOrderTemplateRepository));
            RegisterRepository(profile, typeof(ISAPISaleQuote), typeof(SaleQuoteRepository));
            RegisterRepository(profile, typeof(ISAPISaleQuoteTemplate), typeof(SaleQuoteTemplateRepository));
            RegisterRepository(profile, typeof(ISAPIPurchaseQuote), typeof(PurchaseQuoteRepository));
            RegisterRepository(profile, typeof(ISAPIPurchaseQuoteTemplate), typeof(PurchaseQuoteTemplateRepository));
            RegisterRepository(profile, typeof(ISAPIShippingMethod), typeof(ShippingMethodRepository));
            RegisterRepository(profile, typeof(ISAPITag), typeof(TagRepository));
            RegisterRepository(profile, typeof(ISAPITaxCode), typeof(TaxCodeRepository));
            RegisterRepository(profile, typeof(ISAPIUser), typeof(UserRepository));
            RegisterRepository(profile, typeof(ISAPIRole), typeof(RoleRepository));
            RegisterRepository(profile, typeof(ISAPISequenceNumber), typeof(SequenceNumberRepository));
            RegisterRepository(profile, typeof(ISAPIIdentifierSequence), typeof(IdentifierSequenceRepository));
            RegisterRepository(profile, typeof(ISAPIAccountIdentifierSequence), typeof(AccountIdentifierSequenceRepository));
            RegisterRepository(profile, typeof(ISAPIReceivePaymentEvent), typeof(ReceivePaymentEventRepository));
            RegisterRepository(profile, typeof(ISAPIPayRefundEvent), typeof(PayRefundEventRepository));
            RegisterRepository(profile, typeof(ISAPISettleSaleReturnEvent), typeof(SettleSaleReturnEventRepository));
            RegisterRepository(profile, typeof(ISAPIReceiveRefundEvent), typeof(ReceiveRefundEventRepository));
            RegisterRepository(profile, typeof(ISAPIPayBillEvent), typeof(PayBillEventRepository));
            RegisterRepository(profile, typeof(ISAPISettlePurchaseReturnEvent), typeof(SettlePurchaseReturnEventRepository));
            // Payroll category keys each map to a separate repository class; a request for one
            // category kind does not fall back to another.
            RegisterRepository(profile, typeof(ISAPIWagesPayrollCategory), typeof(WagesPayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPIDeductionPayrollCategory), typeof(DeductionPayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPIEntitlementPayrollCategory), typeof(EntitlementPayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPIExpensePayrollCategory), typeof(ExpensePayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPIPayRun), typeof(PayRunRepository));
            RegisterRepository(profile, typeof(ISAPIPayRunTimesheetSelection), typeof(PayRunTimesheetSelectionRepository));
            RegisterRepository(profile, typeof(ISAPIEmployeePayrollDetails), typeof(EmployeePayrollDetailsRepository));
            RegisterRepository(profile, typeof(ISAPIEmployeePaymentTemplate), typeof(EmployeePaymentTemplateRepository));
            RegisterRepository(profile, typeof(ISAPIEmployeePaymentEvent), typeof(EmployeePaymentEventRepository));
            RegisterRepository(profile, typeof(ISAPITaxPayrollCategory), typeof(TaxPayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPITaxTable), typeof(TaxTableRepository));
            RegisterRepository(profile, typeof(ISAPITaxTableData), typeof(TaxTableDataRepository));
            RegisterRepository(profile, typeof(ISAPIEmploymentClassification), typeof(EmploymentClassificationRepository));
            RegisterRepository(profile, typeof(ISAPIEmployeePayrollHistory), typeof(EmployeePayrollHistoryRepository));
            RegisterRepository(profile, typeof(ISAPISuperannuationFund), typeof(SuperannuationFundRepository));
            RegisterRepository(profile, typeof(ISAPIStatePayrollTax), typeof(StatePayrollTaxRepository));
            RegisterRepository(profile, typeof(ISAPIElectronicReportingSpecification),
                typeof(ElectronicReportingSpecificationRepository));
            RegisterRepository(profile, typeof(ISAPIElectronicReportingSpecificationDataTemplate),
                typeof(ElectronicReportingSpecificationDataTemplateRepository));
            RegisterRepository(profile, typeof(ISAPIPaymentSummarySession), typeof(PaymentSummarySessionRepository));
            RegisterRepository(profile, typeof(ISAPISuperannuationDeductionBeforeTaxPayrollCategory),
                typeof(SuperannuationDeductionBeforeTaxPayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPISuperannuationDeductionAfterTaxPayrollCategory),
                typeof(SuperannuationDeductionAfterTaxPayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPISuperannuationExpensePayrollCategory),
                typeof(SuperannuationExpensePayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPIHourlyGroupPayrollCategory),
                typeof(HourlyGroupPayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPIWagesGroupPayrollCategory),
                typeof(WagesGroupPayrollCategoryRepository));
            RegisterRepository(profile, typeof(ISAPIEmployeePaymentSummary), typeof(EmployeePaymentSummaryRepository));
            RegisterRepository(profile, typeof(ISAPIIBoxSuperannuationFund), typeof(IBoxSuperannuationFundRepository));
            RegisterRepository(profile, typeof(ISAPIPaySuperannuationEvent), typeof(PaySuperannuationEventRepository));
            RegisterRepository(profile, typeof(ISAPIPayLiabilityEvent), typeof(PayLiabilityEventRepository));
            RegisterRepository(profile, typeof(ISAPITransferMoneyEventTemplate), typeof(TransferMoneyTemplateRepository));
            RegisterRepository(profile, typeof(ISAPIUserPreferences), typeof(UserPreferencesRepository));
            RegisterRepository(profile, typeof(ISAPICompanyPreferences), typeof(CompanyPreferencesRepository));
            RegisterRepository(profile, typeof(ISAPICompanySettings), typeof(CompanySettingsRepository));
            RegisterRepository(profile, typeof(ISAPIActivity), typeof(ActivityRepository));
            RegisterRepository(profile, typeof(ISAPIActivitySlip), typeof(ActivitySlipRepository));
            RegisterRepository(profile, typeof(ISAPIActivityTransaction), typeof(ActivityTransactionRepository));
            RegisterRepository(profile, typeof(ISAPIActivitySlipTransaction), typeof(ActivitySlipTransactionRepository));
            RegisterRepository(profile, typeof(ISAPIItemActivity), typeof(ItemActivityRepository));
            RegisterRepository(profile, typeof(ISAPITimeBillingTaskRegisters), typeof(TimeBillingTaskRegistersRepository));
            RegisterRepository(profile, typeof(ISAPITimesheetEntry), typeof(TimesheetEntryRepository));
            RegisterRepository(profile, typeof(ISAPITimeSheetEntryTransaction), typeof(TimeSheetEntryTransactionRepository));
            RegisterRepository(profile, typeof(ISAPIPayrollSettings), typeof(PayrollSettingsRepository));
            RegisterRepository(profile, typeof(ISAPIEmployeePayrollCategoryRegisters), typeof(EmployeePayrollCategoryRegistersRepository));
            RegisterRepository(profile, typeof(ISAPIAccountRegister), typeof(AccountRegisterRepository));
            RegisterRepository(profile, typeof(ISAPIAccountBudget), typeof(AccountBudgetRepository));
            RegisterRepository(profile, typeof(ISAPIJobRegister), typeof(JobRegisterRepository));
            RegisterRepository(profile, typeof(ISAPIJobCache), typeof(JobCacheRepository));
            RegisterRepository(profile, typeof(ISAPIJobBalance), typeof(JobBalanceRepository));
            RegisterRepository(profile, typeof(ISAPICategoryRegister), typeof(CategoryRegisterRepository));
            RegisterRepository(profile, typeof(ISAPICategoryCache), typeof(CategoryCacheRepository));
            RegisterRepository(profile, typeof(ISAPICategoryBalance), typeof(CategoryBalanceRepository));
            RegisterRepository(profile, typeof(ISAPIItemRegister), typeof(ItemRegisterRepository));
            RegisterRepository(profile, typeof(ISAPICalendarEvent), typeof(CalendarEventRepository));
            RegisterRepository(profile, typeof(ISAPICalendarDay), typeof(CalendarDayRepository));
            RegisterRepository(profile, typeof(ISAPICompanyProperty), typeof(CompanyPropertyRepository));
            RegisterRepository(profile, typeof(ISAPIUserProperty), typeof(UserPropertyRepository));
            RegisterRepository(profile, typeof(ISAPITransferMoneyEvent), typeof(TransferMoneyEventRepository));
            RegisterRepository(profile, typeof(ISAPIReportBatch), typeof(ReportBatchRepository));
            RegisterRepository(profile, typeof(ISAPIUserData), typeof(UserDataRepository));
            RegisterRepository(profile, typeof(ISAPIUserAudit), typeof(UserAuditRepository));
            RegisterRepository(profile, typeof(ISAPISavedSelectedItem), typeof(SelectedItemStoreRepository));
            RegisterRepository(profile, typeof(ISAPIBankFeedJournalLine), typeof(BankFeedJournalLineRepository));
            RegisterRepository(profile, typeof(ISAPIBankFeedTransaction), typeof(BankFeedTransactionRepository));
            RegisterRepository(profile, typeof(ISAPIFormTemplateSettings), typeof(FormTemplateSettingsRepository));
            RegisterRepository(profile, typeof(ISAPICompanyImages), typeof(CompanyImagesRepository));
            RegisterRepository(profile, typeof(ISAPIFormPaymentSettings), typeof(FormPaymentSettingsRepository));
            RegisterRepository(profile, typeof(ISAPIAuditHistory), typeof(AuditHistoryRepository));
            RegisterRepository(profile, typeof(ISAPIDraftEntity), typeof(DraftEntityRepository));
            // Keys must stay unique across this whole list; repeating any interface type here
            // makes the constructor throw from RegisterRepository.
            RegisterRepository(profile, typeof(ISAPIDraftSaleEvent), typeof(DraftSaleEventRepository));
        }

        /// <summary>
        /// Filled only during construction and only read afterwards. Keys are the aggregate
        /// interface types; values hold the deferred constructor and, once built, the repository.
        /// </summary>
        private readonly Dictionary<Type, RepositoryInstance> _repositoryCache = new Dictionary<Type, RepositoryInstance>();
        
        /// <summary>
        /// Runs operation once for each registered repository that implements TAspect, passing the
        /// same unitOfWork and args array to every call. A new factory is built per call, so the
        /// repositories used here are fresh objects, not the ones held by any other factory.
        /// </summary>
        public static void ProcessAspect<TAspect>(IProductProfile profile, IUnitOfWork unitOfWork, Action<TAspect, IUnitOfWork, object[]> operation, params object[] args) where TAspect: class,IAspect
        {
            var repoFactory = new RepositoryFactory(profile);
            // Enumerating Repositories builds every registered repository, including those that do
            // not implement TAspect; OfType then keeps only those that do. For example, if three
            // registered repositories implement TAspect, operation runs three times.
            foreach (var repo in repoFactory.Repositories.OfType<TAspect>())
            {
                // The same args array is handed to every call, so any change an operation makes to
                // its elements is seen by the operations that run after it.
                operation(repo, unitOfWork, args);
            }
        }
    }
}

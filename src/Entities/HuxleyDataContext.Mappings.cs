/*
 * Configures an EF Core model in two passes over the same ModelBuilder, keeping no other state.
 * RegisterPropertyFieldMappings binds each property or navigation to a private instance field
 * named with a leading underscore, looked up along the class hierarchy, and makes EF Core reach
 * the member only through that field. RegisterRelationships declares each relationship by strings:
 * the dependent's navigation, the principal type, the inverse member if any, and the foreign key
 * property. The field pass sees only members already in the model when it runs, so navigations
 * that the relationship pass adds get field binding only if that pass ran first.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Context;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public partial class HuxleyDataContext :
        DbContext,
        IUnitOfWork,
        IDataContext,
        ISubmittableContext,
        IDataSession,
        IDisposable,
        ICacheableContext,
        ICacheableBusinessObjectContext,
        IDynamicQueryContext,
        IInnerDbContext,
        IContextDisposedState,
        IEntityEntryState,
        IForceDetectChanges,
        ITrackInsertOrdering
    {
        /// <summary>
        /// Touches nothing on the context instance; all it changes is the model being built.
        /// Members with no matching field, and shadow members, keep whatever access EF Core's
        /// conventions gave them.
        /// </summary>
        private void RegisterPropertyFieldMappings(ModelBuilder modelBuilder)
        {
            // GetEntityTypes lists derived entity types as separate entries. GetProperties and
            // GetNavigations on a derived type also return members inherited from its base entity
            // type, so an inherited member can be visited once per type in its hierarchy, each
            // time with the lookup starting from that type's own class.
            foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            {
                // Typing Concat as IMutablePropertyBase lets scalar properties and navigations
                // share one loop. Without it the two sequences could not be joined, because they
                // yield different interfaces.
                foreach (var property in entityType.GetProperties().Concat<IMutablePropertyBase>(entityType.GetNavigations()))
                {
                    // Example: a property AccountId is looked up as the field _AccountId, and a
                    // navigation Account as _Account. The match is exact and case-sensitive,
                    // because GetField is called without IgnoreCase, so a field named _accountId
                    // would not be found.
                    var fieldName = $"_{property.Name}";

                    // Only set the field name for non-shadow properties and if the field actually exists
                    if (property.IsShadowProperty())
                        continue;
                    // Starts at the entity's class and steps to each base class until BaseType is
                    // null past object. The walk is needed because GetField with NonPublic returns
                    // private fields declared on the type it is asked about, not the private
                    // fields of its base classes. Example: for a class D deriving from B, where
                    // only B declares _Account, the pass on D finds nothing and the pass on B
                    // finds the field.
                    for (var clrType = entityType.ClrType; clrType != null; clrType = clrType.BaseType)
                    {
                        // Only instance fields that are not public qualify. A static field, or a
                        // public field with the underscore name, is passed over and the search
                        // moves on to the base class; protected and internal fields count as
                        // non-public.
                        if (clrType.GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) == null)
                            continue;

                        // Scalar members, keys and foreign keys among them, take this branch. The
                        // navigation branch below is reached only when this cast fails.
                        var mutableProperty = property as IMutableProperty;
                        if (mutableProperty != null)
                        {
                            // SetField names the backing field. PropertyAccessMode.Field then
                            // makes EF Core read and write that field whenever it materialises,
                            // tracks or fixes up the member, and never go through the property.
                            // Any logic in a getter or setter, such as filling a key from a
                            // related object, therefore does not run when EF Core sets the value.
                            mutableProperty.SetField(fieldName);
                            mutableProperty.SetPropertyAccessMode(PropertyAccessMode.Field);
                            // Stops the hierarchy walk at the nearest class that declares the
                            // field, so a field of the same name further up is never used for this
                            // member.
                            break;
                        }

                        // Reference and collection navigations land here. A collection navigation
                        // is then loaded and fixed up through the collection held in the field
                        // rather than through the property.
                        var mutableNavigation = property as IMutableNavigation;
                        if (mutableNavigation == null)
                            break;

                        mutableNavigation.SetField(fieldName);
                        mutableNavigation.SetPropertyAccessMode(PropertyAccessMode.Field);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// One line for each Mapped reference navigation: the key property its setter fills from the
        /// principal's RealId and, where the principal links back, the collection (or the one-to-one
        /// reference) that its attach callback or setter keeps in step. EF Core finds neither by
        /// convention for most of them, and cannot see private navigations at all.
        /// </summary>
        private static void RegisterRelationships(ModelBuilder modelBuilder)
        {
            // Every line follows one pattern. Entity<T>() selects the dependent, adding it to the
            // model on first use and reusing it on later calls. HasOne names the principal type
            // and the dependent's navigation. WithMany or WithOne names the principal's inverse
            // member, or leaves the principal without one when it is empty. HasForeignKey names
            // the key property on the dependent. ForeignCurrencyId does not begin with the
            // navigation name Currency or the type name, which is why it has to be named here.
            modelBuilder.Entity<Account>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            // Self-reference: the dependent and the principal are both Account, so the navigation
            // name is what tells EF Core which end is which. WithMany() with no name gives a
            // parent Account no collection of its children, so they can only be found by querying
            // on ParentPtr.
            modelBuilder.Entity<Account>().HasOne(typeof(Account), "ParentPtrAccount").WithMany().HasForeignKey("ParentPtr");
            modelBuilder.Entity<Account>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeRecordId");
            // One-to-one. With a single-valued member on both ends, EF Core cannot infer which
            // side holds the key, so HasForeignKey takes the dependent type.
            // typeof(AccountBalance) puts AccountId on AccountBalance, and EF Core makes that key
            // unique, so an Account has at most one AccountBalance, which it reaches through its
            // AccountBalance reference.
            modelBuilder.Entity<AccountBalance>().HasOne(typeof(Account), "Account").WithOne("AccountBalance").HasForeignKey(typeof(AccountBalance), "AccountId");
            // No line here calls IsRequired or OnDelete, so EF Core's conventions decide from the
            // key property whether each relationship is required and what happens to dependents
            // when a principal is deleted. A non-nullable key gives a required relationship with
            // cascade delete; a nullable key gives an optional one.
            modelBuilder.Entity<AccountBalance>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            // Unlike the one-to-one AccountBalance link above, AccountBalanceForeign rows form a
            // collection on Account.
            modelBuilder.Entity<AccountBalanceForeign>().HasOne(typeof(Account), "Account").WithMany("AccountBalanceForeign").HasForeignKey("AccountId");
            modelBuilder.Entity<AccountBalanceForeign>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            // Together with the next line, each AccountBankDetail row ties one Account to one
            // BankingDetails. Both principals list their rows through a collection of the same
            // name, which gives a many-to-many link carried by an entity of its own.
            modelBuilder.Entity<AccountBankDetail>().HasOne(typeof(Account), "Account").WithMany("AccountBankDetail").HasForeignKey("AccountRecordId");
            modelBuilder.Entity<AccountBankDetail>().HasOne(typeof(BankingDetails), "BankingDetails").WithMany("AccountBankDetail").HasForeignKey("BankingDetailsId");
            modelBuilder.Entity<AccountBudget>().HasOne(typeof(Account), "Account").WithMany("AccountBudget").HasForeignKey("AccountId");
            modelBuilder.Entity<AccountBudget>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<AccountIdentifierSequence>().HasOne(typeof(Account), "Account").WithMany("AccountIdentifierSequence").HasForeignKey("AccountId");
            modelBuilder.Entity<AccountRegister>().HasOne(typeof(Account), "Account").WithMany("AccountRegister").HasForeignKey("AccountId");
            // Action resolves to a type in this namespace or one enclosing it. C# searches those
            // before the namespaces imported by using directives, so the name does not bind to
            // System.Action even though System is imported.
            modelBuilder.Entity<Action>().HasOne(typeof(User), "User").WithMany().HasForeignKey("UserId");
            // Activity reaches Account through IncomeAccountId. Because the navigation is called
            // Account, nothing but this line ties it to that key.
            modelBuilder.Entity<Activity>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("IncomeAccountId");
            modelBuilder.Entity<Activity>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("SoldTaxCodeId");
            modelBuilder.Entity<ActivitySlip>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            // Together with the next line, ActivitySlip holds two references to Card: Card through
            // ProviderCardId and Customer through CustomerId. Two relationships between the same
            // pair of types must each be named in full like this, or EF Core cannot tell which key
            // belongs to which navigation. Neither has an inverse on Card.
            modelBuilder.Entity<ActivitySlip>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("ProviderCardId");
            modelBuilder.Entity<ActivitySlip>().HasOne(typeof(Card), "Customer").WithMany().HasForeignKey("CustomerId");
            modelBuilder.Entity<ActivitySlip>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            // The key name HourlySalaryPayrollCategoryId shares nothing with the navigation name
            // PayrollCategory.
            modelBuilder.Entity<ActivitySlip>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("HourlySalaryPayrollCategoryId");
            // Here the navigation is Card and the key is CustomerId, whereas on ActivitySlip above
            // CustomerId backs a navigation named Customer. The key name alone does not tell which
            // navigation uses it.
            modelBuilder.Entity<ActivitySlipTransaction>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CustomerId");
            modelBuilder.Entity<ActivitySlipTransactionLine>().HasOne(typeof(ActivitySlip), "ActivitySlip").WithMany().HasForeignKey("ActivitySlipId");
            // ActivitySlipTransaction lists its lines through ActivitySlipTransactionLine. The
            // ActivitySlip reference on the line above has no inverse, so an ActivitySlip cannot
            // reach the transaction lines that point at it.
            modelBuilder.Entity<ActivitySlipTransactionLine>().HasOne(typeof(ActivitySlipTransaction), "ActivitySlipTransaction").WithMany("ActivitySlipTransactionLine").HasForeignKey("ActivitySlipTransactionId");
            modelBuilder.Entity<ActivityTransactionLine>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<ActivityTransactionLine>().HasOne(typeof(ActivityTransaction), "ActivityTransaction").WithMany("ActivityTransactionLine").HasForeignKey("ActivityTransactionId");
            // BankFeedAccount links an Account and a Bank with no inverse on either. BankFeedEvent
            // rows hang off it in turn, again with no collection on the account.
            modelBuilder.Entity<BankFeedAccount>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<BankFeedAccount>().HasOne(typeof(Bank), "Bank").WithMany().HasForeignKey("BankId");
            modelBuilder.Entity<BankFeedCategorySuggestionDismissal>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            // BankFeedTransaction gets a collection of category dismissals here. Further down it
            // also gets collections for journal links and record-suggestion dismissals, and each
            // inverse string names a different member on BankFeedTransaction.
            modelBuilder.Entity<BankFeedCategorySuggestionDismissal>().HasOne(typeof(BankFeedTransaction), "BankFeedTransaction").WithMany("BankFeedCategorySuggestionDismissal").HasForeignKey("BankFeedTransactionId");
            modelBuilder.Entity<BankFeedEvent>().HasOne(typeof(BankFeedAccount), "BankFeedAccount").WithMany().HasForeignKey("BankFeedAccountId");
            modelBuilder.Entity<BankFeedImportInformation>().HasOne(typeof(BankFeedEvent), "BankFeedEvent").WithMany().HasForeignKey("BankFeedEventId");
            modelBuilder.Entity<BankFeedImportInformation>().HasOne(typeof(User), "User").WithMany().HasForeignKey("UserId");
            modelBuilder.Entity<BankFeedJournalLine>().HasOne(typeof(BankFeedTransaction), "BankFeedTransaction").WithMany("BankFeedJournalLine").HasForeignKey("BankFeedTransactionId");
            // BankFeedJournalLine carries keys to both a BankFeedTransaction and a JournalLine,
            // and both list it, so it links the two many-to-many.
            modelBuilder.Entity<BankFeedJournalLine>().HasOne(typeof(JournalLine), "JournalLine").WithMany("BankFeedJournalLine").HasForeignKey("JournalLineId");
            modelBuilder.Entity<BankFeedRecordSuggestionDismissal>().HasOne(typeof(BankFeedTransaction), "BankFeedTransaction").WithMany("BankFeedRecordSuggestionDismissal").HasForeignKey("BankFeedTransactionId");
            modelBuilder.Entity<BankFeedRecordSuggestionDismissal>().HasOne(typeof(BusinessEvent), "BusinessEvent").WithMany("BankFeedRecordSuggestionDismissal").HasForeignKey("BusinessEventId");
            modelBuilder.Entity<BankFeedRule>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<BankFeedRule>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<BankFeedRuleAccount>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<BankFeedRuleAccount>().HasOne(typeof(BankFeedRule), "BankFeedRule").WithMany().HasForeignKey("BankFeedRuleId");
            modelBuilder.Entity<BankFeedRuleAllocation>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<BankFeedRuleAllocation>().HasOne(typeof(BankFeedRule), "BankFeedRule").WithMany().HasForeignKey("BankFeedRuleId");
            modelBuilder.Entity<BankFeedRuleAllocation>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<BankFeedRuleAllocation>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            // BankFeedRule has no collections for the account, allocation and condition rows that
            // point at it, since each of those lines uses an empty WithMany(). Code that needs a
            // rule's conditions has to query on BankFeedRuleId.
            modelBuilder.Entity<BankFeedRuleCondition>().HasOne(typeof(BankFeedRule), "BankFeedRule").WithMany().HasForeignKey("BankFeedRuleId");
            modelBuilder.Entity<BankFeedTransaction>().HasOne(typeof(BankFeedEvent), "BankFeedEvent").WithMany().HasForeignKey("BankFeedEventId");
            modelBuilder.Entity<BaseTransferEvent>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            // Card lists BaseTransferEvent rows through a collection. BaseTransferEventTemplate,
            // on the next line, has no inverse on Card.
            modelBuilder.Entity<BaseTransferEvent>().HasOne(typeof(Card), "Card").WithMany("BaseTransferEvent").HasForeignKey("CardId");
            modelBuilder.Entity<BaseTransferEventTemplate>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            // The inverse collection on BuildItemEvent is BuildEventLine, not BuildItemEventLine;
            // the string must match the member on the principal exactly. Nothing checks these
            // strings at compile time, so renaming a member means editing the string too.
            // ParentBusinessEventId is the key name used for a line's parent event across the
            // other event-line families below.
            modelBuilder.Entity<BuildItemEventLine>().HasOne(typeof(BuildItemEvent), "BuildItemEvent").WithMany("BuildEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<BuildItemEventLine>().HasOne(typeof(Item), "Item").WithMany().HasForeignKey("ItemId");
            modelBuilder.Entity<BuildItemEventLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<BuildItemEventLineTemplate>().HasOne(typeof(Item), "Item").WithMany().HasForeignKey("ItemId");
            modelBuilder.Entity<BuildItemEventLineTemplate>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            // BusinessEvent reaches its template through SourceTemplateId. The order and quote
            // entities further down that come from templates use SourceTemplateId as well.
            modelBuilder.Entity<BusinessEvent>().HasOne(typeof(BusinessEventTemplate), "BusinessEventTemplate").WithMany().HasForeignKey("SourceTemplateId");
            modelBuilder.Entity<BusinessEvent>().HasOne(typeof(Category), "Category").WithMany("BusinessEvent").HasForeignKey("CategoryId");
            // BusinessEvent has three relationships to itself, each with its own navigation, key
            // and inverse: ConnectedBusinessEvent with ConnectedBusinessEvents, CustomerPayment
            // with BusinessEventCustomerPayment, and ReversalBusinessEvent with Record. The
            // inverse names are what pair each collection with its reference, so exchanging two of
            // them would fill a collection from the wrong key.
            modelBuilder.Entity<BusinessEvent>().HasOne(typeof(BusinessEvent), "ConnectedBusinessEvent").WithMany("ConnectedBusinessEvents").HasForeignKey("ConnectedBusinessEventId");
            modelBuilder.Entity<BusinessEvent>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<BusinessEvent>().HasOne(typeof(BusinessEvent), "CustomerPayment").WithMany("BusinessEventCustomerPayment").HasForeignKey("CustomerPaymentId");
            // Example: if event 7 has ReversalBusinessEventId 3, event 7 is the dependent here.
            // Its ReversalBusinessEvent navigation points at event 3, and event 3's Record
            // collection contains event 7.
            modelBuilder.Entity<BusinessEvent>().HasOne(typeof(BusinessEvent), "ReversalBusinessEvent").WithMany("Record").HasForeignKey("ReversalBusinessEventId");
            modelBuilder.Entity<BusinessEvent>().HasOne(typeof(Session), "Session").WithMany().HasForeignKey("SessionId");
            modelBuilder.Entity<BusinessEventLifeTimeEvent>().HasOne(typeof(BusinessEvent), "BusinessEvent").WithMany("BusinessEventLifeTimeEvent").HasForeignKey("BusinessEventId");
            // BusinessEventLine references Account, Job and TaxTransaction, with no inverse on any
            // of them.
            modelBuilder.Entity<BusinessEventLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<BusinessEventLine>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<BusinessEventLine>().HasOne(typeof(TaxTransaction), "TaxTransaction").WithMany().HasForeignKey("TaxTransactionId");
            modelBuilder.Entity<BusinessEventLineTemplate>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<BusinessEventLineTemplate>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<BusinessEventLineTemplate>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            // Templates carry their own Category, Currency and Session references, configured
            // apart from the BusinessEvent ones and with no inverses.
            modelBuilder.Entity<BusinessEventTemplate>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<BusinessEventTemplate>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<BusinessEventTemplate>().HasOne(typeof(Session), "Session").WithMany().HasForeignKey("SessionId");
            modelBuilder.Entity<Card>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            // PaymentDetails is the principal of several relationships, each with its own inverse.
            // It has Card here, and BusinessEvent, BusinessEventTemplate, ReceivePaymentEvent and
            // ReceiveRefundEvent further down: one collection per dependent type.
            modelBuilder.Entity<Card>().HasOne(typeof(PaymentDetails), "PaymentDetails").WithMany("Card").HasForeignKey("PaymentDetailsId");
            // CardAddress links Address and Card through AddressRecordId and CardRecordId, and
            // both principals list it.
            modelBuilder.Entity<CardAddress>().HasOne(typeof(Address), "Address").WithMany("CardAddress").HasForeignKey("AddressRecordId");
            modelBuilder.Entity<CardAddress>().HasOne(typeof(Card), "Card").WithMany("CardAddress").HasForeignKey("CardRecordId");
            modelBuilder.Entity<CardBalanceAndHistory>().HasOne(typeof(Card), "Card").WithMany("CardBalanceAndHistory").HasForeignKey("CardId");
            modelBuilder.Entity<CardBalanceForeign>().HasOne(typeof(Card), "Card").WithMany("CardBalanceForeign").HasForeignKey("CardId");
            modelBuilder.Entity<CardBalanceForeign>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<CardCustomFieldValue>().HasOne(typeof(Card), "Card").WithMany("CardCustomFieldValue").HasForeignKey("CardRecordId");
            modelBuilder.Entity<CardCustomListValue>().HasOne(typeof(Card), "Card").WithMany("CardCustomListValue").HasForeignKey("CardRecordId");
            modelBuilder.Entity<CardCustomListValue>().HasOne(typeof(CustomListValue), "CustomListValue").WithMany("CardCustomListValue").HasForeignKey("CustomListValueId");
            // CardImage has no inverse on Card, unlike the other Card children around it.
            modelBuilder.Entity<CardImage>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<CardRegister>().HasOne(typeof(Card), "Card").WithMany("CardRegister").HasForeignKey("CardId");
            modelBuilder.Entity<CardTagMapping>().HasOne(typeof(Card), "Card").WithMany("CardTagMapping").HasForeignKey("CardId");
            modelBuilder.Entity<CardTagMapping>().HasOne(typeof(Tag), "Tag").WithMany().HasForeignKey("TagId");
            // The principal type is the base BusinessEvent, so a CashPaymentEvent's Refund may be
            // any entity that is a BusinessEvent or derives from it. CashReceiptEvent below has
            // the same Refund navigation on the same key name.
            modelBuilder.Entity<CashPaymentEvent>().HasOne(typeof(BusinessEvent), "Refund").WithMany().HasForeignKey("LinkedRefundId");
            // Among the electronic-payment line types here, only this one has an inverse:
            // CashPaymentEvent lists such lines in ElectronicRecord. Each of these line types gets
            // its own OriginalEvent reference, typed to a different event class, while all of them
            // use a key named OriginalEventId.
            modelBuilder.Entity<CashPaymentEventElectronicPaymentFromCashPaymentLine>().HasOne(typeof(CashPaymentEvent), "OriginalEvent").WithMany("ElectronicRecord").HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashPaymentEventElectronicPaymentFromEmployeePaymentLine>().HasOne(typeof(EmployeePaymentEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashPaymentEventElectronicPaymentFromPayBillLine>().HasOne(typeof(PayBillEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashPaymentEventElectronicPaymentFromPayLiabilityLine>().HasOne(typeof(PayLiabilityEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            // The navigation on this line type is named PurchaseEvent, not OriginalEvent, though
            // its key is still OriginalEventId.
            modelBuilder.Entity<CashPaymentEventElectronicPaymentPurchaseEventLine>().HasOne(typeof(PurchaseEvent), "PurchaseEvent").WithMany().HasForeignKey("OriginalEventId");
            // This is configured on CashPaymentEventLineBase, so every entity type deriving from
            // it inherits this parent link. CashPaymentEvent's BusinessEventLine collection can
            // therefore hold lines of any of those types.
            modelBuilder.Entity<CashPaymentEventLineBase>().HasOne(typeof(CashPaymentEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            // The template side mirrors the event side: template lines hang off
            // CashPaymentEventTemplate through BusinessEventTemplateId and its
            // BusinessEventLineTemplate collection.
            modelBuilder.Entity<CashPaymentEventLineTemplateBase>().HasOne(typeof(CashPaymentEventTemplate), "BusinessEventTemplate").WithMany("BusinessEventLineTemplate").HasForeignKey("BusinessEventTemplateId");
            modelBuilder.Entity<CashPaymentEventTemplate>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<CashReceiptEvent>().HasOne(typeof(PaymentDetails), "PaymentDetails").WithMany("BusinessEvent").HasForeignKey("PaymentDetailsId");
            modelBuilder.Entity<CashReceiptEvent>().HasOne(typeof(BusinessEvent), "Refund").WithMany().HasForeignKey("LinkedRefundId");
            // Each bank-deposit line type from here through the transfer-money one points at a
            // different kind of source event through OriginalEvent and OriginalEventId. None has
            // an inverse, so a source event cannot navigate to the deposit lines that reference
            // it.
            modelBuilder.Entity<CashReceiptEventBankDepositFromBuildItemLine>().HasOne(typeof(BuildItemEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromCashPaymentLine>().HasOne(typeof(CashPaymentEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromCashReceiptLine>().HasOne(typeof(CashReceiptEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromGeneralAccountingLine>().HasOne(typeof(GeneralAccountingEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromInventoryAdjustmentLine>().HasOne(typeof(InventoryAdjustmentEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromPayBillLine>().HasOne(typeof(PayBillEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromPayRefundLine>().HasOne(typeof(PayRefundEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromPurchaseLine>().HasOne(typeof(PurchaseEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromReceivePaymentLine>().HasOne(typeof(ReceivePaymentEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromReceiveRefundLine>().HasOne(typeof(ReceiveRefundEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromSaleLine>().HasOne(typeof(SaleEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            modelBuilder.Entity<CashReceiptEventBankDepositFromTransferMoneyLine>().HasOne(typeof(TransferMoneyEvent), "OriginalEvent").WithMany().HasForeignKey("OriginalEventId");
            // Receipt lines hang off CashReceiptEvent through the same names used for payment
            // lines: ParentBusinessEventId and a BusinessEventLine collection.
            modelBuilder.Entity<CashReceiptEventLineBase>().HasOne(typeof(CashReceiptEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<CashReceiptEventLineTemplateBase>().HasOne(typeof(CashReceiptEventTemplate), "BusinessEventTemplate").WithMany("BusinessEventLineTemplate").HasForeignKey("BusinessEventTemplateId");
            modelBuilder.Entity<CashReceiptEventTemplate>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<CashReceiptEventTemplate>().HasOne(typeof(PaymentDetails), "PaymentDetails").WithMany("BusinessEventTemplate").HasForeignKey("PaymentDetailsId");
            // CategoryBalance rows, and CategoryRegister rows further down, are listed by their
            // Category but not by their Account.
            modelBuilder.Entity<CategoryBalance>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<CategoryBalance>().HasOne(typeof(Category), "Category").WithMany("CategoryBalance").HasForeignKey("CategoryId");
            // Same one-to-one shape as AccountBalance: CategoryCache holds the unique CategoryId,
            // and Category reaches it through a single reference.
            modelBuilder.Entity<CategoryCache>().HasOne(typeof(Category), "Category").WithOne("CategoryCache").HasForeignKey(typeof(CategoryCache), "CategoryId");
            modelBuilder.Entity<CategoryRegister>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<CategoryRegister>().HasOne(typeof(Category), "Category").WithMany("CategoryRegister").HasForeignKey("CategoryId");
            modelBuilder.Entity<ClaimableComponent>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<CompanyDefaultAccount>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountRecordId");
            // CompanyPreferences points at TaxCode four times, each with its own navigation and
            // key. The navigation named plainly TaxCode is the one on
            // DefaultCustomerFreightTaxCodeId, so the key, not the navigation name, tells which
            // default a navigation holds.
            modelBuilder.Entity<CompanyPreferences>().HasOne(typeof(TaxCode), "DefaultCustomerTaxStatusTaxCode").WithMany().HasForeignKey("DefaultCustomerTaxStatusTaxCodeId");
            modelBuilder.Entity<CompanyPreferences>().HasOne(typeof(CompanySendEmailProfile), "DefaultSendEmailProfile").WithMany().HasForeignKey("DefaultSendEmailProfileId");
            modelBuilder.Entity<CompanyPreferences>().HasOne(typeof(TaxCode), "DefaultSupplierFreightTaxCode").WithMany().HasForeignKey("DefaultSupplierFreightTaxCodeId");
            modelBuilder.Entity<CompanyPreferences>().HasOne(typeof(TaxCode), "DefaultSupplierTaxStatusTaxCode").WithMany().HasForeignKey("DefaultSupplierTaxStatusTaxCodeId");
            modelBuilder.Entity<CompanyPreferences>().HasOne(typeof(PriceLevel), "PriceLevel").WithMany().HasForeignKey("DefaultCustomerPriceLevelId");
            modelBuilder.Entity<CompanyPreferences>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("DefaultCustomerFreightTaxCodeId");
            // CompanySettings keeps four references to Account and two to PaymentMethod. The
            // navigations Account and PaymentMethod carry ACHPaymentAccountRecordId and
            // DefaultCustomerPaymentMethodRecordId, and Card carries DefaultSalespersonRecordId,
            // so these navigation names do not say which setting they hold.
            modelBuilder.Entity<CompanySettings>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("ACHPaymentAccountRecordId");
            modelBuilder.Entity<CompanySettings>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("DefaultSalespersonRecordId");
            modelBuilder.Entity<CompanySettings>().HasOne(typeof(Account), "DefaultCustomerAccountRecord").WithMany().HasForeignKey("DefaultCustomerAccountRecordId");
            modelBuilder.Entity<CompanySettings>().HasOne(typeof(Account), "DefaultSupplierAccountRecord").WithMany().HasForeignKey("DefaultSupplierAccountRecordId");
            modelBuilder.Entity<CompanySettings>().HasOne(typeof(PaymentMethod), "DefaultSupplierPaymentMethodRecord").WithMany().HasForeignKey("DefaultSupplierPaymentMethodRecordId");
            modelBuilder.Entity<CompanySettings>().HasOne(typeof(PaymentMethod), "PaymentMethod").WithMany().HasForeignKey("DefaultCustomerPaymentMethodRecordId");
            modelBuilder.Entity<CompanySettings>().HasOne(typeof(Account), "SuperPaymentAccountRecord").WithMany().HasForeignKey("SuperPaymentAccountRecordId");
            // ConsolidatedTaxCode references TaxCode twice, and each reference has its own
            // inverse. A TaxCode's ConsolidatedTaxCode collection holds the rows whose
            // TaxCodeElementRecordId points at it; its ConsoliDatedTaxCode_Owner_TaxCode
            // collection holds the rows whose TaxCodeOwnerRecordId does. Both inverse strings must
            // be spelled exactly as the members on TaxCode.
            modelBuilder.Entity<ConsolidatedTaxCode>().HasOne(typeof(TaxCode), "TaxCode").WithMany("ConsolidatedTaxCode").HasForeignKey("TaxCodeElementRecordId");
            // Example: a row with TaxCodeElementRecordId 4 and TaxCodeOwnerRecordId 9 appears in
            // TaxCode 4's ConsolidatedTaxCode and in TaxCode 9's
            // ConsoliDatedTaxCode_Owner_TaxCode.
            modelBuilder.Entity<ConsolidatedTaxCode>().HasOne(typeof(TaxCode), "TaxCodeOwnerRecord").WithMany("ConsoliDatedTaxCode_Owner_TaxCode").HasForeignKey("TaxCodeOwnerRecordId");
            modelBuilder.Entity<ContactLog>().HasOne(typeof(Card), "Card").WithMany("ContactLog").HasForeignKey("CardRecordId");
            // Each template-action type references its template with no inverse. Actions for event
            // templates use the key EventTemplateId, while those for order and quote templates use
            // a key named after the template, such as PurchaseOrderTemplateId.
            modelBuilder.Entity<CreateCashPaymentEventFromTemplateAction>().HasOne(typeof(CashPaymentEventTemplate), "CashPaymentEventTemplate").WithMany().HasForeignKey("EventTemplateId");
            modelBuilder.Entity<CreateCashReceiptEventFromTemplateAction>().HasOne(typeof(CashReceiptEventTemplate), "CashReceiptEventTemplate").WithMany().HasForeignKey("EventTemplateId");
            modelBuilder.Entity<CreateGeneralAccountingEventFromTemplateAction>().HasOne(typeof(GeneralAccountingEventTemplate), "GeneralAccountingEventTemplate").WithMany().HasForeignKey("EventTemplateId");
            modelBuilder.Entity<CreatePurchaseEventFromTemplateAction>().HasOne(typeof(PurchaseEventTemplate), "PurchaseEventTemplate").WithMany().HasForeignKey("EventTemplateId");
            modelBuilder.Entity<CreatePurchaseOrderFromTemplateAction>().HasOne(typeof(PurchaseOrderTemplate), "PurchaseOrderTemplate").WithMany().HasForeignKey("PurchaseOrderTemplateId");
            modelBuilder.Entity<CreatePurchaseQuoteFromTemplateAction>().HasOne(typeof(PurchaseQuoteTemplate), "PurchaseQuoteTemplate").WithMany().HasForeignKey("PurchaseQuoteTemplateId");
            modelBuilder.Entity<CreateSaleEventFromTemplateAction>().HasOne(typeof(SaleEventTemplate), "SaleEventTemplate").WithMany().HasForeignKey("EventTemplateId");
            modelBuilder.Entity<CreateSaleOrderFromTemplateAction>().HasOne(typeof(SaleOrderTemplate), "SaleOrderTemplate").WithMany().HasForeignKey("SaleOrderTemplateId");
            modelBuilder.Entity<CreateSaleQuoteFromTemplateAction>().HasOne(typeof(SaleQuoteTemplate), "SaleQuoteTemplate").WithMany().HasForeignKey("SaleQuoteTemplateId");
            modelBuilder.Entity<CreateTransferMoneyEventFromTemplateAction>().HasOne(typeof(TransferMoneyEventTemplate), "TransferMoneyEventTemplate").WithMany().HasForeignKey("EventTemplateId");
            // CustomForm references User twice: ModifiedByUser through ModifiedBy, and the
            // navigation named User through CreatedBy. CustomReport below has the same pair.
            modelBuilder.Entity<CustomForm>().HasOne(typeof(User), "ModifiedByUser").WithMany().HasForeignKey("ModifiedBy");
            modelBuilder.Entity<CustomForm>().HasOne(typeof(User), "User").WithMany().HasForeignKey("CreatedBy");
            modelBuilder.Entity<CustomListValue>().HasOne(typeof(CustomList), "CustomList").WithMany("CustomListValue").HasForeignKey("CustomListRecordId");
            modelBuilder.Entity<CustomReport>().HasOne(typeof(User), "ModifiedByUser").WithMany().HasForeignKey("ModifiedBy");
            modelBuilder.Entity<CustomReport>().HasOne(typeof(User), "User").WithMany().HasForeignKey("CreatedBy");
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("IncomeAccountId");
            // CustomerSellingDetails references Card twice, and Card has an inverse for each:
            // CustomerSellingDetails for the row's CustomerId, and CustomerSellingDetails_Employee
            // for its SalesPersonId. The SalesPerson line below completes the pair.
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(Card), "Card").WithMany("CustomerSellingDetails").HasForeignKey("CustomerId");
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(Comment), "Comment").WithMany("CustomerSellingDetails").HasForeignKey("CommentId");
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(TaxCode), "FreightTaxCode").WithMany().HasForeignKey("FreightTaxCodeId");
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(PriceLevel), "PriceLevel").WithMany().HasForeignKey("PriceLevelId");
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(Card), "SalesPerson").WithMany("CustomerSellingDetails_Employee").HasForeignKey("SalesPersonId");
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            // The key TermsId differs from the navigation Term by its plural. The same key name
            // recurs for Term across the purchase and sale entities below.
            modelBuilder.Entity<CustomerSellingDetails>().HasOne(typeof(Term), "Term").WithMany("CustomerSellingDetails").HasForeignKey("TermsId");
            // Both references point at PayrollCategoryBase rather than PayrollCategory, so the
            // basis and the limit may be any entity deriving from that base. The expense,
            // entitlement and superannuation categories below reuse some or all of these
            // navigation and key names.
            modelBuilder.Entity<DeductionPayrollCategory>().HasOne(typeof(PayrollCategoryBase), "CalculationBasisPayrollCategory").WithMany().HasForeignKey("CalculationBasisPayrollCategoryId");
            modelBuilder.Entity<DeductionPayrollCategory>().HasOne(typeof(PayrollCategoryBase), "LimitPayrollCategory").WithMany().HasForeignKey("LimitPayrollCategoryId");
            modelBuilder.Entity<DraftEntity>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            // DraftEntity's BusinessEvent is reached through FinalisedEntityId.
            modelBuilder.Entity<DraftEntity>().HasOne(typeof(BusinessEvent), "BusinessEvent").WithMany().HasForeignKey("FinalisedEntityId");
            modelBuilder.Entity<DraftEntity>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<DraftEntity>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<DraftEntity>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<DraftEntityLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<DraftEntityLine>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<DraftEntityLine>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            modelBuilder.Entity<DraftEntityProperty>().HasOne(typeof(DraftEntity), "DraftEntity").WithMany("DraftEntityProperty").HasForeignKey("DraftEntityId");
            modelBuilder.Entity<DraftSaleEvent>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<DraftSaleEvent>().HasOne(typeof(Term), "Term").WithMany().HasForeignKey("TermsId");
            modelBuilder.Entity<DraftSaleEventItemLine>().HasOne(typeof(Item), "Item").WithMany().HasForeignKey("ItemId");
            modelBuilder.Entity<DraftSaleEventItemLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            // The parent link for draft sale lines is set on DraftSaleEventLineBase and typed to
            // DraftSaleEvent. Even so, the navigation is called DraftEntity, the inverse
            // DraftEntityLine and the key ParentDraftEntityId.
            modelBuilder.Entity<DraftSaleEventLineBase>().HasOne(typeof(DraftSaleEvent), "DraftEntity").WithMany("DraftEntityLine").HasForeignKey("ParentDraftEntityId");
            modelBuilder.Entity<EInvoiceEvent>().HasOne(typeof(BusinessEvent), "BusinessEvent").WithMany("EInvoiceEvent").HasForeignKey("BusinessEventId");
            modelBuilder.Entity<ElectronicReportingSpecification>().HasOne(typeof(ElectronicReportingSpecificationDataTemplate), "ElectronicReportingSpecificationDataTemplate").WithMany().HasForeignKey("ElectronicReportingSpecificationDataTemplateId");
            // ElectronicReportingSpecificationDataTemplate references four detail types, and each
            // lists the templates that use it through a collection named
            // ElectronicReportingSpecificationDataTemplate. None of the four keys starts with its
            // navigation name; for PaymentSummaryProviderDetails the key is
            // ProviderCompanyDetailsId.
            modelBuilder.Entity<ElectronicReportingSpecificationDataTemplate>().HasOne(typeof(PaymentSummaryCompanyContactDetails), "PaymentSummaryCompanyContactDetails").WithMany("ElectronicReportingSpecificationDataTemplate").HasForeignKey("CompanyContactDetailsId");
            modelBuilder.Entity<ElectronicReportingSpecificationDataTemplate>().HasOne(typeof(PaymentSummaryCompanyDetails), "PaymentSummaryCompanyDetails").WithMany("ElectronicReportingSpecificationDataTemplate").HasForeignKey("CompanyDetailsId");
            modelBuilder.Entity<ElectronicReportingSpecificationDataTemplate>().HasOne(typeof(PaymentSummaryProviderContactDetails), "PaymentSummaryProviderContactDetails").WithMany("ElectronicReportingSpecificationDataTemplate").HasForeignKey("ProviderContactDetailsId");
            modelBuilder.Entity<ElectronicReportingSpecificationDataTemplate>().HasOne(typeof(PaymentSummaryProviderDetails), "PaymentSummaryProviderDetails").WithMany("ElectronicReportingSpecificationDataTemplate").HasForeignKey("ProviderCompanyDetailsId");
            modelBuilder.Entity<EmployeePayAllocation>().HasOne(typeof(BankingDetails), "BankingDetails").WithMany("EmployeePayAllocation").HasForeignKey("BankingDetailsId");
            // The employee on a pay allocation is a Card, joined through EmployeeId, and Card has
            // an EmployeePayAllocation collection.
            modelBuilder.Entity<EmployeePayAllocation>().HasOne(typeof(Card), "Card").WithMany("EmployeePayAllocation").HasForeignKey("EmployeeId");
            modelBuilder.Entity<EmployeePayEvent>().HasOne(typeof(EmployeePaymentEvent), "EmployeePaymentEvent").WithMany("EmployeePayEvent").HasForeignKey("EmployeePaymentEventId");
            // EmployeePaymentEvent may point at an ActivitySlipTransaction and at a
            // TimeSheetEntryTransaction, with no inverse on either.
            modelBuilder.Entity<EmployeePaymentEvent>().HasOne(typeof(ActivitySlipTransaction), "ActivitySlipTransaction").WithMany().HasForeignKey("ActivitySlipTransactionId");
            modelBuilder.Entity<EmployeePaymentEvent>().HasOne(typeof(TimeSheetEntryTransaction), "TimeSheetEntryTransaction").WithMany().HasForeignKey("TimeSheetEntryTransactionId");
            modelBuilder.Entity<EmployeePaymentEventAllocation>().HasOne(typeof(BankingDetails), "BankingDetails").WithMany("EmployeePaymentEventAllocation").HasForeignKey("BankingDetailsId");
            modelBuilder.Entity<EmployeePaymentEventAllocation>().HasOne(typeof(EmployeePaymentEvent), "EmployeePaymentEvent").WithMany("EmployeePaymentEventAllocation").HasForeignKey("EmployeePaymentEventId");
            modelBuilder.Entity<EmployeePaymentEventDeductionLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventEntitlementLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventExpenseLine>().HasOne(typeof(Account), "ExpenseAccount").WithMany().HasForeignKey("ExpenseAccountId");
            modelBuilder.Entity<EmployeePaymentEventExpenseLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventFinancialLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            // Job allocations hang off the financial line type, not the line base, through a
            // navigation named EmployeePaymentEventLine and the key EmployeePaymentLineId. Job
            // lists the same rows through its own collection on the next line.
            modelBuilder.Entity<EmployeePaymentEventFinancialLineJobAllocation>().HasOne(typeof(EmployeePaymentEventFinancialLine), "EmployeePaymentEventLine").WithMany("EmployeePaymentEventFinancialLineJobAllocation").HasForeignKey("EmployeePaymentLineId");
            modelBuilder.Entity<EmployeePaymentEventFinancialLineJobAllocation>().HasOne(typeof(Job), "Job").WithMany("EmployeePaymentEventFinancialLineJobAllocation").HasForeignKey("JobId");
            // Hourly wage lines reference PayrollCategory twice, as EntitlementPayrollCategory and
            // as PayrollCategory, through separate keys. The template hourly wage line below has
            // the same pair.
            modelBuilder.Entity<EmployeePaymentEventHourlyWagesLine>().HasOne(typeof(PayrollCategory), "EntitlementPayrollCategory").WithMany().HasForeignKey("EntitlementPayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventHourlyWagesLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            // Every employee-payment line type deriving from EmployeePaymentEventLineBase inherits
            // this parent link, and the event lists them all in EmployeePaymentEventLine.
            modelBuilder.Entity<EmployeePaymentEventLineBase>().HasOne(typeof(EmployeePaymentEvent), "EmployeePaymentEvent").WithMany("EmployeePaymentEventLine").HasForeignKey("EmployeePaymentEventId");
            // The principal is the specific SuperannuationDeductionAfterTaxPayrollCategory type,
            // so the referenced row must be of that type, whereas most other line types here
            // reference PayrollCategory.
            modelBuilder.Entity<EmployeePaymentEventSuperannuationDeductionAfterTaxLine>().HasOne(typeof(SuperannuationDeductionAfterTaxPayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventSuperannuationDeductionBeforeTaxLine>().HasOne(typeof(SuperannuationDeductionBeforeTaxPayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventSuperannuationExpenseLine>().HasOne(typeof(Account), "ExpenseAccount").WithMany().HasForeignKey("ExpenseAccountId");
            modelBuilder.Entity<EmployeePaymentEventSuperannuationExpenseLine>().HasOne(typeof(SuperannuationExpensePayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventTaxLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentEventTimeAllocation>().HasOne(typeof(ActivitySlip), "ActivitySlip").WithMany().HasForeignKey("ActivitySlipId");
            // The time allocation's parent navigation is named BusinessEvent but typed
            // EmployeePaymentEvent. Its TimesheetEntry reference, on the next line, uses the key
            // TimeSheetId.
            modelBuilder.Entity<EmployeePaymentEventTimeAllocation>().HasOne(typeof(EmployeePaymentEvent), "BusinessEvent").WithMany("EmployeePaymentEventTimeAllocation").HasForeignKey("EmployeePaymentEventId");
            modelBuilder.Entity<EmployeePaymentEventTimeAllocation>().HasOne(typeof(TimesheetEntry), "TimesheetEntry").WithMany().HasForeignKey("TimeSheetId");
            // An EmployeePaymentSummary belongs to both an EmployeePayrollDetails and a
            // PaymentSummarySession, and each lists it. Its EtpDetails reference has no inverse.
            modelBuilder.Entity<EmployeePaymentSummary>().HasOne(typeof(EmployeePayrollDetails), "EmployeePayrollDetails").WithMany("EmployeePaymentSummary").HasForeignKey("EmployeePayrollDetailsId");
            modelBuilder.Entity<EmployeePaymentSummary>().HasOne(typeof(EtpDetails), "EtpDetails").WithMany().HasForeignKey("EtpDetailsId");
            modelBuilder.Entity<EmployeePaymentSummary>().HasOne(typeof(PaymentSummarySession), "PaymentSummarySession").WithMany("EmployeePaymentSummary").HasForeignKey("PaymentSummarySessionId");
            modelBuilder.Entity<EmployeePaymentTemplate>().HasOne(typeof(Card), "Card").WithMany("EmployeePaymentTemplate").HasForeignKey("CardId");
            modelBuilder.Entity<EmployeePaymentTemplate>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<EmployeePaymentTemplate>().HasOne(typeof(PayRun), "PayRun").WithMany().HasForeignKey("PayRunId");
            modelBuilder.Entity<EmployeePaymentTemplateAllocation>().HasOne(typeof(BankingDetails), "BankingDetails").WithMany("EmployeePaymentTemplateAllocation").HasForeignKey("BankingDetailsId");
            modelBuilder.Entity<EmployeePaymentTemplateAllocation>().HasOne(typeof(EmployeePaymentTemplate), "EmployeePaymentTemplate").WithMany("EmployeePaymentTemplateAllocation").HasForeignKey("EmployeePaymentTemplateId");
            modelBuilder.Entity<EmployeePaymentTemplateDeductionLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentTemplateEntitlementLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentTemplateExpenseLine>().HasOne(typeof(Account), "ExpenseAccount").WithMany().HasForeignKey("ExpenseAccountId");
            modelBuilder.Entity<EmployeePaymentTemplateExpenseLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentTemplateFinancialLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<EmployeePaymentTemplateHourlyWagesLine>().HasOne(typeof(PayrollCategory), "EntitlementPayrollCategory").WithMany().HasForeignKey("EntitlementPayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentTemplateHourlyWagesLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentTemplateLine>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            // Template lines mirror event lines: EmployeePaymentTemplateLineBase gives every
            // derived template line the EmployeePaymentTemplate parent and puts them in its
            // EmployeePaymentTemplateLine collection.
            modelBuilder.Entity<EmployeePaymentTemplateLineBase>().HasOne(typeof(EmployeePaymentTemplate), "EmployeePaymentTemplate").WithMany("EmployeePaymentTemplateLine").HasForeignKey("EmployeePaymentTemplateId");
            modelBuilder.Entity<EmployeePaymentTemplateLineJobAllocation>().HasOne(typeof(EmployeePaymentTemplateFinancialLine), "EmployeePaymentTemplateLine").WithMany("EmployeePaymentTemplateLineJobAllocation").HasForeignKey("EmployeePaymentTemplateLineId");
            modelBuilder.Entity<EmployeePaymentTemplateLineJobAllocation>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<EmployeePaymentTemplateSuperannuationDeductionAfterTaxLine>().HasOne(typeof(SuperannuationDeductionAfterTaxPayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine>().HasOne(typeof(SuperannuationDeductionBeforeTaxPayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentTemplateSuperannuationExpenseLine>().HasOne(typeof(Account), "ExpenseAccount").WithMany().HasForeignKey("ExpenseAccountId");
            modelBuilder.Entity<EmployeePaymentTemplateSuperannuationExpenseLine>().HasOne(typeof(SuperannuationExpensePayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            // On template tax lines the navigation is TaxPayrollCategory, typed to that class,
            // whereas the event tax line above uses PayrollCategory. Both use the key
            // PayrollCategoryId.
            modelBuilder.Entity<EmployeePaymentTemplateTaxLine>().HasOne(typeof(TaxPayrollCategory), "TaxPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePaymentTemplateTimeAllocation>().HasOne(typeof(ActivitySlip), "ActivitySlip").WithMany().HasForeignKey("ActivitySlipId");
            modelBuilder.Entity<EmployeePaymentTemplateTimeAllocation>().HasOne(typeof(EmployeePaymentTemplate), "EmployeePaymentTemplate").WithMany("EmployeePaymentTemplateTimeAllocation").HasForeignKey("EmployeePaymentTemplateId");
            modelBuilder.Entity<EmployeePaymentTemplateTimeAllocation>().HasOne(typeof(TimesheetEntry), "TimesheetEntry").WithMany().HasForeignKey("TimeSheetId");
            // Registers nest two levels. EmployeePayrollDetails lists
            // EmployeePayrollCategoryRegisters, and each of those lists
            // EmployeePayrollCategoryRegister rows; the next line makes the upper link.
            modelBuilder.Entity<EmployeePayrollCategoryRegister>().HasOne(typeof(EmployeePayrollCategoryRegisters), "EmployeePayrollCategoryRegisters").WithMany("EmployeePayrollCategoryRegister").HasForeignKey("EmployeePayrollCategoryRegistersId");
            modelBuilder.Entity<EmployeePayrollCategoryRegisters>().HasOne(typeof(EmployeePayrollDetails), "EmployeePayrollDetails").WithMany("EmployeePayrollCategoryRegisters").HasForeignKey("EmployeePayrollDetailsId");
            modelBuilder.Entity<EmployeePayrollCategoryRegisters>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetails>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("WagesExpenseAccountId");
            modelBuilder.Entity<EmployeePayrollDetails>().HasOne(typeof(Card), "Card").WithMany("EmployeePayrollDetails").HasForeignKey("EmployeeId");
            modelBuilder.Entity<EmployeePayrollDetails>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            // The key TerminationDetailsId sits on EmployeePayrollDetails and the relationship is
            // one-to-many. Several payroll details may therefore share one
            // EmployeeTerminationDetails, which lists them.
            modelBuilder.Entity<EmployeePayrollDetails>().HasOne(typeof(EmployeeTerminationDetails), "EmployeeTerminationDetails").WithMany("EmployeePayrollDetails").HasForeignKey("TerminationDetailsId");
            modelBuilder.Entity<EmployeePayrollDetails>().HasOne(typeof(EmploymentClassification), "EmploymentClassification").WithMany().HasForeignKey("EmploymentClassificationId");
            modelBuilder.Entity<EmployeePayrollDetails>().HasOne(typeof(SuperannuationFund), "SuperannuationFund").WithMany().HasForeignKey("SuperannuationFundId");
            modelBuilder.Entity<EmployeePayrollDetails>().HasOne(typeof(TaxTable), "TaxTable").WithMany().HasForeignKey("TaxTableId");
            // Each payroll-details line type points at its own payroll category class through the
            // shared key name PayrollCategoryId. Some of those classes keep an inverse collection;
            // others, set with an empty WithMany(), do not.
            modelBuilder.Entity<EmployeePayrollDetailsDeductionLine>().HasOne(typeof(DeductionPayrollCategory), "DeductionPayrollCategory").WithMany("EmployeePayrollDetailsDeductionLine").HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsEntitlementAccrual>().HasOne(typeof(EmployeePayrollDetails), "EmployeePayrollDetails").WithMany("EmployeePayrollDetailsEntitlementAccrual").HasForeignKey("EmployeePayrollDetailsId");
            modelBuilder.Entity<EmployeePayrollDetailsEntitlementAccrual>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("EntitlementPayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsEntitlementLine>().HasOne(typeof(EntitlementPayrollCategory), "EntitlementPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsExpensesLine>().HasOne(typeof(ExpensePayrollCategory), "ExpensesPayrollCategory").WithMany("EmployeePayrollDetailsExpensesLine").HasForeignKey("PayrollCategoryId");
            // Job's inverse here is named EmployeePayrollDetailsLine. WagesPayrollCategory and
            // EmployeePayrollDetails, on the next lines, have members of that same name, which
            // works because each string is looked up on its own principal type.
            modelBuilder.Entity<EmployeePayrollDetailsFinancialLine>().HasOne(typeof(Job), "Job").WithMany("EmployeePayrollDetailsLine").HasForeignKey("JobId");
            modelBuilder.Entity<EmployeePayrollDetailsHourlyWagesLine>().HasOne(typeof(WagesPayrollCategory), "WagesPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsLine>().HasOne(typeof(WagesPayrollCategory), "PayrollCategory").WithMany("EmployeePayrollDetailsLine").HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsLineBase>().HasOne(typeof(EmployeePayrollDetails), "EmployeePayrollDetails").WithMany("EmployeePayrollDetailsLine").HasForeignKey("EmployeePayrollDetailsId");
            modelBuilder.Entity<EmployeePayrollDetailsSuperannuationDeductionAfterTaxLine>().HasOne(typeof(SuperannuationDeductionAfterTaxPayrollCategory), "SuperannuationDeductionAfterTaxPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine>().HasOne(typeof(SuperannuationDeductionBeforeTaxPayrollCategory), "SuperannuationDeductionBeforeTaxPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsSuperannuationExpenseLine>().HasOne(typeof(SuperannuationExpensePayrollCategory), "SuperannuationExpensePayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsTaxLine>().HasOne(typeof(TaxPayrollCategory), "TaxPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsUserDefinedDeductionLine>().HasOne(typeof(DeductionPayrollCategory), "DeductionPayrollCategory").WithMany("EmployeePayrollDetailsUserDefinedDeductionLine").HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsUserDefinedEntitlementLine>().HasOne(typeof(EntitlementPayrollCategory), "EntitlementPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine>().HasOne(typeof(SuperannuationDeductionAfterTaxPayrollCategory), "SuperannuationDeductionAfterTaxPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine>().HasOne(typeof(SuperannuationDeductionBeforeTaxPayrollCategory), "SuperannuationDeductionBeforeTaxPayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EmployeePayrollDetailsUserDefinedSuperannuationExpenseLine>().HasOne(typeof(SuperannuationExpensePayrollCategory), "SuperannuationExpensePayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            // EmployeePayrollHistoryPayrollCategory links a history row to a PayrollCategory, and
            // both list it. The two Ignore calls at the end remove a member of this same name from
            // two other payroll category classes.
            modelBuilder.Entity<EmployeePayrollHistoryPayrollCategory>().HasOne(typeof(EmployeePayrollHistory), "EmployeePayrollHistory").WithMany("EmployeePayrollHistoryPayrollCategory").HasForeignKey("EmployeePayrollHistoryId");
            modelBuilder.Entity<EmployeePayrollHistoryPayrollCategory>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany("EmployeePayrollHistoryPayrollCategory").HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<EntitlementPayrollCategory>().HasOne(typeof(PayrollCategoryBase), "CalculationBasisPayrollCategory").WithMany().HasForeignKey("CalculationBasisPayrollCategoryId");
            modelBuilder.Entity<EventProperty>().HasOne(typeof(BusinessEvent), "BusinessEvent").WithMany("EventProperty").HasForeignKey("BusinessEventId");
            modelBuilder.Entity<EventTemplateProperty>().HasOne(typeof(BusinessEventTemplate), "BusinessEventTemplate").WithMany("EventTemplateProperty").HasForeignKey("BusinessEventTemplateId");
            // ExemptPayrollCategoryMap references PayrollCategoryBase twice, and each reference
            // has its own inverse. Example: a row with SourcePayrollCategoryId 5 and
            // ExemptPayrollCategoryId 9 appears in category 5's ExemptPayrollCategoryMap and in
            // category 9's ExemptPayrollCategoryMap_ExemptPayrollCategoryId.
            modelBuilder.Entity<ExemptPayrollCategoryMap>().HasOne(typeof(PayrollCategoryBase), "ExemptPayrollCategory").WithMany("ExemptPayrollCategoryMap_ExemptPayrollCategoryId").HasForeignKey("ExemptPayrollCategoryId");
            modelBuilder.Entity<ExemptPayrollCategoryMap>().HasOne(typeof(PayrollCategoryBase), "PayrollCategoryBase").WithMany("ExemptPayrollCategoryMap").HasForeignKey("SourcePayrollCategoryId");
            modelBuilder.Entity<ExpensePayrollCategory>().HasOne(typeof(PayrollCategoryBase), "CalculationBasisPayrollCategory").WithMany().HasForeignKey("CalculationBasisPayrollCategoryId");
            modelBuilder.Entity<ExpensePayrollCategory>().HasOne(typeof(Account), "ExpenseAccount").WithMany().HasForeignKey("ExpenseAccountId");
            modelBuilder.Entity<ExpensePayrollCategory>().HasOne(typeof(PayrollCategoryBase), "LimitPayrollCategory").WithMany().HasForeignKey("LimitPayrollCategoryId");
            modelBuilder.Entity<FormPaymentSettings>().HasOne(typeof(BankingDetails), "BankingDetails").WithMany("FormPaymentSettings").HasForeignKey("BankingDetailsId");
            modelBuilder.Entity<GeneralAccountingEventLine>().HasOne(typeof(GeneralAccountingEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<GeneralAccountingEventLineTemplate>().HasOne(typeof(GeneralAccountingEventTemplate), "BusinessEventTemplate").WithMany("BusinessEventLineTemplate").HasForeignKey("BusinessEventTemplateId");
            // GroupPayrollCategoryMap has no inverse on either side. The group is the navigation
            // PayrollCategory on ParentGroupPayrollCategoryId and the member is
            // MemberPayrollCategory, so a category cannot navigate to its groups or its members.
            modelBuilder.Entity<GroupPayrollCategoryMap>().HasOne(typeof(PayrollCategory), "MemberPayrollCategory").WithMany().HasForeignKey("MemberPayrollCategoryId");
            modelBuilder.Entity<GroupPayrollCategoryMap>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("ParentGroupPayrollCategoryId");
            modelBuilder.Entity<IdentifierSequence>().HasOne(typeof(SequenceNumber), "SequenceNumber").WithMany("IdentifierSequence").HasForeignKey("SequenceNumberId");
            // InventoriedItem has two Location references. The one named Location uses
            // DefaultSellLocationId; DefaultReceiveLocation uses its own key.
            modelBuilder.Entity<InventoriedItem>().HasOne(typeof(Location), "DefaultReceiveLocation").WithMany().HasForeignKey("DefaultReceiveLocationId");
            modelBuilder.Entity<InventoriedItem>().HasOne(typeof(Item), "Item").WithMany("InventoriedItem").HasForeignKey("ItemId");
            modelBuilder.Entity<InventoriedItem>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("DefaultSellLocationId");
            // InventoryAdjustmentEvent lists its lines in AdjustmentInventoryEventLine, a name
            // that differs from the dependent type's.
            modelBuilder.Entity<InventoryAdjustmentEventLine>().HasOne(typeof(InventoryAdjustmentEvent), "InventoryAdjustmentEvent").WithMany("AdjustmentInventoryEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<InventoryAdjustmentEventLine>().HasOne(typeof(Item), "Item").WithMany().HasForeignKey("ItemId");
            modelBuilder.Entity<InventoryAdjustmentEventLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<InventoryAdjustmentEventLineTemplate>().HasOne(typeof(Item), "Item").WithMany().HasForeignKey("ItemId");
            modelBuilder.Entity<InventoryAdjustmentEventLineTemplate>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<InventoryCustomListValue>().HasOne(typeof(CustomListValue), "CustomListValue").WithMany("InventoryCustomListValue").HasForeignKey("CustomListValueId");
            modelBuilder.Entity<InventoryCustomListValue>().HasOne(typeof(Item), "Item").WithMany("InventoryCustomListValue").HasForeignKey("ItemId");
            modelBuilder.Entity<InventoryPool>().HasOne(typeof(Item), "Item").WithMany("InventoryPool").HasForeignKey("ItemId");
            modelBuilder.Entity<InventoryPool>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<InventoryTransaction>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AssetAccountId");
            modelBuilder.Entity<InventoryTransaction>().HasOne(typeof(BusinessEvent), "BusinessEvent").WithMany().HasForeignKey("BusinessEventId");
            modelBuilder.Entity<InventoryTransaction>().HasOne(typeof(Account), "CostOfSalesAccount").WithMany().HasForeignKey("CostOfSalesAccountId");
            // InventoryTransaction is listed by InventoryPool, Item and
            // NonFinancialInventoryEvent, but not by BusinessEvent or by either Account reference.
            modelBuilder.Entity<InventoryTransaction>().HasOne(typeof(InventoryPool), "InventoryPool").WithMany("InventoryTransaction").HasForeignKey("InventoryPoolId");
            modelBuilder.Entity<InventoryTransaction>().HasOne(typeof(Item), "Item").WithMany("InventoryTransaction").HasForeignKey("ItemId");
            modelBuilder.Entity<InventoryTransaction>().HasOne(typeof(NonFinancialInventoryEvent), "NonFinancialInventoryEvent").WithMany("InventoryTransaction").HasForeignKey("NonFinancialInventoryEventId");
            // Self-reference with the inverse Record, the same collection name that BusinessEvent,
            // Job and PayLiabilityEventLineBase use for their own relationships. The name is
            // resolved per principal type, so these do not clash. A transaction's Record holds the
            // transactions whose ReversedTransactionId points at it.
            modelBuilder.Entity<InventoryTransaction>().HasOne(typeof(InventoryTransaction), "ReversedTransaction").WithMany("Record").HasForeignKey("ReversedTransactionId");
            // The key is BusinessEventId even though the principal is SaleEvent, and SaleEvent
            // lists the schedules.
            modelBuilder.Entity<InvoicePaymentSchedule>().HasOne(typeof(SaleEvent), "SaleEvent").WithMany("InvoicePaymentSchedule").HasForeignKey("BusinessEventId");
            // Item keeps four Account references, each on its own key. The one named plainly
            // Account uses AssetAccountId, the same key InventoryTransaction uses for its Account
            // navigation.
            modelBuilder.Entity<Item>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AssetAccountId");
            modelBuilder.Entity<Item>().HasOne(typeof(Account), "CostOfSalesAccount").WithMany().HasForeignKey("CostOfSalesAccountId");
            modelBuilder.Entity<Item>().HasOne(typeof(Account), "ExpenseAccount").WithMany().HasForeignKey("ExpenseAccountId");
            modelBuilder.Entity<Item>().HasOne(typeof(Account), "IncomeAccount").WithMany().HasForeignKey("IncomeAccountId");
            modelBuilder.Entity<ItemActivity>().HasOne(typeof(Item), "Item").WithMany("ItemActivity").HasForeignKey("ItemId");
            // Auto-build rows hang off InventoriedItem twice: ItemAutoBuild through
            // BuiltInventoriedItemId, and ItemAutoBuildLine through ComponentInventoriedItemId.
            // The lines' own parent, ItemAutoBuild, is reached through BuiltItemId.
            modelBuilder.Entity<ItemAutoBuild>().HasOne(typeof(InventoriedItem), "InventoriedItem").WithMany("ItemAutoBuild").HasForeignKey("BuiltInventoriedItemId");
            modelBuilder.Entity<ItemAutoBuildLine>().HasOne(typeof(InventoriedItem), "InventoriedItem").WithMany("ItemAutoBuildLine").HasForeignKey("ComponentInventoriedItemId");
            modelBuilder.Entity<ItemAutoBuildLine>().HasOne(typeof(ItemAutoBuild), "ItemAutoBuild").WithMany("ItemAutoBuildLine").HasForeignKey("BuiltItemId");
            modelBuilder.Entity<ItemCustomFieldValue>().HasOne(typeof(Item), "Item").WithMany("ItemCustomFieldValue").HasForeignKey("ItemId");
            modelBuilder.Entity<ItemHistoryLine>().HasOne(typeof(Item), "Item").WithMany("ItemHistoryLine").HasForeignKey("ItemId");
            modelBuilder.Entity<ItemImage>().HasOne(typeof(Item), "Item").WithMany().HasForeignKey("ItemId");
            modelBuilder.Entity<ItemRegister>().HasOne(typeof(Item), "Item").WithMany("ItemRegister").HasForeignKey("ItemId");
            // A Job's customer is a Card on CustomerCardId, and Card lists its jobs.
            modelBuilder.Entity<Job>().HasOne(typeof(Card), "Card").WithMany("Job").HasForeignKey("CustomerCardId");
            // Job's parent is another Job on ParentPtr, with the children listed in Record. The
            // shape matches Account's ParentPtr self-reference, except that Account keeps no child
            // collection.
            modelBuilder.Entity<Job>().HasOne(typeof(Job), "ParentPtrJob").WithMany("Record").HasForeignKey("ParentPtr");
            modelBuilder.Entity<JobBalance>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<JobBalance>().HasOne(typeof(Job), "Job").WithMany("JobBalance").HasForeignKey("JobId");
            modelBuilder.Entity<JobBudget>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<JobBudget>().HasOne(typeof(Job), "Job").WithMany("JobBudget").HasForeignKey("JobId");
            // One-to-one, like CategoryCache: the unique JobId sits on JobCache.
            modelBuilder.Entity<JobCache>().HasOne(typeof(Job), "Job").WithOne("JobCache").HasForeignKey(typeof(JobCache), "JobId");
            modelBuilder.Entity<JobRegister>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<JobRegister>().HasOne(typeof(Job), "Job").WithMany("JobRegister").HasForeignKey("JobId");
            modelBuilder.Entity<JournalLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountRecordId");
            modelBuilder.Entity<JournalLine>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            // JournalLine hangs off JournalTransaction on JournalTransactionRecordId, and on the
            // next line JournalTransaction hangs off BusinessEvent on BusinessEventId. Each is
            // listed in a collection, so a business event reaches its journal lines in two steps.
            modelBuilder.Entity<JournalLine>().HasOne(typeof(JournalTransaction), "JournalTransaction").WithMany("JournalLine").HasForeignKey("JournalTransactionRecordId");
            modelBuilder.Entity<JournalTransaction>().HasOne(typeof(BusinessEvent), "BusinessEvent").WithMany("JournalTransaction").HasForeignKey("BusinessEventId");
            modelBuilder.Entity<JournalTransaction>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            // JournalTransaction references another JournalTransaction as Group with no inverse,
            // so grouped transactions are found only by querying on GroupId.
            modelBuilder.Entity<JournalTransaction>().HasOne(typeof(JournalTransaction), "Group").WithMany().HasForeignKey("GroupId");
            modelBuilder.Entity<JournalTransaction>().HasOne(typeof(User), "User").WithMany().HasForeignKey("UserId");
            modelBuilder.Entity<LinkedPayrollCategoryMap>().HasOne(typeof(PayrollCategory), "LinkedHourlyWagesPayrollCategory").WithMany().HasForeignKey("LinkedHourlyWagesPayrollCategoryId");
            // The parent here is typed EntitlementPayrollCategory and lists the maps. The linked
            // hourly wages category on the previous line is any PayrollCategory, with no inverse.
            modelBuilder.Entity<LinkedPayrollCategoryMap>().HasOne(typeof(EntitlementPayrollCategory), "PayrollCategory").WithMany("LinkedPayrollCategoryMap").HasForeignKey("ParentPayrollCategoryId");
            modelBuilder.Entity<LiveCardRegistration>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<Location>().HasOne(typeof(Address), "Address").WithMany("Location").HasForeignKey("AddressRecordId");
            modelBuilder.Entity<LoginSession>().HasOne(typeof(User), "User").WithMany("LoginSession").HasForeignKey("UserId");
            // The navigation named Account uses GSTInputTaxAdjustmentAccountId; the output
            // adjustment account has its own named navigation.
            modelBuilder.Entity<NZGSTReturnOptions>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("GSTInputTaxAdjustmentAccountId");
            modelBuilder.Entity<NZGSTReturnOptions>().HasOne(typeof(Account), "GSTOutputTaxAdjustmentAccount").WithMany().HasForeignKey("GSTOutputTaxAdjustmentAccountId");
            modelBuilder.Entity<NonFinancialInventoryEvent>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<NonFinancialInventoryEventLine>().HasOne(typeof(Item), "Item").WithMany().HasForeignKey("ItemId");
            modelBuilder.Entity<NonFinancialInventoryEventLine>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<NonFinancialInventoryEventLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<NonFinancialInventoryEventLine>().HasOne(typeof(NonFinancialInventoryEvent), "NonFinancialInventoryEvent").WithMany("NonFinancialInventoryEventLine").HasForeignKey("NonFinancialInventoryEventId");
            // The Osc bank entities form a chain from account to statement to line, with no
            // collections in either direction.
            modelBuilder.Entity<OscBankStatement>().HasOne(typeof(OscBankAccount), "OscBankAccount").WithMany().HasForeignKey("OscBankAccountId");
            modelBuilder.Entity<OscBankStatementLine>().HasOne(typeof(OscBankStatement), "OscBankStatement").WithMany().HasForeignKey("OscBankStatementId");
            // PayBillEventLineBase gives every derived pay-bill line its parent PayBillEvent and a
            // GainLossAccount. The two line types that follow each add a PurchaseEvent or
            // PurchaseOrder reference of their own.
            modelBuilder.Entity<PayBillEventLineBase>().HasOne(typeof(PayBillEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<PayBillEventLineBase>().HasOne(typeof(Account), "GainLossAccount").WithMany().HasForeignKey("GainLossAccountId");
            modelBuilder.Entity<PayBillToPurchaseEventLine>().HasOne(typeof(PurchaseEvent), "PurchaseEvent").WithMany().HasForeignKey("PurchaseEventId");
            modelBuilder.Entity<PayBillToPurchaseOrderLine>().HasOne(typeof(PurchaseOrder), "PurchaseOrder").WithMany().HasForeignKey("PurchaseOrderId");
            // PayLiabilityDetails points at an employee payment event and one of its lines, and at
            // its parent pay-liability line, which lists it in Record.
            modelBuilder.Entity<PayLiabilityDetails>().HasOne(typeof(EmployeePaymentEvent), "EmployeePaymentEvent").WithMany().HasForeignKey("EmployeePaymentEventId");
            modelBuilder.Entity<PayLiabilityDetails>().HasOne(typeof(EmployeePaymentEventLineBase), "EmployeePaymentEventLine").WithMany().HasForeignKey("EmployeePaymentEventLineId");
            modelBuilder.Entity<PayLiabilityDetails>().HasOne(typeof(PayLiabilityEventLineBase), "ParentBusinessEventLine").WithMany("Record").HasForeignKey("ParentBusinessEventLineId");
            modelBuilder.Entity<PayLiabilityEventLineBase>().HasOne(typeof(PayLiabilityEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<PayLiabilityEventLineBase>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            // Here, as for ReceiveRefundForPurchaseEventLine below, the parent link is set on the
            // line type itself rather than on a LineBase type. PayRefundEvent's BusinessEventLine
            // collection is paired with this type.
            modelBuilder.Entity<PayRefundForSaleEventLine>().HasOne(typeof(PayRefundEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<PayRefundForSaleEventLine>().HasOne(typeof(Account), "GainLossAccount").WithMany().HasForeignKey("GainLossAccountId");
            modelBuilder.Entity<PayRefundForSaleEventLine>().HasOne(typeof(SaleEvent), "SaleEvent").WithMany().HasForeignKey("SaleEventId");
            modelBuilder.Entity<PayRun>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("EmployeeId");
            // ProcessPayrollEmployeeFilter lists PayRun, PayRunCustomListValue and
            // PayRunEmployeeClassification rows. The last two also belong to a CustomListValue or
            // an EmploymentClassification, so they link the filter to those many-to-many.
            modelBuilder.Entity<PayRun>().HasOne(typeof(ProcessPayrollEmployeeFilter), "ProcessPayrollEmployeeFilter").WithMany("PayRun").HasForeignKey("ProcessPayrollEmployeeFilterId");
            modelBuilder.Entity<PayRunCustomListValue>().HasOne(typeof(CustomListValue), "CustomListValue").WithMany("PayRunCustomListValue").HasForeignKey("CustomListValueId");
            modelBuilder.Entity<PayRunCustomListValue>().HasOne(typeof(ProcessPayrollEmployeeFilter), "ProcessPayrollEmployeeFilter").WithMany("PayRunCustomListValue").HasForeignKey("ProcessPayrollEmployeeFilterId");
            modelBuilder.Entity<PayRunEmployeeClassification>().HasOne(typeof(EmploymentClassification), "EmploymentClassification").WithMany("PayRunEmployeeClassification").HasForeignKey("EmploymentClassificationId");
            modelBuilder.Entity<PayRunEmployeeClassification>().HasOne(typeof(ProcessPayrollEmployeeFilter), "ProcessPayrollEmployeeFilter").WithMany("PayRunEmployeeClassification").HasForeignKey("ProcessPayrollEmployeeFilterId");
            // PayRunTimesheetSelection ties an employee Card to a PayRun, and both list it.
            modelBuilder.Entity<PayRunTimesheetSelection>().HasOne(typeof(Card), "Card").WithMany("PayRunTimesheetSelection").HasForeignKey("EmployeeId");
            modelBuilder.Entity<PayRunTimesheetSelection>().HasOne(typeof(PayRun), "PayRun").WithMany("PayRunTimesheetSelection").HasForeignKey("PayRunId");
            modelBuilder.Entity<PaySuperannuationEventLine>().HasOne(typeof(EmployeePaymentEvent), "EmployeePaymentEvent").WithMany().HasForeignKey("EmployeePaymentEventId");
            modelBuilder.Entity<PaySuperannuationEventLine>().HasOne(typeof(EmployeePaymentEventLineBase), "EmployeePaymentEventLine").WithMany().HasForeignKey("EmployeePaymentEventLineId");
            // PaySuperannuationEvent lists its lines through PaySuperannuationEventLine on
            // ParentBusinessEventId. Each line also references an employee payment event, one of
            // that event's lines and a superannuation fund, none with an inverse.
            modelBuilder.Entity<PaySuperannuationEventLine>().HasOne(typeof(PaySuperannuationEvent), "PaySuperannuationEvent").WithMany("PaySuperannuationEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<PaySuperannuationEventLine>().HasOne(typeof(SuperannuationFund), "SuperannuationFund").WithMany().HasForeignKey("SuperannuationFundId");
            modelBuilder.Entity<PaymentDetails>().HasOne(typeof(PaymentMethod), "PaymentMethod").WithMany("PaymentDetails").HasForeignKey("PaymentMethodId");
            modelBuilder.Entity<PaymentSummarySession>().HasOne(typeof(ElectronicReportingSpecification), "ElectronicReportingSpecification").WithMany().HasForeignKey("ElectronicReportingSpecificationId");
            modelBuilder.Entity<PayrollCategory>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<PayrollHistory>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("EmpCardRecordId");
            // PayrollSettings reaches the active PayRun and the active StatePayrollTax through
            // keys prefixed with Active.
            modelBuilder.Entity<PayrollSettings>().HasOne(typeof(PayRun), "PayRun").WithMany().HasForeignKey("ActivePayRunId");
            modelBuilder.Entity<PayrollSettings>().HasOne(typeof(StatePayrollTax), "StatePayrollTax").WithMany().HasForeignKey("ActiveStatePayrollTaxRecordId");
            modelBuilder.Entity<PeriodicActivityHistory>().HasOne(typeof(YearlyActivityHistory), "YearlyActivityHistory").WithMany().HasForeignKey("YearlyActivityHistoryId");
            modelBuilder.Entity<PostEventComponent>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            // ProfitSplitAllocation references Account twice, as current earnings and retained
            // earnings, each on a RecordId key, and ProfitSplit lists the allocations.
            modelBuilder.Entity<ProfitSplitAllocation>().HasOne(typeof(Account), "CurrentEarningsAccount").WithMany().HasForeignKey("CurrentEarningsAccountRecordId");
            modelBuilder.Entity<ProfitSplitAllocation>().HasOne(typeof(ProfitSplit), "ProfitSplit").WithMany("ProfitSplitAllocation").HasForeignKey("ProfitSplitRecordId");
            modelBuilder.Entity<ProfitSplitAllocation>().HasOne(typeof(Account), "RetainedEarningsAccount").WithMany().HasForeignKey("RetainedEarningsAccountRecordId");
            // PurchaseEvent points back to the order and the quote it refers to, and PurchaseOrder
            // separately points at a BackOrderedPurchaseEvent. These are independent relationships
            // running in opposite directions between the same two types, neither with an inverse,
            // so setting one does not set the other.
            modelBuilder.Entity<PurchaseEvent>().HasOne(typeof(PurchaseOrder), "PurchaseOrder").WithMany().HasForeignKey("SourcePurchaseOrderId");
            modelBuilder.Entity<PurchaseEvent>().HasOne(typeof(PurchaseQuote), "PurchaseQuote").WithMany().HasForeignKey("SourcePurchaseQuoteId");
            modelBuilder.Entity<PurchaseEvent>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<PurchaseEvent>().HasOne(typeof(Term), "Term").WithMany("PurchaseEvent").HasForeignKey("TermsId");
            modelBuilder.Entity<PurchaseEventItemLine>().HasOne(typeof(Item), "Item").WithMany("PurchaseEventItemLine").HasForeignKey("ItemId");
            modelBuilder.Entity<PurchaseEventItemLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<PurchaseEventItemLineTemplate>().HasOne(typeof(Item), "Item").WithMany("PurchaseEventItemLineTemplate").HasForeignKey("ItemId");
            modelBuilder.Entity<PurchaseEventItemLineTemplate>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<PurchaseEventLineBase>().HasOne(typeof(PurchaseEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<PurchaseEventLineTemplateBase>().HasOne(typeof(PurchaseEventTemplate), "BusinessEventTemplate").WithMany("BusinessEventLineTemplate").HasForeignKey("BusinessEventTemplateId");
            modelBuilder.Entity<PurchaseEventTemplate>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<PurchaseEventTemplate>().HasOne(typeof(Term), "Term").WithMany("PurchaseEventTemplate").HasForeignKey("TermsId");
            modelBuilder.Entity<PurchaseOrder>().HasOne(typeof(PurchaseEvent), "BackOrderedPurchaseEvent").WithMany().HasForeignKey("BackOrderedPurchaseEventId");
            modelBuilder.Entity<PurchaseOrder>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<PurchaseOrder>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<PurchaseOrder>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<PurchaseOrder>().HasOne(typeof(PurchaseOrderTemplate), "PurchaseOrderTemplate").WithMany().HasForeignKey("SourceTemplateId");
            modelBuilder.Entity<PurchaseOrder>().HasOne(typeof(PurchaseQuote), "PurchaseQuote").WithMany().HasForeignKey("OriginatingQuoteId");
            modelBuilder.Entity<PurchaseOrder>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<PurchaseOrder>().HasOne(typeof(Term), "Term").WithMany("PurchaseOrder").HasForeignKey("TermsId");
            modelBuilder.Entity<PurchaseOrderFinancialLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<PurchaseOrderFinancialLine>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<PurchaseOrderFinancialLine>().HasOne(typeof(TaxTransaction), "TaxTransaction").WithMany().HasForeignKey("TaxTransactionId");
            modelBuilder.Entity<PurchaseOrderFinancialLineTemplate>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<PurchaseOrderFinancialLineTemplate>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<PurchaseOrderFinancialLineTemplate>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            modelBuilder.Entity<PurchaseOrderItemLine>().HasOne(typeof(Item), "Item").WithMany("PurchaseOrderItemLine").HasForeignKey("ItemId");
            modelBuilder.Entity<PurchaseOrderItemLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<PurchaseOrderItemLineTemplate>().HasOne(typeof(Item), "Item").WithMany("PurchaseOrderItemLineTemplate").HasForeignKey("ItemId");
            modelBuilder.Entity<PurchaseOrderItemLineTemplate>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<PurchaseOrderLine>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            // Order lines of every type deriving from PurchaseOrderLineBase hang off PurchaseOrder
            // through ParentPurchaseOrderId and its PurchaseOrderLine collection. Template lines
            // use ParentPurchaseOrderTemplateId in the same way.
            modelBuilder.Entity<PurchaseOrderLineBase>().HasOne(typeof(PurchaseOrder), "PurchaseOrder").WithMany("PurchaseOrderLine").HasForeignKey("ParentPurchaseOrderId");
            modelBuilder.Entity<PurchaseOrderLineTemplate>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<PurchaseOrderLineTemplateBase>().HasOne(typeof(PurchaseOrderTemplate), "PurchaseOrderTemplate").WithMany("PurchaseOrderLineTemplate").HasForeignKey("ParentPurchaseOrderTemplateId");
            modelBuilder.Entity<PurchaseOrderProperty>().HasOne(typeof(PurchaseOrder), "PurchaseOrder").WithMany("PurchaseOrderProperty").HasForeignKey("PurchaseOrderId");
            modelBuilder.Entity<PurchaseOrderTemplate>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<PurchaseOrderTemplate>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<PurchaseOrderTemplate>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<PurchaseOrderTemplate>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<PurchaseOrderTemplate>().HasOne(typeof(Term), "Term").WithMany("PurchaseOrderTemplate").HasForeignKey("TermsId");
            modelBuilder.Entity<PurchaseQuote>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<PurchaseQuote>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<PurchaseQuote>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<PurchaseQuote>().HasOne(typeof(PurchaseQuoteTemplate), "PurchaseQuoteTemplate").WithMany().HasForeignKey("SourceTemplateId");
            modelBuilder.Entity<PurchaseQuote>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<PurchaseQuote>().HasOne(typeof(Term), "Term").WithMany("PurchaseQuote").HasForeignKey("TermsId");
            modelBuilder.Entity<PurchaseQuoteFinancialLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<PurchaseQuoteFinancialLine>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<PurchaseQuoteFinancialLine>().HasOne(typeof(TaxTransaction), "TaxTransaction").WithMany().HasForeignKey("TaxTransactionId");
            modelBuilder.Entity<PurchaseQuoteFinancialLineTemplate>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<PurchaseQuoteFinancialLineTemplate>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<PurchaseQuoteFinancialLineTemplate>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            // Item keeps collections for the item lines of purchase and sale documents and for
            // their templates, with one inverse name per dependent type.
            modelBuilder.Entity<PurchaseQuoteItemLine>().HasOne(typeof(Item), "Item").WithMany("PurchaseQuoteItemLine").HasForeignKey("ItemId");
            modelBuilder.Entity<PurchaseQuoteItemLineTemplate>().HasOne(typeof(Item), "Item").WithMany("PurchaseQuoteItemLineTemplate").HasForeignKey("ItemId");
            modelBuilder.Entity<PurchaseQuoteLine>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<PurchaseQuoteLineBase>().HasOne(typeof(PurchaseQuote), "PurchaseQuote").WithMany("PurchaseQuoteLine").HasForeignKey("ParentPurchaseQuoteId");
            modelBuilder.Entity<PurchaseQuoteLineTemplate>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<PurchaseQuoteLineTemplateBase>().HasOne(typeof(PurchaseQuoteTemplate), "PurchaseQuoteTemplate").WithMany("PurchaseQuoteLineTemplate").HasForeignKey("ParentPurchaseQuoteTemplateId");
            modelBuilder.Entity<PurchaseQuoteProperty>().HasOne(typeof(PurchaseQuote), "PurchaseQuote").WithMany("PurchaseQuoteProperty").HasForeignKey("PurchaseQuoteId");
            modelBuilder.Entity<PurchaseQuoteTemplate>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<PurchaseQuoteTemplate>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<PurchaseQuoteTemplate>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<PurchaseQuoteTemplate>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<PurchaseQuoteTemplate>().HasOne(typeof(Term), "Term").WithMany("PurchaseQuoteTemplate").HasForeignKey("TermsId");
            // A PurchasedItem's supplier is a Card on SupplierId, and its TaxCode is on
            // BuyTaxCodeId; SoldItem below uses SellTaxCodeId.
            modelBuilder.Entity<PurchasedItem>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("SupplierId");
            modelBuilder.Entity<PurchasedItem>().HasOne(typeof(Item), "Item").WithMany("PurchasedItem").HasForeignKey("ItemId");
            modelBuilder.Entity<PurchasedItem>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("BuyTaxCodeId");
            modelBuilder.Entity<ReceiveItemEvent>().HasOne(typeof(PurchaseOrder), "PurchaseOrder").WithMany().HasForeignKey("SourcePurchaseOrderId");
            modelBuilder.Entity<ReceiveItemEventLine>().HasOne(typeof(Item), "Item").WithMany("ReceiveItemEventLine").HasForeignKey("ItemId");
            modelBuilder.Entity<ReceiveItemEventLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            // A received line can point at a PurchaseOrderItemLine, and that order line lists
            // every receipt line pointing at it.
            modelBuilder.Entity<ReceiveItemEventLine>().HasOne(typeof(PurchaseOrderItemLine), "PurchaseOrderItemLine").WithMany("ReceiveItemEventLine").HasForeignKey("PurchaseOrderItemLineId");
            modelBuilder.Entity<ReceiveItemEventLine>().HasOne(typeof(ReceiveItemEvent), "ReceiveItemEvent").WithMany("ReceiveItemEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<ReceiveItemEventLineTemplate>().HasOne(typeof(Item), "Item").WithMany("ReceiveItemEventLineTemplate").HasForeignKey("ItemId");
            modelBuilder.Entity<ReceivePaymentEvent>().HasOne(typeof(PaymentDetails), "PaymentDetails").WithMany("ReceivePaymentEvent").HasForeignKey("PaymentDetailsId");
            modelBuilder.Entity<ReceivePaymentEventLineBase>().HasOne(typeof(ReceivePaymentEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<ReceivePaymentEventLineBase>().HasOne(typeof(Account), "GainLossAccount").WithMany().HasForeignKey("GainLossAccountId");
            // A payment line for a SaleEvent leaves no inverse on the event. A payment line for a
            // SaleOrder, on the next line, is listed in the order's ReceivePaymentToSaleOrderLine
            // collection.
            modelBuilder.Entity<ReceivePaymentToSaleEventLine>().HasOne(typeof(SaleEvent), "SaleEvent").WithMany().HasForeignKey("SaleEventId");
            modelBuilder.Entity<ReceivePaymentToSaleOrderLine>().HasOne(typeof(SaleOrder), "SaleOrder").WithMany("ReceivePaymentToSaleOrderLine").HasForeignKey("SaleOrderId");
            modelBuilder.Entity<ReceiveRefundEvent>().HasOne(typeof(PaymentDetails), "PaymentDetails").WithMany("ReceiveRefundEvent").HasForeignKey("PaymentDetailsId");
            modelBuilder.Entity<ReceiveRefundForPurchaseEventLine>().HasOne(typeof(ReceiveRefundEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<ReceiveRefundForPurchaseEventLine>().HasOne(typeof(Account), "GainLossAccount").WithMany().HasForeignKey("GainLossAccountId");
            modelBuilder.Entity<ReceiveRefundForPurchaseEventLine>().HasOne(typeof(PurchaseEvent), "PurchaseEvent").WithMany().HasForeignKey("PurchaseEventId");
            // The report batch key is BatchId, which is not named after the navigation.
            modelBuilder.Entity<ReportBatchLine>().HasOne(typeof(ReportBatch), "ReportBatch").WithMany("ReportBatchLine").HasForeignKey("BatchId");
            modelBuilder.Entity<ReportableEmployeePaymentSummaryField>().HasOne(typeof(EmployeePaymentSummary), "EmployeePaymentSummary").WithMany("ReportableEmployeePaymentSummaryField").HasForeignKey("EmployeePaymentSummaryId");
            modelBuilder.Entity<ReportableEmployeePaymentSummaryField>().HasOne(typeof(ReportablePaymentSummaryField), "ReportablePaymentSummaryField").WithMany().HasForeignKey("ReportablePaymentSummaryFieldId");
            // ElectronicReportingSpecificationDataTemplate lists its fields, each field lists its
            // payroll category maps, and EmployeePaymentSummary lists its field values.
            modelBuilder.Entity<ReportablePaymentSummaryField>().HasOne(typeof(ElectronicReportingSpecificationDataTemplate), "ElectronicReportingSpecificationDataTemplate").WithMany("ReportablePaymentSummaryField").HasForeignKey("ElectronicReportingSpecificationDataTemplateId");
            modelBuilder.Entity<ReportablePaymentSummaryFieldPayrollCategoryMap>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<ReportablePaymentSummaryFieldPayrollCategoryMap>().HasOne(typeof(ReportablePaymentSummaryField), "ReportablePaymentSummaryField").WithMany("ReportablePaymentSummaryFieldPayrollCategoryMap").HasForeignKey("ReportablePaymentSummaryFieldId");
            // RoleEntitlement has no inverse on Role, while UserRole further down does.
            modelBuilder.Entity<RoleEntitlement>().HasOne(typeof(Role), "Role").WithMany().HasForeignKey("RoleId");
            // A SaleEvent may be listed by an ActivitySlipTransaction in its SaleEvent collection.
            // SaleOrder and SaleQuote reference the same type with no inverse.
            modelBuilder.Entity<SaleEvent>().HasOne(typeof(ActivitySlipTransaction), "ActivitySlipTransaction").WithMany("SaleEvent").HasForeignKey("ActivitySlipTransactionId");
            modelBuilder.Entity<SaleEvent>().HasOne(typeof(ActivityTransaction), "ActivityTransaction").WithMany().HasForeignKey("ActivityTransactionId");
            modelBuilder.Entity<SaleEvent>().HasOne(typeof(ReferralSource), "ReferralSource").WithMany().HasForeignKey("ReferralSourceId");
            // As with purchases, SaleEvent points back to its source order and quote, while
            // SaleOrder separately points at a BackOrderedSaleEvent; the two directions are
            // independent relationships.
            modelBuilder.Entity<SaleEvent>().HasOne(typeof(SaleOrder), "SaleOrder").WithMany().HasForeignKey("SourceSaleOrderId");
            modelBuilder.Entity<SaleEvent>().HasOne(typeof(SaleQuote), "SaleQuote").WithMany().HasForeignKey("SourceSaleQuoteId");
            modelBuilder.Entity<SaleEvent>().HasOne(typeof(Card), "SalesPerson").WithMany().HasForeignKey("SalesPersonId");
            modelBuilder.Entity<SaleEvent>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<SaleEvent>().HasOne(typeof(Term), "Term").WithMany("SaleEvent").HasForeignKey("TermsId");
            modelBuilder.Entity<SaleEventItemLine>().HasOne(typeof(Item), "Item").WithMany("SaleEventItemLine").HasForeignKey("ItemId");
            modelBuilder.Entity<SaleEventItemLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<SaleEventItemLineTemplate>().HasOne(typeof(Item), "Item").WithMany("SaleEventItemLineTemplate").HasForeignKey("ItemId");
            modelBuilder.Entity<SaleEventItemLineTemplate>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            // Every sale line type deriving from SaleEventLineBase gets its parent SaleEvent here
            // and is listed in that event's BusinessEventLine collection.
            modelBuilder.Entity<SaleEventLineBase>().HasOne(typeof(SaleEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<SaleEventLineTemplateBase>().HasOne(typeof(SaleEventTemplate), "BusinessEventTemplate").WithMany("BusinessEventLineTemplate").HasForeignKey("BusinessEventTemplateId");
            modelBuilder.Entity<SaleEventTemplate>().HasOne(typeof(ReferralSource), "ReferralSource").WithMany().HasForeignKey("ReferralSourceId");
            modelBuilder.Entity<SaleEventTemplate>().HasOne(typeof(Card), "SalesPerson").WithMany().HasForeignKey("SalesPersonId");
            modelBuilder.Entity<SaleEventTemplate>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<SaleEventTemplate>().HasOne(typeof(Term), "Term").WithMany("SaleEventTemplate").HasForeignKey("TermsId");
            modelBuilder.Entity<SaleEventTimeBillingLine>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<SaleEventTimeBillingLineTemplate>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(ActivitySlipTransaction), "ActivitySlipTransaction").WithMany().HasForeignKey("ActivitySlipTransactionId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(SaleEvent), "BackOrderedSaleEvent").WithMany().HasForeignKey("BackOrderedSaleEventId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(ReferralSource), "ReferralSource").WithMany().HasForeignKey("ReferralSourceId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(SaleOrderTemplate), "SaleOrderTemplate").WithMany().HasForeignKey("SourceTemplateId");
            // A SaleOrder's quote uses OriginatingQuoteId, as PurchaseOrder does, rather than the
            // SourceSaleQuoteId name used on SaleEvent.
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(SaleQuote), "SaleQuote").WithMany().HasForeignKey("OriginatingQuoteId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(Card), "SalesPerson").WithMany().HasForeignKey("SalesPersonId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<SaleOrder>().HasOne(typeof(Term), "Term").WithMany("SaleOrder").HasForeignKey("TermsId");
            modelBuilder.Entity<SaleOrderFinancialLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<SaleOrderFinancialLine>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<SaleOrderFinancialLine>().HasOne(typeof(TaxTransaction), "TaxTransaction").WithMany().HasForeignKey("TaxTransactionId");
            modelBuilder.Entity<SaleOrderFinancialLineTemplate>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<SaleOrderFinancialLineTemplate>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<SaleOrderFinancialLineTemplate>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            modelBuilder.Entity<SaleOrderItemLine>().HasOne(typeof(Item), "Item").WithMany("SaleOrderItemLine").HasForeignKey("ItemId");
            modelBuilder.Entity<SaleOrderItemLine>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            modelBuilder.Entity<SaleOrderItemLineTemplate>().HasOne(typeof(Item), "Item").WithMany("SaleOrderItemLineTemplate").HasForeignKey("ItemId");
            modelBuilder.Entity<SaleOrderItemLineTemplate>().HasOne(typeof(Location), "Location").WithMany().HasForeignKey("LocationId");
            // Sale orders and quotes follow the purchase pattern. Lines hang off ParentSaleOrderId
            // or ParentSaleQuoteId, template lines hang off the template's parent key, and
            // properties sit in their own collections.
            modelBuilder.Entity<SaleOrderLineBase>().HasOne(typeof(SaleOrder), "SaleOrder").WithMany("SaleOrderLine").HasForeignKey("ParentSaleOrderId");
            modelBuilder.Entity<SaleOrderLineTemplateBase>().HasOne(typeof(SaleOrderTemplate), "SaleOrderTemplate").WithMany("SaleOrderLineTemplate").HasForeignKey("ParentSaleOrderTemplateId");
            modelBuilder.Entity<SaleOrderProperty>().HasOne(typeof(SaleOrder), "SaleOrder").WithMany("SaleOrderProperty").HasForeignKey("SaleOrderId");
            modelBuilder.Entity<SaleOrderTemplate>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<SaleOrderTemplate>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<SaleOrderTemplate>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<SaleOrderTemplate>().HasOne(typeof(ReferralSource), "ReferralSource").WithMany().HasForeignKey("ReferralSourceId");
            modelBuilder.Entity<SaleOrderTemplate>().HasOne(typeof(Card), "SalesPerson").WithMany().HasForeignKey("SalesPersonId");
            modelBuilder.Entity<SaleOrderTemplate>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<SaleOrderTemplate>().HasOne(typeof(Term), "Term").WithMany("SaleOrderTemplate").HasForeignKey("TermsId");
            modelBuilder.Entity<SaleOrderTimeBillingLine>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<SaleOrderTimeBillingLineTemplate>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(ActivitySlipTransaction), "ActivitySlipTransaction").WithMany().HasForeignKey("ActivitySlipTransactionId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(ReferralSource), "ReferralSource").WithMany().HasForeignKey("ReferralSourceId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(SaleQuoteTemplate), "SaleQuoteTemplate").WithMany().HasForeignKey("SourceTemplateId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(Card), "SalesPerson").WithMany().HasForeignKey("SalesPersonId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<SaleQuote>().HasOne(typeof(Term), "Term").WithMany("SaleQuote").HasForeignKey("TermsId");
            modelBuilder.Entity<SaleQuoteFinancialLine>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<SaleQuoteFinancialLine>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<SaleQuoteFinancialLine>().HasOne(typeof(TaxTransaction), "TaxTransaction").WithMany().HasForeignKey("TaxTransactionId");
            modelBuilder.Entity<SaleQuoteFinancialLineTemplate>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<SaleQuoteFinancialLineTemplate>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<SaleQuoteFinancialLineTemplate>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            modelBuilder.Entity<SaleQuoteItemLine>().HasOne(typeof(Item), "Item").WithMany("SaleQuoteItemLine").HasForeignKey("ItemId");
            modelBuilder.Entity<SaleQuoteItemLineTemplate>().HasOne(typeof(Item), "Item").WithMany("SaleQuoteItemLineTemplate").HasForeignKey("ItemId");
            modelBuilder.Entity<SaleQuoteLineBase>().HasOne(typeof(SaleQuote), "SaleQuote").WithMany("SaleQuoteLine").HasForeignKey("ParentSaleQuoteId");
            modelBuilder.Entity<SaleQuoteLineTemplateBase>().HasOne(typeof(SaleQuoteTemplate), "SaleQuoteTemplate").WithMany("SaleQuoteLineTemplate").HasForeignKey("ParentSaleQuoteTemplateId");
            modelBuilder.Entity<SaleQuoteProperty>().HasOne(typeof(SaleQuote), "SaleQuote").WithMany("SaleQuoteProperty").HasForeignKey("SaleQuoteId");
            modelBuilder.Entity<SaleQuoteTemplate>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardId");
            modelBuilder.Entity<SaleQuoteTemplate>().HasOne(typeof(Category), "Category").WithMany().HasForeignKey("CategoryId");
            modelBuilder.Entity<SaleQuoteTemplate>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<SaleQuoteTemplate>().HasOne(typeof(ReferralSource), "ReferralSource").WithMany().HasForeignKey("ReferralSourceId");
            modelBuilder.Entity<SaleQuoteTemplate>().HasOne(typeof(Card), "SalesPerson").WithMany().HasForeignKey("SalesPersonId");
            modelBuilder.Entity<SaleQuoteTemplate>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<SaleQuoteTemplate>().HasOne(typeof(Term), "Term").WithMany("SaleQuoteTemplate").HasForeignKey("TermsId");
            modelBuilder.Entity<SaleQuoteTimeBillingLine>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            modelBuilder.Entity<SaleQuoteTimeBillingLineTemplate>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");
            // ScheduleAction joins an Action to a Schedule, and both list it.
            modelBuilder.Entity<ScheduleAction>().HasOne(typeof(Action), "Action").WithMany("ScheduleAction").HasForeignKey("ActionId");
            modelBuilder.Entity<ScheduleAction>().HasOne(typeof(Schedule), "Schedule").WithMany("ScheduleAction").HasForeignKey("ScheduleId");
            // Settling a purchase return references the PurchaseEvent on the event itself and
            // again on the to-purchase line type. The parent and gain or loss links are set once,
            // on SettlePurchaseReturnEventLineBase.
            modelBuilder.Entity<SettlePurchaseReturnEvent>().HasOne(typeof(PurchaseEvent), "PurchaseEvent").WithMany().HasForeignKey("PurchaseEventId");
            modelBuilder.Entity<SettlePurchaseReturnEventLineBase>().HasOne(typeof(SettlePurchaseReturnEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<SettlePurchaseReturnEventLineBase>().HasOne(typeof(Account), "GainLossAccount").WithMany().HasForeignKey("GainLossAccountId");
            modelBuilder.Entity<SettlePurchaseReturnToPurchaseEventLine>().HasOne(typeof(PurchaseEvent), "PurchaseEvent").WithMany().HasForeignKey("PurchaseEventId");
            modelBuilder.Entity<SettlePurchaseReturnToPurchaseOrderLine>().HasOne(typeof(PurchaseOrder), "PurchaseOrder").WithMany().HasForeignKey("PurchaseOrderId");
            // The sale-return settle types mirror the purchase ones, using SaleEvent and
            // SaleOrder.
            modelBuilder.Entity<SettleSaleReturnEvent>().HasOne(typeof(SaleEvent), "SaleEvent").WithMany().HasForeignKey("SaleEventId");
            modelBuilder.Entity<SettleSaleReturnEventLineBase>().HasOne(typeof(SettleSaleReturnEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<SettleSaleReturnEventLineBase>().HasOne(typeof(Account), "GainLossAccount").WithMany().HasForeignKey("GainLossAccountId");
            modelBuilder.Entity<SettleSaleReturnToSaleEventLine>().HasOne(typeof(SaleEvent), "SaleEvent").WithMany().HasForeignKey("SaleEventId");
            modelBuilder.Entity<SettleSaleReturnToSaleOrderLine>().HasOne(typeof(SaleOrder), "SaleOrder").WithMany().HasForeignKey("SaleOrderId");
            modelBuilder.Entity<SoldItem>().HasOne(typeof(Item), "Item").WithMany("SoldItem").HasForeignKey("ItemId");
            // SoldItem's PriceLevel reference uses TaxBasisRelatedPriceLevelId. Its price matrix
            // lines reference their own PriceLevel on PriceLevelId and are listed in
            // SoldItemPriceMatrixLine.
            modelBuilder.Entity<SoldItem>().HasOne(typeof(PriceLevel), "PriceLevel").WithMany().HasForeignKey("TaxBasisRelatedPriceLevelId");
            modelBuilder.Entity<SoldItem>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("SellTaxCodeId");
            modelBuilder.Entity<SoldItemPriceMatrixLine>().HasOne(typeof(PriceLevel), "PriceLevel").WithMany().HasForeignKey("PriceLevelId");
            modelBuilder.Entity<SoldItemPriceMatrixLine>().HasOne(typeof(SoldItem), "SoldItem").WithMany("SoldItemPriceMatrixLine").HasForeignKey("SoldItemId");
            modelBuilder.Entity<StatePayrollTaxPayrollCategory>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("PayrollCategoryId");
            modelBuilder.Entity<StatePayrollTaxPayrollCategory>().HasOne(typeof(StatePayrollTax), "StatePayrollTax").WithMany("StatePayrollTaxPayrollCategory").HasForeignKey("StatePayrollTaxId");
            // The SuperPortal info entities point at a BusinessEvent, a BusinessEventLine and each
            // other, with no inverse collections.
            modelBuilder.Entity<SuperPortalEventInfo>().HasOne(typeof(BusinessEvent), "BusinessEvent").WithMany().HasForeignKey("BusinessEventId");
            modelBuilder.Entity<SuperPortalEventLineInfo>().HasOne(typeof(BusinessEventLine), "BusinessEventLine").WithMany().HasForeignKey("BusinessEventLineId");
            modelBuilder.Entity<SuperPortalEventLineInfo>().HasOne(typeof(SuperPortalEventInfo), "SuperPortalEventInfo").WithMany().HasForeignKey("SuperPortalEventInfoId");
            modelBuilder.Entity<SuperannuationExpensePayrollCategory>().HasOne(typeof(Account), "ExpenseAccount").WithMany().HasForeignKey("ExpenseAccountId");
            modelBuilder.Entity<SuperannuationFund>().HasOne(typeof(IBoxSuperannuationFund), "IBoxSuperannuationFund").WithMany().HasForeignKey("IBoxSuperannuationFundId");
            modelBuilder.Entity<SuperannuationPayrollCategory>().HasOne(typeof(PayrollCategoryBase), "CalculationBasisPayrollCategory").WithMany().HasForeignKey("CalculationBasisPayrollCategoryId");
            modelBuilder.Entity<SuperannuationPayrollCategory>().HasOne(typeof(PayrollCategoryBase), "LimitPayrollCategory").WithMany().HasForeignKey("LimitPayrollCategoryId");
            // Supplier buying details mirror customer selling details: Card lists them through
            // SupplierId, and Comment and Term list them too.
            modelBuilder.Entity<SupplierBuyingDetails>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("ExpenseAccountId");
            modelBuilder.Entity<SupplierBuyingDetails>().HasOne(typeof(Card), "Card").WithMany("SupplierBuyingDetails").HasForeignKey("SupplierId");
            modelBuilder.Entity<SupplierBuyingDetails>().HasOne(typeof(Comment), "Comment").WithMany("SupplierBuyingDetails").HasForeignKey("CommentId");
            modelBuilder.Entity<SupplierBuyingDetails>().HasOne(typeof(TaxCode), "FreightTaxCode").WithMany().HasForeignKey("FreightTaxCodeId");
            modelBuilder.Entity<SupplierBuyingDetails>().HasOne(typeof(ShippingMethod), "ShippingMethod").WithMany().HasForeignKey("ShippingMethodId");
            modelBuilder.Entity<SupplierBuyingDetails>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            modelBuilder.Entity<SupplierBuyingDetails>().HasOne(typeof(Term), "Term").WithMany("SupplierBuyingDetails").HasForeignKey("TermsId");
            // SupplierPaymentDetails is listed by both BankingDetails and the supplier Card.
            modelBuilder.Entity<SupplierPaymentDetails>().HasOne(typeof(BankingDetails), "BankingDetails").WithMany("SupplierPaymentDetails").HasForeignKey("BankingDetailsId");
            modelBuilder.Entity<SupplierPaymentDetails>().HasOne(typeof(Card), "Card").WithMany("SupplierPaymentDetails").HasForeignKey("SupplierId");
            // TaxCode's Card is on CardRecordId, with no inverse.
            modelBuilder.Entity<TaxCode>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CardRecordId");
            // Each TaxCode has at most one collected-account row, because the link is one-to-one
            // with TaxCodeId on the row. An Account, by contrast, may appear in many such rows
            // through AccountRecordId. TaxCodePaidAccount below has the same shape.
            modelBuilder.Entity<TaxCodeCollectedAccount>().HasOne(typeof(Account), "Account").WithMany("TaxCodeCollectedAccount").HasForeignKey("AccountRecordId");
            modelBuilder.Entity<TaxCodeCollectedAccount>().HasOne(typeof(TaxCode), "TaxCode").WithOne("TaxCodeCollectedAccount").HasForeignKey(typeof(TaxCodeCollectedAccount), "TaxCodeId");
            modelBuilder.Entity<TaxCodePaidAccount>().HasOne(typeof(Account), "Account").WithMany("TaxCodePaidAccount").HasForeignKey("AccountRecordId");
            modelBuilder.Entity<TaxCodePaidAccount>().HasOne(typeof(TaxCode), "TaxCode").WithOne("TaxCodePaidAccount").HasForeignKey(typeof(TaxCodePaidAccount), "TaxCodeId");
            modelBuilder.Entity<TaxTableLine>().HasOne(typeof(TaxTable), "TaxTable").WithMany("TaxTableLine").HasForeignKey("TaxTableId");
            modelBuilder.Entity<TaxTransaction>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            modelBuilder.Entity<TaxTransactionComponent>().HasOne(typeof(Currency), "Currency").WithMany().HasForeignKey("ForeignCurrencyId");
            modelBuilder.Entity<TaxTransactionComponent>().HasOne(typeof(TaxCode), "TaxCode").WithMany().HasForeignKey("TaxCodeId");
            // A TaxTransaction lists its components. The components' TaxCode and Currency
            // references have no inverses.
            modelBuilder.Entity<TaxTransactionComponent>().HasOne(typeof(TaxTransaction), "TaxTransaction").WithMany("TaxTransactionComponent").HasForeignKey("TaxTransactionId");
            // TimeBillingTaskRegisters hangs off Activity through TimeBillingTaskId and lists
            // TimeBillingTaskRegister rows, a two-level chain like the payroll category registers.
            modelBuilder.Entity<TimeBillingTaskRegister>().HasOne(typeof(TimeBillingTaskRegisters), "TimeBillingTaskRegisters").WithMany("TimeBillingTaskRegister").HasForeignKey("TimeBillingTaskRegistersId");
            modelBuilder.Entity<TimeBillingTaskRegisters>().HasOne(typeof(Activity), "Activity").WithMany("TimeBillingTaskRegisters").HasForeignKey("TimeBillingTaskId");
            modelBuilder.Entity<TimeSheetEntryTransactionLine>().HasOne(typeof(TimeSheetEntryTransaction), "TimeSheetEntryTransaction").WithMany("TimeSheetEntryTransactionLine").HasForeignKey("TimeSheetEntryTransactionId");
            modelBuilder.Entity<TimeSheetEntryTransactionLine>().HasOne(typeof(TimesheetEntry), "TimesheetEntry").WithMany().HasForeignKey("TimeSheetEntryId");
            // Timesheet references Card twice: the navigation named Card uses CustCardRecordId,
            // and EmpCardRecord uses EmpCardRecordId.
            modelBuilder.Entity<Timesheet>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CustCardRecordId");
            modelBuilder.Entity<Timesheet>().HasOne(typeof(Card), "EmpCardRecord").WithMany().HasForeignKey("EmpCardRecordId");
            // TimesheetEntry also references Card twice, as Card on CustomerId and as Employee on
            // EmployeeId. Its PayrollCategory is on HourlyWagesPayrollCategoryId.
            modelBuilder.Entity<TimesheetEntry>().HasOne(typeof(Card), "Card").WithMany().HasForeignKey("CustomerId");
            modelBuilder.Entity<TimesheetEntry>().HasOne(typeof(Card), "Employee").WithMany().HasForeignKey("EmployeeId");
            modelBuilder.Entity<TimesheetEntry>().HasOne(typeof(Job), "Job").WithMany().HasForeignKey("JobId");
            modelBuilder.Entity<TimesheetEntry>().HasOne(typeof(PayrollCategory), "PayrollCategory").WithMany().HasForeignKey("HourlyWagesPayrollCategoryId");
            modelBuilder.Entity<TransferMoneyEvent>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            // Transfer money lines and line templates hang off their event and template through
            // the same ParentBusinessEventId and BusinessEventTemplateId names used by the other
            // families.
            modelBuilder.Entity<TransferMoneyEventLine>().HasOne(typeof(TransferMoneyEvent), "BusinessEvent").WithMany("BusinessEventLine").HasForeignKey("ParentBusinessEventId");
            modelBuilder.Entity<TransferMoneyEventLineTemplate>().HasOne(typeof(TransferMoneyEventTemplate), "BusinessEventTemplate").WithMany("BusinessEventLineTemplate").HasForeignKey("BusinessEventTemplateId");
            modelBuilder.Entity<TransferMoneyEventTemplate>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            modelBuilder.Entity<UserAudit>().HasOne(typeof(User), "User").WithMany().HasForeignKey("UserId");
            // User lists LoginSession, UserData, UserPreferences and UserRole rows, but not
            // UserAudit or UserProperty. UserPreferences uses UserRecordId as its key.
            modelBuilder.Entity<UserData>().HasOne(typeof(User), "User").WithMany("UserData").HasForeignKey("UserId");
            modelBuilder.Entity<UserPreferences>().HasOne(typeof(User), "User").WithMany("UserPreferences").HasForeignKey("UserRecordId");
            modelBuilder.Entity<UserProperty>().HasOne(typeof(User), "User").WithMany().HasForeignKey("UserId");
            modelBuilder.Entity<UserRole>().HasOne(typeof(Role), "Role").WithMany("UserRole").HasForeignKey("RoleId");
            modelBuilder.Entity<UserRole>().HasOne(typeof(User), "User").WithMany("UserRole").HasForeignKey("UserId");
            modelBuilder.Entity<WithheldComponent>().HasOne(typeof(Account), "Account").WithMany().HasForeignKey("AccountId");
            // YearlyActivityHistory references Activity with no inverse, and
            // PeriodicActivityHistory references YearlyActivityHistory the same way.
            modelBuilder.Entity<YearlyActivityHistory>().HasOne(typeof(Activity), "Activity").WithMany().HasForeignKey("ActivityId");

            // The collection is declared on a base class but its entries point at one derived class
            // only; the other classes under that base have nothing on the other side to pair it with.
            modelBuilder.Entity<HourlyGroupPayrollCategory>().Ignore("EmployeePayrollHistoryPayrollCategory");
            // Ignore applies only to the entity type it is called on, so each class that needs the
            // member dropped gets its own call.
            modelBuilder.Entity<WagesGroupPayrollCategory>().Ignore("EmployeePayrollHistoryPayrollCategory");
        }
    }
}

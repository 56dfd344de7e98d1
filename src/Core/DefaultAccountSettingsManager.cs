/*
 * Validates and stores the company's default account settings, each pairing a
 * DefaultAccountSettingType with an optional AccountId. The constructor fills a list of business
 * rules; each is a private Test method that returns false and sets a validation code when it
 * fails. The Validate overloads run those rules inside a unit of work. UpdateDefaultAccounts
 * validates a whole batch, throws on any error and lets a callback cancel on warnings. It then
 * saves the settings and repoints event templates whose electronic payment or undeposited funds
 * account changed, all in one unit of work. InitializeDefaultAccounts saves each setting
 * separately, ignoring three specific error codes.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.Services.API.Core;
using System.Linq;
using VALNEVIK.Huxley.Services.API.EntityServices;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using System.Data;
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Services.EventTemplates;
using VALNEVIK.Huxley.Services.API.Templates;
using Configuration = VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    internal partial class DefaultAccountSettingsManager : IBLDefaultAccountSettingsManager, IDefaultAccountSettingsManager, IValidator
    {
        /// <summary>
        /// The company file supplies every unit of work, the product profile used for the region
        /// and product code checks, the repository factory, and the application used to create the
        /// template services.
        /// </summary>
        private readonly ISAPICompanyFile _companyFile;
        /// <summary>
        /// Backing field for DefaultAccountSettingsRepository; it stays null until that property is
        /// first read.
        /// </summary>
        private IDefaultAccountSettingsRepository _defaultAccountSettingsRepository;

        public DefaultAccountSettingsManager(ISAPICompanyFile cf)
        {
            _companyFile = cf;
            // Runs here so the rule list is complete before any Validate, update or initialize
            // call on the instance.
            AddBusinessRules();
        }

        // Dependencies/Repositories.
        public IDefaultAccountSettingsRepository DefaultAccountSettingsRepository
        {
            get
            {
                // Created on first access and reused afterwards, so every rule and read in this
                // instance goes through one repository object.
                if (_defaultAccountSettingsRepository == null)
                {
                    _defaultAccountSettingsRepository = new DefaultAccountSettingsRepository();
                }

                return _defaultAccountSettingsRepository;
            }
        }

        // Constant definitions.
        // Lists of default account settings requiring different validations.
        private DefaultAccountSettingType[] NonEditableTypes
        {
            // A new array is built on each read. Settings of these types are rejected by the two
            // non-editable rules whenever HasChanged reports a difference from the stored row,
            // except in InitializeDefaultAccounts, which drops those codes.
            get
            {
                return new[]
                {
                    DefaultAccountSettingType.Tax,
                    DefaultAccountSettingType.RetainedEarnings
                };
            }
        }

        private DefaultAccountSettingType[] AuMustBeBankOrCreditCardTypes
        {
            get
            {
                // TestMustBeBankOrCreditCard checks these in addition to
                // MustBeBankOrCreditCardTypes, but only in the Australasia region at or above
                // VALNEVIKMasterInvoicing.
                return new[]
                {
                    DefaultAccountSettingType.BasPayment,
                    DefaultAccountSettingType.BasRefund
                };
            }
        }

        // Constant definitions.
        // Name of rule properties.
        private const string PROPERTY_ACCOUNT_ID = "AccountId";

        // The business rules.
        private readonly IList<IBusinessRule> _rules = new List<IBusinessRule>();

        /// <summary>
        /// Gets default account settings.
        /// </summary>
        /// <returns>An enumerable of default account settings.</returns>
        public IEnumerable<IDefaultAccountSetting> GetDefaultAccounts()
        {
            // Reads the stored settings through a fresh unit of work that is disposed when the
            // method returns.
            using (var uow = _companyFile.GetNewUnitOfWork(true))
            {
                return DefaultAccountSettingsRepository.GetDefaultAccounts(uow);
            }
        }

        /// <summary>
        /// Gets the IDefaultAccountSetting from the database by the specified DefaultAccountSettingType.
        /// </summary>
        /// <param name="defaultAccountSettingType">Type of the default account setting.</param>
        /// <returns></returns>
        public IDefaultAccountSetting GetDefaultAccount(DefaultAccountSettingType defaultAccountSettingType)
        {
            // Looks up the stored setting for one type in its own unit of work;
            // UpdateDefaultAccounts uses this to capture values before it writes.
            using (var uow = _companyFile.GetNewUnitOfWork(true))
            {
                return DefaultAccountSettingsRepository.GetDefaultAccount(uow, defaultAccountSettingType);
            }
        }

        /// <summary>
        /// Updates the default accounts.
        /// </summary>
        /// <param name="defaultAccounts">An enumerable of default account settings.</param>
        public void UpdateDefaultAccounts(IEnumerable<IDefaultAccountSetting> defaultAccounts)
        {
            // With a null callback, warnings never stop the update; see ProcessWarnings.
            UpdateDefaultAccounts(defaultAccounts, null);
        }

        /// <summary>
        /// Updates the default accounts.
        /// </summary>
        /// <param name="defaultAccounts">An enumerable of default account settings.</param>
        /// <param name="warningCallback">A delegate for handling warnings raised.</param>
        public void UpdateDefaultAccounts(IEnumerable<IDefaultAccountSetting> defaultAccounts,
            WarningsConfirmationDelegate warningCallback)
        {
            // Validation, the setting writes and the template updates all share this unit of work,
            // so nothing is saved unless the final SubmitChanges is reached; an error throw or a
            // declined warning leaves the stored settings as they were.
            using (var uow = _companyFile.GetNewUnitOfWork(false))
            {
                // Get all validation results such that they can be handled appropriately.
                var allValidationResults = GetValidationResults(uow, defaultAccounts);

                // Check for all error types.
                var errorValidationResults =
                    allValidationResults.Where(v => v.Severity == Severity.Error);

                // Every rule has run for every setting before this check, so the exception carries
                // all errors of the batch, not only the first one.
                if (errorValidationResults.Any())
                {
                    // One or more non compromised business object error(s) occurred, the transaction has been
                    // rolled back.
                    throw new HuxleyValidationException(errorValidationResults);
                }

                // Handle warnings.
                if (!ProcessWarnings(warningCallback, allValidationResults))
                {
                    // The callback declined the warnings; returning before SubmitChanges discards
                    // the whole batch.
                    return;
                }

                // Store the old accounts.
                var oldElectronicPaymentAccount = GetDefaultAccount(DefaultAccountSettingType.ElectronicPayment);
                // Both old values come from GetDefaultAccount, which opens its own unit of work,
                // and are read before UpdateItemsWithNoValidation writes, so they hold the stored
                // accounts the new ones are compared against below.
                var oldUndepositedFundsAccount = GetDefaultAccount(DefaultAccountSettingType.UndepositedFunds);

                // The rules were already checked above, so the rows go straight to the repository.
                UpdateItemsWithNoValidation(uow, defaultAccounts);

                // Determine whether the account or account record has changed. Handle account changes for
                // the following:
                // Electronic Payments.
                var ncAccount = defaultAccounts.FirstOrDefault(t => t.SettingType == DefaultAccountSettingType.ElectronicPayment);
                // Runs only when the batch holds an ElectronicPayment setting whose AccountId
                // differs from the stored one. For example, a change from account 10 to 12 moves
                // every template from GetGroupWithElectronicPaymentTemplates to 12, while an
                // unchanged or absent setting leaves the templates alone.
                if (ncAccount != null && ncAccount.AccountId != oldElectronicPaymentAccount.AccountId)
                {
                    // The service is created through the public interface and cast to the ISAPI
                    // one, whose unit-of-work overload is used for the template query below.
                    var templateService = (ISAPICashPaymentEventTemplateService)_companyFile.Application.CreateService<ICashPaymentEventTemplateService>(_companyFile);
                    var templates = templateService.GetGroupWithElectronicPaymentTemplates(uow);
                    foreach (var t in templates)
                    {
                        t.AccountId = ncAccount.AccountId;
                        // Each template update uses this method's unit of work and warning
                        // callback, so template changes are committed or dropped together with the
                        // settings.
                        WarningDelegateHelper.UpdateAndHandleWarnings<ISAPICashPaymentEventTemplate, ISAPIBusinessObjectService<ISAPICashPaymentEventTemplate>>(
                            (ISAPIBusinessObjectService<ISAPICashPaymentEventTemplate>)templateService, uow, t, warningCallback);
                    }                    
                }
                // Undeposited Funds and sub Cash Receipt and Quick Cash Payments.
                ncAccount = defaultAccounts.FirstOrDefault(t => t.SettingType == DefaultAccountSettingType.UndepositedFunds);
                // Same pattern as the electronic payment block, for the UndepositedFunds setting
                // and the templates returned by GetGroupWithUndepositedFundsTemplates.
                if (ncAccount != null && ncAccount.AccountId != oldUndepositedFundsAccount.AccountId)
                {
                    var templateService = (ISAPICashReceiptEventTemplateService)_companyFile.Application.CreateService<ICashReceiptEventTemplateService>(_companyFile);
                    var templates = templateService.GetGroupWithUndepositedFundsTemplates(uow);
                    foreach (var t in templates)
                    {
                        t.AccountId = ncAccount.AccountId;
                        WarningDelegateHelper.UpdateAndHandleWarnings<ISAPICashReceiptEventTemplate, ISAPIBusinessObjectService<ISAPICashReceiptEventTemplate>>(
                            (ISAPIBusinessObjectService<ISAPICashReceiptEventTemplate>)templateService, uow, t, warningCallback);
                    }
                }

                // The only commit in this method; the settings and any repointed templates are
                // saved together here.
                uow.SubmitChanges();
            }
        }

        private void UpdateItemsWithNoValidation(IUnitOfWork uow, IEnumerable<IDefaultAccountSetting> defaultAccounts)
        {
            // The cast to the concrete DefaultAccountSetting throws an InvalidCastException for
            // any other IDefaultAccountSetting implementation in the sequence.
            foreach (DefaultAccountSetting defaultAccountSetting in defaultAccounts)
            {
                UpdateItemWithNoValidation(uow, defaultAccountSetting);
            }
        }

        private void UpdateItemWithNoValidation(IUnitOfWork uow, IDefaultAccountSetting defaultAccountSetting)
        {
            // Writes without running any rule, so callers must validate first.
            DefaultAccountSettingsRepository.UpdateItem(uow, defaultAccountSetting);
        }

        /// <summary>
        /// Initializes the default account settings.
        /// </summary>
        /// <param name="defaultAccounts">An enumerable of default account settings.</param>
        public void InitializeDefaultAccounts(IEnumerable<IDefaultAccountSetting> defaultAccounts)
        {
            // Each setting is validated and saved on its own, so settings earlier in the sequence
            // stay saved if a later one throws.
            foreach (DefaultAccountSetting defAcc in defaultAccounts)
            {
                // Validate(object) checks the setting in its own unit of work, separate from the
                // one used for saving below.
                var errorValidationResults = Validate(defAcc).Where(v => v.Severity == Severity.Error);
                if (errorValidationResults.Any())
                {
                    // Drops the two non-editable codes and the blank-account code, so
                    // initialization may set Tax and RetainedEarnings accounts and leave required
                    // accounts empty. Any other error, such as a wrong account subtype, still
                    // throws and stops the loop.
                    var modifiedhErrors = errorValidationResults.Where(error => (ValidationCodes) error.Code
                                                                                != ValidationCodes.
                                                                                    DefaultAccountIdNonEditableOSX)
                        .Where(error => (ValidationCodes) error.Code
                                        != ValidationCodes.DefaultAccountTypeNonEditableOSX)
                        .Where(error => (ValidationCodes) error.Code != ValidationCodes.DefaultAccountIdIsBlank)
                        .ToList();

                    // check if errors survived initial screening
                    if (modifiedhErrors.Any())
                    {
                        throw new HuxleyValidationException(modifiedhErrors);
                    }
                }

                // A fresh unit of work per setting, committed straight away.
                using (var uow = _companyFile.GetNewUnitOfWork(false))
                {
                    UpdateItemWithNoValidation(uow, defAcc);
                    uow.SubmitChanges();
                }
            }
        }

        /// <summary>
        /// Fills _rules in a fixed order, which is also the order results come back in. Every rule
        /// is registered under PROPERTY_ACCOUNT_ID with RuleType.ValidateOnCreate, so validating by
        /// the property name "AccountId" runs all of them and any other name runs none.
        /// Error-severity rules block UpdateDefaultAccounts; warning-severity rules only reach the
        /// warning callback.
        /// </summary>
        private void AddBusinessRules()
        {
            var r1 = new BusinessRule(CommonBusinessRules.AccountIdExists, Severity.Error, PROPERTY_ACCOUNT_ID,
                "Account must exist", RuleType.ValidateOnCreate);
            _rules.Add(r1);

            var r1B = new BusinessRule(TestAccountIdNonEditable, Severity.Error, PROPERTY_ACCOUNT_ID,
                "The account id is non editable", RuleType.ValidateOnCreate);
            _rules.Add(r1B);

            var r1Bi = new BusinessRule(TestAccountTypeNonEditable, Severity.Error, PROPERTY_ACCOUNT_ID,
                "The account type is non editable", RuleType.ValidateOnCreate);
            _rules.Add(r1Bi);

            var r1Ai = new BusinessRule(TestAccountNotBlank, Severity.Error, PROPERTY_ACCOUNT_ID,
                "Account id cannot be blank", RuleType.ValidateOnCreate);
            _rules.Add(r1Ai);

            var r1A = new BusinessRule(TestMustBeBankOrCreditCard, Severity.Error, PROPERTY_ACCOUNT_ID,
                "Must be bank or credit card type", RuleType.ValidateOnCreate);
            _rules.Add(r1A);

            var r1C = new BusinessRule(TestUndepositedFundsSameAsElectronicPayments, Severity.Error, PROPERTY_ACCOUNT_ID,
                "Undeposited Funds Account cannot be same as Electronic Payment account", RuleType.ValidateOnCreate);
            _rules.Add(r1C);

            var r1D = new BusinessRule(TestLiabilityAccountCustomerDepositsHasOrderPayments, Severity.Error, PROPERTY_ACCOUNT_ID,
                "Liability Account Customer Deposits cannot be changed if there are Order Payments", RuleType.ValidateOnCreate);
            _rules.Add(r1D);

            var r5 = new BusinessRule(TestHistoricalAccountBalanceSheet, Severity.Error, PROPERTY_ACCOUNT_ID,
                "The Historical Balancing Account must be a balance sheet account", RuleType.ValidateOnCreate);
            _rules.Add(r5);

            var r5B = new BusinessRule(TestHistoricalAccountAssetLiability, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "The Historical Balancing Account is usually an equity account", RuleType.ValidateOnCreate);
            _rules.Add(r5B);

            var r6 = new BusinessRule(TestUsuallyAsset, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "Usually an asset account", RuleType.ValidateOnCreate);
            _rules.Add(r6);

            var r6B = new BusinessRule(TestUsuallyIncome, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "Usually an income account", RuleType.ValidateOnCreate);
            _rules.Add(r6B);

            var r7 = new BusinessRule(TestUsuallyLiability, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "Usually an liability account", RuleType.ValidateOnCreate);
            _rules.Add(r7);

            var r8 = new BusinessRule(TestUsuallyExpense, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "Usually an expense account", RuleType.ValidateOnCreate);
            _rules.Add(r8);

            var r8B = new BusinessRule(TestUsuallyExpenseOrCostOfSales, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "Usually an expense or cost of sales account", RuleType.ValidateOnCreate);
            _rules.Add(r8B);

            var r9 = new BusinessRule(TestUndepositedFundsChanged, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "Existing Deposits will not be included in bank deposits", RuleType.ValidateOnCreate);
            _rules.Add(r9);

            var r10 = new BusinessRule(TestElectronicPaymentChanged, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "Existing Disbursements are not remittable electronically", RuleType.ValidateOnCreate);
            _rules.Add(r10);

            var r11 = new BusinessRule(TestItemReceiptsSameAsTrackingPayables, Severity.Warning, PROPERTY_ACCOUNT_ID,
                "Liability Account for Item Receipts should not be same as Tracking Payables", RuleType.ValidateOnCreate);
            _rules.Add(r11);
        }

        /* The business rule for if the account id non editable */
        private bool TestAccountIdNonEditable(object businessObject, BusinessRuleArgs e)
        {
            // Each rule treats its inputs the same way: the business object as an
            // IDefaultAccountSetting, and the rule's data session as the IUnitOfWork that Validate
            // passed in.
            var obj = (IDefaultAccountSetting)businessObject;
            var uow = (IUnitOfWork)e.DataSession;

            var types = NonEditableTypes;

            // Only Tax and RetainedEarnings are checked; for them, any difference from the stored
            // row reported by HasChanged is an error.
            if (types.Contains(obj.SettingType))
            {
                if (DefaultAccountSettingsRepository.HasChanged(uow, obj))
                {
                    e.Result.Code = ValidationCodes.DefaultAccountIdNonEditableOSX;
                    return false;
                }
            }

            return true;
        }

        /* The business rule for if the account type non editable */
        private bool TestAccountTypeNonEditable(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;
            var uow = (IUnitOfWork)e.DataSession;

            var types = NonEditableTypes;

            // Same condition as TestAccountIdNonEditable with a different code, so a changed Tax
            // or RetainedEarnings setting yields both errors together.
            if (types.Contains(obj.SettingType))
            {
                if (DefaultAccountSettingsRepository.HasChanged(uow, obj))
                {
                    e.Result.Code = ValidationCodes.DefaultAccountTypeNonEditableOSX;
                    return false;
                }
            }

            return true;
        }

        /* The business rule for if the account id is blank */
        private bool TestAccountNotBlank(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;
            var uow = (IUnitOfWork)e.DataSession;

            // A set AccountId always passes; only a missing one can fail.
            if (obj.AccountId == null)
            {
                // Blank is allowed unless the type is in AccountIdNotBlankTypes. In the
                // Australasia region with a product code at or above VALNEVIKMasterInvoicing, the
                // types in AuAccountIdNotBlankTypes are also required.
                if (AccountIdNotBlankTypes.Contains(obj.SettingType) ||
                     (_companyFile.ProductProfile.ComplianceRegion == ComplianceRegion.Australasia && _companyFile.ProductProfile.ProductCode >= Configuration.ProductCode.VALNEVIKMasterInvoicing
                     && AuAccountIdNotBlankTypes.Contains(obj.SettingType)))
                {
                    // Discount is exempt while the company preferences have UseMultiCurrency off.
                    // In that case a Discount setting with a null AccountId passes; with
                    // multi-currency on it fails with DefaultAccountIdIsBlank.
                    if(obj.SettingType==DefaultAccountSettingType.Discount && !(_companyFile.RepositoryFactory.GetRepository<ISAPICompanyPreferences>() as ICompanyPreferencesRepository).GetPreferences(uow).UseMultiCurrency)
                    { return true; }

                    e.Result.Code = ValidationCodes.DefaultAccountIdIsBlank;
                    return false;
                }
            }

            return true;
        }

        private bool TestMustBeBankOrCreditCard(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;
            var uow = (IUnitOfWork)e.DataSession;

            // A null AccountId passes here; TestAccountNotBlank decides whether a blank is
            // allowed.
            if (obj.AccountId != null)
            {
                // The Australasia types BasPayment and BasRefund are added to the bank or credit
                // card check only from the VALNEVIKMasterInvoicing product code upward.
                if (MustBeBankOrCreditCardTypes.Contains(obj.SettingType) ||
                    (_companyFile.ProductProfile.ComplianceRegion == ComplianceRegion.Australasia && _companyFile.ProductProfile.ProductCode >= Configuration.ProductCode.VALNEVIKMasterInvoicing
                    && AuMustBeBankOrCreditCardTypes.Contains(obj.SettingType)))
                {
                    var account = DefaultAccountSettingsRepository.GetAccount(uow, obj.AccountId.Value);
                    // An AccountId with no matching account passes this rule; only a found account
                    // whose subtype is neither Bank nor CreditCard fails.
                    if (account != null)
                    {
                        if (account.SubType != SubAccountType.Bank &&
                            account.SubType != SubAccountType.CreditCard)
                        {
                            e.Result.Code = ValidationCodes.DefaultAccountMustBeBankOrCreditCardOSX;
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private bool TestUsuallyAsset(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;

            var types = UsuallyAssetTypes;

            if (types.Contains(obj.SettingType))
            {
                var code = ValidationCodes.DefaultAccountUsuallyAssetOSX;
                // TaxRefundPending keeps the asset check but reports its own, more specific code.
                if (obj.SettingType == DefaultAccountSettingType.TaxRefundPending)
                {
                    code = ValidationCodes.DefaultAccountTaxRefundPendingUsuallyAssetOSX;
                }

                // The object's own SettingType is passed in, so the type comparison inside
                // TestIsAccountType always matches and only the account's AccountType decides. For
                // example, a type in UsuallyAssetTypes pointing at a liability account yields the
                // warning.
                return TestIsAccountType(businessObject, e, obj.SettingType, AccountType.Asset, code);
            }

            return true;
        }

        private bool TestUsuallyIncome(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;

            var types = UsuallyIncomeTypes;

            if (types.Contains(obj.SettingType))
            {
                return TestIsAccountType(businessObject, e, obj.SettingType, AccountType.Income,
                    ValidationCodes.DefaultAccountUsuallyIncomeOSX);
            }

            return true;
        }

        private bool TestUsuallyLiability(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;

            var types = UsuallyLiabilityTypes;

            // In Australasia from VALNEVIKMasterInvoicing upward, TaxPayable is also expected to
            // be a liability. The more specific codes below replace the generic code for the types
            // listed.
            if (types.Contains(obj.SettingType) ||
                (_companyFile.ProductProfile.ComplianceRegion == ComplianceRegion.Australasia && _companyFile.ProductProfile.ProductCode >= Configuration.ProductCode.VALNEVIKMasterInvoicing
                && obj.SettingType == DefaultAccountSettingType.TaxPayable))
            {
                // The generic code is replaced for TrackingPayables, ItemReceipts and
                // CustomerDeposits; TaxPayable in Australasia keeps the generic one.
                var code = ValidationCodes.DefaultAccountUsuallyLiabilityOSX;
                if (obj.SettingType == DefaultAccountSettingType.TrackingPayables)
                {
                    code = ValidationCodes.DefaultAccountTrackingPayablesUsuallyLiabilityOSX;
                }
                else if (obj.SettingType == DefaultAccountSettingType.ItemReceipts)
                {
                    code = ValidationCodes.DefaultAccountItemReceiptsUsuallyLiabilityOSX;
                }
                else if (obj.SettingType == DefaultAccountSettingType.CustomerDeposits)
                {
                    code = ValidationCodes.DefaultAccountCustomerDepositsUsuallyLiabilityOSX;
                }

                return TestIsAccountType(businessObject, e, obj.SettingType, AccountType.Liability, code);
            }

            return true;
        }

        private bool TestUsuallyExpense(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;

            // Freight and FinanceChargeExpense are checked in every region;
            // BasLateFilingPenaltyExpense only in Australasia at or above VALNEVIKMasterInvoicing.
            // Only Freight gets its own code.
            if ((obj.SettingType == DefaultAccountSettingType.Freight ||
                (_companyFile.ProductProfile.ComplianceRegion == ComplianceRegion.Australasia && _companyFile.ProductProfile.ProductCode >= Configuration.ProductCode.VALNEVIKMasterInvoicing
                && obj.SettingType == DefaultAccountSettingType.BasLateFilingPenaltyExpense)
                || obj.SettingType == DefaultAccountSettingType.FinanceChargeExpense))
            {
                var code = ValidationCodes.DefaultAccountUsuallyExpenseOSX;

                if (obj.SettingType == DefaultAccountSettingType.Freight)
                {
                    code = ValidationCodes.DefaultAccountFreightUsuallyExpenseOSX;
                }

                return TestIsAccountType(businessObject, e, obj.SettingType, AccountType.Expense, code);
            }

            return true;
        }

        private bool TestUsuallyExpenseOrCostOfSales(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;

            var types = UsuallyExpenseOrCostOfSalesTypes;

            if (types.Contains(obj.SettingType))
            {
                var code = ValidationCodes.DefaultAccountUsuallyExpenseOrCostOfSalesOSX;

                if (obj.SettingType == DefaultAccountSettingType.Purchase)
                {
                    code = ValidationCodes.DefaultAccountPurchaseUsuallyExpenseOrCostOfSalesOSX;
                }
                else if (obj.SettingType == DefaultAccountSettingType.StockAdjustment)
                {
                    code = ValidationCodes.DefaultAccountStockAdjustmentUsuallyExpenseOrCostOfSalesOSX;
                }
                else if (obj.SettingType == DefaultAccountSettingType.ShrinkageExpense)
                {
                    code = ValidationCodes.DefaultAccountShrinkageExpenseUsuallyExpenseOrCostOfSalesOSX;
                }

                // TestIsExpenseCostOfSales accepts either Expense or CostOfSales, whereas
                // TestIsAccountType accepts a single AccountType.
                return TestIsExpenseCostOfSales(businessObject, e, obj.SettingType, code);
            }

            return true;
        }

        private bool TestHistoricalAccountBalanceSheet(object businessObject, BusinessRuleArgs e)
        {
            var uow = (IUnitOfWork)e.DataSession;

            var obj = (IDefaultAccountSetting)businessObject;
            // For HistoricalBalancing, an account whose IsProfitAndLossAccount is true is an error
            // here, while TestHistoricalAccountAssetLiability only warns on asset or liability
            // account types.
            if (obj.SettingType == DefaultAccountSettingType.HistoricalBalancing)
            {
                if (obj.AccountId != null)
                {
                    var account = DefaultAccountSettingsRepository.GetAccount(uow, obj.AccountId.Value);
                    if (account != null && account.IsProfitAndLossAccount)
                    {
                        e.Result.Code = ValidationCodes.HistoricalAccountMustBeBalanceSheetOSX;
                        return false;
                    }
                }
            }

            return true;
        }

        private bool TestHistoricalAccountAssetLiability(object businessObject, BusinessRuleArgs e)
        {
            var uow = (IUnitOfWork)e.DataSession;

            var obj = (IDefaultAccountSetting)businessObject;
            if (obj.SettingType == DefaultAccountSettingType.HistoricalBalancing)
            {
                if (obj.AccountId != null)
                {
                    var account = DefaultAccountSettingsRepository.GetAccount(uow, obj.AccountId.Value);
                    if (account != null)
                    {
                        if (account.AccountType == AccountType.Asset ||
                            account.AccountType == AccountType.Liability)
                        {
                            e.Result.Code = ValidationCodes.DefaultAccountHistoricalNotEquityOSX;
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private bool TestUndepositedFundsChanged(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;
            var uow = (IUnitOfWork)e.DataSession;

            // Any change that HasChanged reports for UndepositedFunds raises this warning; if the
            // caller proceeds, UpdateDefaultAccounts then moves the undeposited funds templates.
            if (obj.SettingType == DefaultAccountSettingType.UndepositedFunds)
            {
                if (DefaultAccountSettingsRepository.HasChanged(uow, obj))
                {
                    e.Result.Code = ValidationCodes.DefaultAccountUndepositedFundsChangedOSX;
                    return false;
                }
            }

            return true;
        }

        private bool TestElectronicPaymentChanged(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;
            var uow = (IUnitOfWork)e.DataSession;

            // Warning counterpart for ElectronicPayment, matching the electronic payment template
            // update in UpdateDefaultAccounts.
            if (obj.SettingType == DefaultAccountSettingType.ElectronicPayment)
            {
                if (DefaultAccountSettingsRepository.HasChanged(uow, obj))
                {
                    e.Result.Code = ValidationCodes.DefaultAccountElectronicPaymentChangedOSX;
                    return false;
                }
            }
            return true;
        }

        private bool TestUndepositedFundsSameAsElectronicPayments(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;

            // Checked from both sides with the same code: an UndepositedFunds setting against the
            // stored ElectronicPayment setting, and an ElectronicPayment setting against the
            // stored UndepositedFunds one. For example, saving UndepositedFunds as account 7 while
            // ElectronicPayment is stored as 7 fails, and every other setting type passes at once.
            if (obj.SettingType == DefaultAccountSettingType.UndepositedFunds)
            {
                return AccountIdsCannotBeSame(obj, DefaultAccountSettingType.ElectronicPayment, e,
                    ValidationCodes.DefaultAccountUndepositedFundsSameAsElectronicPaymentsOSX);
            }

            return obj.SettingType != DefaultAccountSettingType.ElectronicPayment || AccountIdsCannotBeSame(obj,
                       DefaultAccountSettingType.UndepositedFunds, e,
                       ValidationCodes.DefaultAccountUndepositedFundsSameAsElectronicPaymentsOSX);
        }

        private bool AccountIdsCannotBeSame(IDefaultAccountSetting accountSettingA,
            DefaultAccountSettingType accountSettingBType, BusinessRuleArgs e, ValidationCodes code)
        {
            var uow = (IUnitOfWork)e.DataSession;
            // The partner setting comes from the database, not from the batch being saved.
            // accountSettingB is dereferenced without a null check, so a stored row for the
            // partner type is expected. Two null AccountIds do not count as the same account.
            var accountSettingB = DefaultAccountSettingsRepository.GetDefaultAccount(uow, accountSettingBType);

            // Example: A with AccountId 5 against a stored B with 5 fails; A with a null AccountId
            // passes whatever B holds.
            if (accountSettingA.AccountId != null && accountSettingA.AccountId == accountSettingB.AccountId)
            {
                e.Result.Code = code;
                return false;
            }

            return true;
        }

        private bool TestLiabilityAccountCustomerDepositsHasOrderPayments(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;
            var uow = (IUnitOfWork)e.DataSession;

            if (obj.SettingType == DefaultAccountSettingType.CustomerDeposits)
            {
                // Fails only when the CustomerDeposits setting changed to a null AccountId while
                // open sale orders with payments exist; changing it to another account passes this
                // rule.
                if (DefaultAccountSettingsRepository.HasChanged(uow, obj))
                {
                    if (obj.AccountId == null)
                    {
                        if(((ISaleOrderRepository)_companyFile.RepositoryFactory.GetRepository<ISAPISaleOrder>()).HasOrdersWithPayments(uow, SaleOrderStatus.Open))
                        {
                            e.Result.Code = ValidationCodes.DefaultAccountLiabilityCustomerDepositsHasOrderPaymentsOSX;
                            return false;
                        }
                    }
                }                
            }
            return true;
        }

        private bool TestItemReceiptsSameAsTrackingPayables(object businessObject, BusinessRuleArgs e)
        {
            var obj = (IDefaultAccountSetting)businessObject;

            // Only ItemReceipts is compared, against the stored TrackingPayables setting; this
            // rule is registered as a warning, so a shared account does not block saving.
            return obj.SettingType != DefaultAccountSettingType.ItemReceipts || AccountIdsCannotBeSame(obj,
                       DefaultAccountSettingType.TrackingPayables, e,
                       ValidationCodes.DefaultAccountItemReceiptsSameAsTrackingPayablesOSX);
        }

        private bool TestIsAccountType(object businessObject, BusinessRuleArgs e,
            DefaultAccountSettingType settingType, AccountType accountType, ValidationCodes code)
        {
            var uow = (IUnitOfWork)e.DataSession;

            var obj = (IDefaultAccountSetting)businessObject;
            // Returns true when the setting type differs, the AccountId is null or no account is
            // found; only a found account of another AccountType fails with the given code.
            if (obj.SettingType == settingType)
            {
                if (obj.AccountId != null)
                {
                    var account = DefaultAccountSettingsRepository.GetAccount(uow, obj.AccountId.Value);
                    if (account != null)
                    {
                        if (account.AccountType != accountType)
                        {
                            e.Result.Code = code;
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private bool TestIsExpenseCostOfSales(object businessObject, BusinessRuleArgs e,
            DefaultAccountSettingType settingType, ValidationCodes code)
        {
            var uow = (IUnitOfWork)e.DataSession;

            var obj = (IDefaultAccountSetting)businessObject;
            // Same flow as TestIsAccountType, except that two account types are accepted.
            if (obj.SettingType == settingType)
            {
                if (obj.AccountId != null)
                {
                    var account = DefaultAccountSettingsRepository.GetAccount(uow, obj.AccountId.Value);
                    if (account != null &&
                        account.AccountType != AccountType.Expense &&
                        account.AccountType != AccountType.CostOfSales)
                    {
                        e.Result.Code = code;
                        return false;
                    }
                }
            }

            return true;
        }

        // IValidator members.
        public IEnumerable<IValidationResult> Validate(object entity)
        {
            // The cast throws for an entity that is not an IDefaultAccountSetting; the empty
            // property name below selects every rule.
            var model = (IDefaultAccountSetting)entity;

            using (var uow = _companyFile.GetNewUnitOfWork(false))
            {
                // The helper returns a fully built list, so the results are complete before this
                // unit of work is disposed.
                return Validate(uow, model, string.Empty);
            }
        }

        public IEnumerable<IValidationResult> Validate(object entity, string propertyName)
        {
            // A null or empty propertyName reaches the helper unchanged and runs every rule.
            return Validate(entity, new List<string> { propertyName });
        }

        public IEnumerable<IValidationResult> Validate(object entity, IEnumerable<string> propertyNames)
        {
            var results = new List<IValidationResult>();
            // Null entities and types that are not IDomainObject are rejected with a
            // HuxleyApplicationException; the IDefaultAccountSetting cast runs before the
            // IDomainObject check.
            if (entity == null)
            {
                throw new HuxleyApplicationException(ExceptionCodes.InvalidEntityBeingValidated);
            }

            var defaultAccountSetting = (IDefaultAccountSetting)entity;

            var typeToValidate = entity.GetType();
            if (!typeof(IDomainObject).IsAssignableFrom(typeToValidate))
            {
                throw new HuxleyApplicationException(ExceptionCodes.UnexpectedError, "Type is not IDomainObject");
            }

            using (var uow = _companyFile.GetNewUnitOfWork(false))
            {
                // All property names share one unit of work and their results are concatenated, so
                // naming "AccountId" twice doubles the results, and an empty-string name runs
                // every rule.
                foreach (var propName in propertyNames)
                {
                    var valResults = Validate(uow, defaultAccountSetting, propName);
                    results.AddRange(valResults);
                }
            }

            return results;
        }

        public IEnumerable<IBusinessRuleDescriptor> GetValidationRules(Type t)
        {
            var ret = new List<IBusinessRuleDescriptor>();
            // One descriptor per rule, in registration order.
            foreach (var rule in _rules)
            {
                var ruleDescriptor = new BusinessRuleDescriptor(t, rule);
                ret.Add(ruleDescriptor);
            }

            return ret;
        }

        // Helpers.
        private IEnumerable<IValidationResult> Validate(IDataSession ds, IDefaultAccountSetting defaultAccountSetting,
            string propertyName)
        {
            var results = new List<IValidationResult>();
            // An empty name selects all rules; otherwise only the rules registered under that
            // property run.
            var rules = String.IsNullOrEmpty(propertyName) ? _rules : GetRulesByProperty(propertyName);
            foreach (var rule in rules)
            {
                // Only results with a non-zero Code are kept; each Test method sets e.Result.Code
                // on every path that returns false.
                var res = rule.ValidateRule(defaultAccountSetting, _companyFile, ds).Where(r => (uint)r.Code != 0);
                results.AddRange(res);
            }

            return results;
        }

        protected IEnumerable<IBusinessRule> GetRulesByProperty(string property)
        {
            // A lazy filter over _rules, evaluated when the Validate helper enumerates it.
            return _rules.Where(r => r.PropertyName == property);
        }

        private static bool ProcessWarnings(WarningsConfirmationDelegate warningCallback,
            IEnumerable<IValidationResult> validationResults)
        {
            var warnings = validationResults.Where(v => v.Severity == Severity.Warning);
            // With no callback or no warnings, this returns true without calling anything;
            // otherwise the callback receives every warning of the batch at once, and its Proceed
            // flag decides.
            if (warningCallback != null && warnings.Any())
            {
                var eventArgs = new WarningsConfirmationEventArgs(warnings);
                warningCallback(eventArgs);
                if (!eventArgs.Proceed)
                {
                    return false;
                }
            }

            return true;
        }

        private IEnumerable<IValidationResult> GetValidationResults(IUnitOfWork uow,
            IEnumerable<IDefaultAccountSetting> defaultAccounts)
        {
            var res = new List<IValidationResult>();

            // Runs every rule for every setting in the caller's unit of work and pools the
            // results, so UpdateDefaultAccounts sees the whole batch; the concrete cast throws for
            // other implementations.
            foreach (DefaultAccountSetting defaultAccountSetting in defaultAccounts)
            {
                res.AddRange(Validate(uow, defaultAccountSetting, string.Empty));
            }

            return res;
        }

    }
}

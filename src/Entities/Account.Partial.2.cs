namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.Utilities.General;

    public partial class Account : ISAPIAccount, IIntAccount
    {
        private TrackingReference<string> _trackedIdentifier = new TrackingReference<string>();
        private TrackingReference<int?> _trackedCurrencyId = new TrackingReference<int?>();
        private TrackingReference<bool> _trackedIsHeader = new TrackingReference<bool>();
        private TrackingReference<decimal> _trackedOpeningBalance = new TrackingReference<decimal>();
        private TrackingReference<decimal> _trackedOpeningBalanceForeign = new TrackingReference<decimal>();
        private TrackingReference<SubAccountType> _trackedSubType = new TrackingReference<SubAccountType>();
        private TrackingReference<int?> _trackedParentId = new TrackingReference<int?>();

        [NonSerialized]
        private IMutableAmount _openingBalanceAmount;

        /// <summary>
        /// Balance-sheet types (Asset, Liability, Equity) map to true. Every other type, including
        /// None, counts as profit and loss. A type missing from this map throws on lookup.
        /// </summary>
        private static readonly ImmutableDictionary<AccountType, bool> _balanceSheetMap = new ImmutableDictionary<AccountType, bool>(new Dictionary<AccountType, bool>
        {
            { AccountType.None, false },
            { AccountType.Asset, true },
            { AccountType.Liability, true },
            { AccountType.Equity, true },
            { AccountType.Income, false },
            { AccountType.CostOfSales, false },
            { AccountType.Expense, false },
            { AccountType.OtherIncome, false },
            { AccountType.OtherExpense, false },
        });

        /// <summary>
        /// True means the account's normal balance is a credit, so credit amounts raise
        /// ConversionOpeningBalance in AddToOpenBalance.
        /// </summary>
        private static readonly ImmutableDictionary<AccountType, bool> _isCreditMap = new ImmutableDictionary<AccountType, bool>(new Dictionary<AccountType, bool>
        {
            { AccountType.None, false },
            { AccountType.Asset, false },
            { AccountType.Liability, true },
            { AccountType.Equity, true },
            { AccountType.Income, true },
            { AccountType.CostOfSales, false },
            { AccountType.Expense, false },
            { AccountType.OtherIncome, true },
            { AccountType.OtherExpense, false },
        });

        /// <summary>
        /// Each sub type fixes its account type. OnSubAcctTypeChanged uses this map to keep
        /// AcctType in step, so a new SubAccountType must be added here or setting it will throw.
        /// </summary>
        private static readonly ImmutableDictionary<SubAccountType, AccountType> _typeMap = new ImmutableDictionary<SubAccountType, AccountType>(new Dictionary<SubAccountType, AccountType>
        {
            { SubAccountType.None, AccountType.None },
            { SubAccountType.Bank, AccountType.Asset },
            { SubAccountType.AccountsReceivable, AccountType.Asset },
            { SubAccountType.OtherCurrentAssets, AccountType.Asset },
            { SubAccountType.FixedAssets, AccountType.Asset },
            { SubAccountType.OtherAssets, AccountType.Asset },
            { SubAccountType.CreditCard, AccountType.Liability },
            { SubAccountType.AccountsPayable, AccountType.Liability },
            { SubAccountType.OtherCurrentLiabilities, AccountType.Liability },
            { SubAccountType.LongTermLiabilities, AccountType.Liability },
            { SubAccountType.OtherLiabilities, AccountType.Liability },
            { SubAccountType.Equity, AccountType.Equity },
            { SubAccountType.Income, AccountType.Income },
            { SubAccountType.OtherIncome, AccountType.OtherIncome },
            { SubAccountType.CostOfSales, AccountType.CostOfSales },
            { SubAccountType.Expense, AccountType.Expense },
            { SubAccountType.OtherExpense, AccountType.OtherExpense },
        });

        /// <summary>
        /// Copy constructor used by Clone. this() runs first, so the collections, defaults and
        /// opening-balance wrapper exist before Copy overwrites them.
        /// </summary>
        protected Account(Account source) : this()
        {
            Copy(source);
        }

        public override int Id => RecordID;

        /// <summary>
        /// Nothing in this class reads this flag.
        /// </summary>
        public bool UseSuppliedUid { get; set; }

        public ITaxCode LinkedTaxCode
        {
            get => TaxCode;
            set
            {
                // Assigns only when the new value differs both by reference and by Equals, so an
                // equal but distinct instance does not trigger a change. The cast throws if the
                // value is an ITaxCode that is not a TaxCode.
                if (!ReferenceEquals(TaxCode, value) &&
                    (TaxCode == null || !TaxCode.Equals(value)))
                {
                    TaxCode = (TaxCode)value;
                }
            }
        }

        public ICurrency LinkedCurrency
        {
            get => Currency;
            set
            {
                // Both branches raise PropertyChanging before calling the Currency setter, which
                // raises it again when the reference differs. Setting Currency also rewrites
                // _ForeignCurrencyId.
                if (value == null)
                {
                    SendPropertyChanging();
                    Currency = null;
                }
                else
                {
                    SendPropertyChanging();
                    Currency = (Currency)value;
                }
            }
        }

        [MapPropertyFrom(nameof(ParentPtr))]
        int? IAccount.ParentAccountId
        {
            get => ParentPtr;
            set => ParentPtr = value;
        }

        [MapPropertyFrom(nameof(ParentPtr))]
        int? ISAPIAccount.ParentAccountId
        {
            get => ParentPtr;
            set => ParentPtr = value;
        }

        [MapPropertyFrom(nameof(AcctType))]
        public AccountType AccountType => (AccountType)AcctType;

        [MapPropertyFrom(nameof(SubAcctType))]
        public SubAccountType SubType
        {
            get => (SubAccountType)SubAcctType;
            // Goes through SubAcctType so OnSubAcctTypeChanged also updates AcctType.
            set => SubAcctType = Convert.ToInt16(value);
        }

        CashFlowClassification IAccount.ClassificationForStatementOfCashFlow
        {
            get => (CashFlowClassification)ClassificationForStatementOfCashFlow;
            set => ClassificationForStatementOfCashFlow = Convert.ToInt16(value);
        }

        bool IAccount.DisplayInLocalCurrency
        {
            get => DisplayInLocalCurrency;
            set => DisplayInLocalCurrency = value;
        }

        public int Level => ChartLevel;

        int ISAPIAccount.Level
        {
            get => ChartLevel;
            // Narrowing cast; a value outside the short range wraps silently.
            set => ChartLevel = (short)value;
        }

        [MapPropertyFrom(nameof(ConversionOpeningBalance))]
        IMutableAmount IAccount.OpeningBalance
        {
            get
            {
                // Lazily creates the wrapper because deserialization skips the constructor and the
                // field is NonSerialized.
                InitializeOpeningBalance();

                return this._openingBalanceAmount;
            }
        }

        decimal IAccount.OpeningBalanceForeign
        {
            get => ConversionOpeningBalanceForeign;
            set => ConversionOpeningBalanceForeign = value;
        }

        private void InitializeOpeningBalance()
        {
            // The wrapper holds no value of its own. Reads and writes go straight to
            // ConversionOpeningBalance, so they get that setter's range check and change events.
            this._openingBalanceAmount ??= new MutableAmount(
                    () => this.ConversionOpeningBalance,
                    _v => this.ConversionOpeningBalance = _v
                );
        }

        /// <summary>
        /// Restores the NonSerialized opening-balance wrapper after binary deserialization.
        /// </summary>
        [OnDeserialized()]
        protected void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeOpeningBalance();
        }
        public IMutableAmount OpeningBalance => ((IAccount)this).OpeningBalance;
        /// <summary>
        /// A value object, not a mapped column. PrepareForInsert and PrepareForUpdate copy it into
        /// the AccountBankDetail collection; when null, those steps leave the bank records
        /// untouched.
        /// </summary>
        [MapPropertyFrom(nameof(AccountBankDetail))]
        public IAccountBankDetail BankingDetails { get; set; }
        /// <summary>
        /// True whenever a foreign currency id is set, even if the Currency navigation is not
        /// loaded.
        /// </summary>
        public bool IsForeignCurrency => this._ForeignCurrencyId.HasValue;
        public bool IsPostable => !IsHeader && !PostingDisabled;

        [MapPropertyFrom(nameof(TaxCodeRecordId))]
        public int? TaxCodeId
        {
            get => TaxCodeRecordId;
            set => TaxCodeRecordId = value;
        }

        /// <summary>
        /// A header account is never a payment account, whatever its sub type.
        /// </summary>
        public bool IsPaymentAccount => !IsHeader && (SubType == SubAccountType.Bank || SubType == SubAccountType.CreditCard);

        DateTime? IAccount.LastReconcileDate => LastReconcileDate;

        DateTime? ISAPIAccount.LastReconcileDate
        {
            get => LastReconcileDate;
            set => LastReconcileDate = value;
        }

        /// <summary>
        /// Increments the open balance, taking into account the direction on the account, and the type of amount.
        /// </summary>
        /// <param name="amount">The amount to add</param>
        /// <param name="isCreditAmount">Indicates if the amount to add is a debit/credit</param>
        public void AddToOpenBalance(decimal amount, bool isCreditAmount)
        {
            // Adds when the amount's side matches the account's normal side and subtracts
            // otherwise. Example: a Liability (credit) account at 100 becomes 120 after a credit
            // of 20 and 80 after a debit of 20. The setter's range check can throw here.
            if (IsCredit && isCreditAmount || !IsCredit && !isCreditAmount)
            {
                ConversionOpeningBalance += amount;
            }
            else
            {
                ConversionOpeningBalance -= amount;
            }
        }

        public ISAPIAccount Clone()
        {
            return new Account(this);
        }
        protected void Copy(Account account)
        {
            // Only the first bank detail is cloned, so the copy holds at most one.
            CopyEntity(account);

            if (account.AccountBankDetail.Any())
            {
                AccountBankDetail accntBankDetail = account.AccountBankDetail.First().Clone();
                AccountBankDetail.Add(accntBankDetail);
            }

            if (account.BankingDetails != null)
            {
                // The cast throws if BankingDetails is any IAccountBankDetail other than
                // AccountBankDetailVO.
                BankingDetails = ((AccountBankDetailVO)account.BankingDetails).Clone();
            }

            // These assign the source's TrackingReference instances rather than copying their
            // values, so the clone and the source share the same tracked originals.
            if (account._trackedOpeningBalance != null)
            {
                _trackedOpeningBalance = account._trackedOpeningBalance;
            }

            if (account._trackedOpeningBalanceForeign != null)
            {
                _trackedOpeningBalanceForeign = account._trackedOpeningBalanceForeign;
            }

            if (account._trackedCurrencyId != null)
            {
                _trackedCurrencyId = account._trackedCurrencyId;
            }

            if (account._trackedIsHeader != null)
            {
                _trackedIsHeader = account._trackedIsHeader;
            }

            if (account._trackedSubType != null)
            {
                _trackedSubType = account._trackedSubType;
            }

            if (account._trackedIdentifier != null)
            {
                _trackedIdentifier = account._trackedIdentifier;
            }

            if (account._trackedParentId != null)
            {
                _trackedParentId = account._trackedParentId;
            }
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var lstAttach = new List<IPersistable>();
            // Only a bank detail that already has a database id (RecordID > 0) is attached; new
            // ones are left to the insert path.
            if (this.AccountBankDetail.Count > 0 && this.AccountBankDetail.First().RecordID > 0)
            {
                lstAttach.Add(this.AccountBankDetail.First());
            }

            return base.GetListForAttach().Concat(lstAttach);
        }

        /// <summary>
        /// Builds the single bank-detail record from BankingDetails before insert. Does nothing
        /// when BankingDetails is null.
        /// </summary>
        public override void PrepareForInsert()
        {
            if (this.BankingDetails == null)
            {
                return;
            }

            var accntBankDetail = new AccountBankDetail
            {
                BankingDetails = new BankingDetails(),
            };
            // SetUpAccountBankDetail fills the nested BankingDetails, so that object must exist
            // first, as it is created just above.
            SetUpAccountBankDetail(accntBankDetail, this.BankingDetails);

            this.AccountBankDetail.Add(accntBankDetail);
        }

        private void SetUpAccountBankDetail(AccountBankDetail accountBankDetail, IAccountBankDetail accountBankDetailVO)
        {
            accountBankDetail.BankCode = accountBankDetailVO.BankCode;
            accountBankDetail.CompanyTradingName = accountBankDetailVO.CompanyTradingName;
            accountBankDetail.CreateBankFile = accountBankDetailVO.CreateBankFile;
            accountBankDetail.DirectEntryUserId = accountBankDetailVO.DirectEntryUserId;
            accountBankDetail.IncludeSelfBalancingTransaction = accountBankDetailVO.IncludeSelfBalancingTransaction;
            accountBankDetail.BankAccountType = (int)accountBankDetailVO.BankAccountType;

            // With no BankDetails on the value object, the nested BankingDetails keeps whatever it
            // already held: empty when new, the stored values when updating.
            if (accountBankDetailVO.BankDetails != null)
            {
                SetUpBankingDetails(accountBankDetail.BankingDetails, accountBankDetailVO.BankDetails);
            }
        }

        private void SetUpBankingDetails(BankingDetails bankingDetails, IBankingDetails bankingDetailsVO)
        {
            bankingDetails.AccountName = bankingDetailsVO.AccountName;
            bankingDetails.AccountNumber = bankingDetailsVO.AccountNumber;
            bankingDetails.ABAAccountNumber = bankingDetailsVO.ABAAccountNumber;
            bankingDetails.BankNumber = bankingDetailsVO.BankNumber;
            bankingDetails.Detail1 = bankingDetailsVO.Detail1;
            bankingDetails.Detail2 = bankingDetailsVO.Detail2;
            bankingDetails.Detail3 = bankingDetailsVO.Detail3;
            bankingDetails.FinancialInstitutionName = bankingDetailsVO.FinancialInstitutionName;
        }

        /// <summary>
        /// Deletes the account together with its bank detail and that detail's BankingDetails.
        /// Single throws if more than one bank detail is loaded.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var lstChanges = new List<IPersistable>() { this };
            if (this.AccountBankDetail.Any())
            {
                var accntBankDetail = this.AccountBankDetail.Single();
                lstChanges.Add(accntBankDetail);
                lstChanges.Add(accntBankDetail.BankingDetails);
            }

            // Everything goes in the second list; the first is null.
            return new ChangeList<IPersistable>(null, lstChanges);
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            // Runs after the base preparation so the bank-detail record is created or refreshed
            // before the change lists are built.
            PrepareBankDetails();
        }

        private void PrepareBankDetails()
        {
            if (this.BankingDetails == null)
            {
                return;
            }

            if (this.AccountBankDetail.Any())
            {
                // Updates the existing record in place. SingleOrDefault throws if there are two or
                // more.
                SetUpAccountBankDetail(this.AccountBankDetail.SingleOrDefault(), this.BankingDetails);
            }
            else
            {
                var accntBankDetail = new AccountBankDetail
                {
                    BankingDetails = new BankingDetails(),
                };
                SetUpAccountBankDetail(accntBankDetail, this.BankingDetails);

                this.AccountBankDetail.Add(accntBankDetail);
            }
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var lstWithChanges = new List<IPersistable>();
            // A bank detail without a database id (RecordID < 1) was just added by
            // PrepareBankDetails and goes in the first list as a new row.
            if (this.AccountBankDetail.Count > 0 && this.AccountBankDetail.First().RecordID < 1)
            {
                lstWithChanges.Add(this.AccountBankDetail.First());
            }

            var lstWithoutChanges = new List<IPersistable>();
            // With no BankingDetails supplied, an existing bank detail is passed in the second
            // list.
            if (this.BankingDetails == null && this.AccountBankDetail.Count > 0)
            {
                lstWithoutChanges.Add(this.AccountBankDetail.First());
            }

            return new ChangeList<IPersistable>(lstWithChanges, lstWithoutChanges);
        }

        public bool IsProfitAndLossAccount => !IsBalanceSheetAccount;

        /// <summary>
        /// Uses AcctType, which follows SubType through OnSubAcctTypeChanged, so these flags change
        /// when the sub type changes.
        /// </summary>
        public bool IsBalanceSheetAccount => _balanceSheetMap[AccountType];

        public bool IsCredit => _isCreditMap[AccountType];

        /// <summary>
        /// True only when the account was a header when loaded (OnLoaded) and is not a header now.
        /// </summary>
        public bool IsSwitchedFromHeaderAccount => !IsHeader && TrackedIsHeader.Value;

        internal static bool IsProfitAndLossAccountType(AccountType accountType)
        {
            return !IsBalanceSheetAccountType(accountType);
        }

        internal static bool IsBalanceSheetAccountType(AccountType accountType)
        {
            return _balanceSheetMap[accountType];
        }

        internal static bool IsCreditAccountType(AccountType accountType)
        {
            return _isCreditMap[accountType];
        }

        /// <summary>
        /// Records the loaded values as the originals for later change checks. It relies on the
        /// opening-balance wrapper already existing, which the constructor and OnDeserialized
        /// ensure.
        /// </summary>
        public void OnLoaded()
        {
            this._trackedOpeningBalance.Value = _openingBalanceAmount.Value;
            this._trackedOpeningBalanceForeign.Value = this.ConversionOpeningBalanceForeign;
            this._trackedIsHeader.Value = this.IsHeader;
            this._trackedSubType.Value = this.SubType;
            this._trackedIdentifier.Value = this.Identifier;
            this._trackedParentId.Value = this.ParentPtr;

            // A null currency id leaves the tracked currency id at its previous value rather than
            // setting it to null.
            if (this._ForeignCurrencyId.HasValue)
            {
                this._trackedCurrencyId.Value = this._ForeignCurrencyId.Value;
            }
        }

        public TrackingReference<decimal> TrackedOpeningBalance
        {
            get => this._trackedOpeningBalance;
        }

        public TrackingReference<decimal> TrackedOpeningBalanceForeign
        {
            get => this._trackedOpeningBalanceForeign;
        }

        public TrackingReference<int?> TrackedCurrencyId
        {
            get => this._trackedCurrencyId;
        }

        public TrackingReference<bool> TrackedIsHeader
        {
            get => this._trackedIsHeader;
        }

        public TrackingReference<SubAccountType> TrackedSubType
        {
            get => this._trackedSubType;
        }

        public TrackingReference<string> TrackedIdentifier
        {
            get => this._trackedIdentifier;
        }

        public TrackingReference<int?> TrackedParentId
        {
            get => this._trackedParentId;
        }
    }
}

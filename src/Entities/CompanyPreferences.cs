/*
 * Holds one row of company preference settings, mapped to the CompanyPreferences table, with each
 * column exposed as a property whose setter ignores unchanged values and otherwise raises
 * PropertyChanging, stores the value, raises PropertyChanged and asks the injected
 * change-detection service to rescan. Some setters first check that a date or decimal fits the SQL
 * Server range and throw HuxleyDataException if it does not. Private navigation properties
 * lazy-load related entities and write the matching foreign key when assigned. Customer and
 * supplier credit terms live in TermVO objects that OnLoaded fills from their columns and that
 * PrepareForInsert or PrepareForUpdate flatten back, and OnLoaded also stores a clone as the
 * tracked baseline.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.General;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;

using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Represents a single Huxley Company preferences profile
	/// </summary>
	[Serializable]
	[Table("CompanyPreferences")]
	public class CompanyPreferences : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPICompanyPreferences, ILoadable
	{
		/// <summary>
		/// Primary key value. RealId and Id both read it, and ResetEntityId sets it back to zero
		/// without raising any event.
		/// </summary>
		private int _RecordID;
		/// <summary>
		/// Concurrency stamp column. It is held as a byte array, so setter comparisons are by array
		/// reference, not by content.
		/// </summary>
		private byte[] _ChangeCtr;
		/// <summary>
		/// Backing fields for the mapped columns. The property setters below are the normal path
		/// for writing them, and that path is what raises change notifications.
		/// </summary>
		private bool _AutoLogForCheques;
		private bool _AutoLogForDeposits;
		private bool _AutoLogForSales;
		private bool _AutoLogForPurchases;
		private bool _UseMultiCurrency;
		private bool _UseLiveCurrencyRates;
		private bool _ChangeableTransactions;
		private bool _DisplayPayee;
		private bool _RemindSession;
		private bool _WarnDuplicateCheque;
		private bool _WarnDuplicateInvoice;
		private bool _WarnDuplicatePO;
		private bool _LockPeriods;
		private bool _LinkBackorderToPO;
		private bool _LinkBackorderToInvoice;
		private bool _VerifyDataOnBackup;
		private bool _PrintAllYTDOnStub;
		private bool _WarnVendorHasNoABN;
		private bool _LinkQuoteToPO;
		private bool _LinkQuoteToInvoice;
		private bool _GroupUndepositedFunds;
		private bool _DeletePOQuote;
		private bool _DeleteInvoiceQuote;
		private bool _UseRetailManager;
		private bool _UseAccountantLinkCode;
		private bool _UseSmallBusinessEntityConcessions;
		private bool _TrackCategories;
		/// <summary>
		/// Stored as an int. IIntCompanyPreferences.RequireCategory casts it to and from
		/// PreferencesUseCategoryTrackingAction without a range check.
		/// </summary>
		private int _RequireCategory;
		private bool _WarnTransactionNoJobAssigned;
		private bool _ConfirmOnline;
		private bool _UseAuditTracking;
		private bool _UseCreditLimitWarning;
		/// <summary>
		/// Int form of PreferencesIfCreditLimitExceededOnSaleAction, converted by the
		/// IIntCompanyPreferences.LimitCreditType accessor.
		/// </summary>
		private int _LimitCreditType;
		private bool _UseTimesheets;
		private bool _AllowNegativeInventory;
		private bool _UseInventoryPrice;
		private bool _AutoCheckSpelling;
		private bool _AutoApproveBankFeedMatches;
		/// <summary>
		/// Int forms of PreferencesUseTimesheetsAction and of System.DayOfWeek. For the week start,
		/// 0 means Sunday and 1 means Monday, as in the framework enum.
		/// </summary>
		private int _UseTimesheetsAction;
		private int _UseTimesheetsWeekStarts;
		private bool _UseDailyAging;
		/// <summary>
		/// Ageing period lengths in days, stored as given. No setter here checks their order or
		/// their sign.
		/// </summary>
		private int _DaysInFirstAgePeriod;
		private int _DaysInSecondAgePeriod;
		private int _DaysInThirdAgePeriod;
		/// <summary>
		/// Int form of PreferencesIdentifyMonthlyAgeingPeriodsBy, cast by the interface accessor.
		/// </summary>
		private int _IdentifyAgeByMonthNumber;
		/// <summary>
		/// Nullable dates. Their setters reject a non-null value outside the SqlDateTime range
		/// before storing it.
		/// </summary>
		private Nullable<DateTime> _SmallBusinessEntityConcessionDate;
		/// <summary>
		/// Int forms of the two duplicate-warning enums exposed through IIntCompanyPreferences.
		/// </summary>
		private int _DuplicateSaleWarningType;
		private int _DuplicatePurchaseWarningType;
		private Nullable<DateTime> _LockDate;
		private bool _IncludeInvoiceNumberInEmail;
		/// <summary>
		/// Email template texts. The mapped properties declare 256 characters for subjects and 4000
		/// for bodies, but the setters accept any length.
		/// </summary>
		private string _DefaultSaleInvoiceEmailSubject;
		private string _DefaultSaleInvoiceEmailBody;
		private bool _IncludeInvoiceOrderNumberInEmail;
		private string _DefaultSaleOrderEmailSubject;
		private string _DefaultSaleOrderEmailBody;
		private bool _IncludeInvoiceQuoteNumberInEmail;
		private string _DefaultSaleQuoteEmailSubject;
		private string _DefaultSaleQuoteEmailBody;
		private bool _IncludePurchaseNumberInEmail;
		private string _DefaultPurchaseInvoiceEmailSubject;
		private string _DefaultPurchaseInvoiceEmailBody;
		private bool _IncludePurchaseQuoteNumberInEmail;
		private string _DefaultPurchaseQuoteEmailSubject;
		private string _DefaultPurchaseQuoteEmailBody;
		private bool _IncludePurchaseOrderNumberInEmail;
		private string _DefaultPurchaseOrderEmailSubject;
		private string _DefaultPurchaseOrderEmailBody;
		private string _DefaultStatementEmailSubject;
		private string _DefaultStatementEmailBody;
		private string _DefaultRemitEmailSubject;
		private string _DefaultRemitEmailBody;
		private string _DefaultPaySlipEmailSubject;
		private string _DefaultPaySlipEmailBody;
		private string _DefaultNewPaySummaryEmailSubject;
		private string _DefaultNewPaySummaryEmailBody;
		private string _DefaultAmendmentPaySummaryEmailSubject;
		private string _DefaultAmendmentPaySummaryEmailBody;
		private string _DefaultReceiptEmailSubject;
		private string _DefaultReceiptEmailBody;
		/// <summary>
		/// Foreign key kept in step with the private PriceLevel navigation. Setting PriceLevel
		/// writes this field directly, and setting it to null clears the key to null.
		/// </summary>
		private Nullable<int> _DefaultCustomerPriceLevelId;
		private bool _CustomerUseCardTaxCode;
		private bool _VendorUseCardTaxCode;
		/// <summary>
		/// Tax code foreign keys. The navigation setters overwrite them with the related entity's
		/// RealId, or with 0 when the navigation is set to null.
		/// </summary>
		private int _DefaultCustomerTaxStatusTaxCodeId;
		private int _DefaultSupplierTaxStatusTaxCodeId;
		private int _DefaultCustomerFreightTaxCodeId;
		private int _DefaultSupplierFreightTaxCodeId;
		/// <summary>
		/// Default credit limits. The setters require each value to fit a decimal with precision 19
		/// and scale 6.
		/// </summary>
		private decimal _DefaultCreditLimitCustomer;
		private decimal _DefaultCreditLimitSupplier;
		/// <summary>
		/// Customer term columns. SetUpCustomerTerm writes them from _customerCreditTerms before
		/// saving, and SetUpCustomerTermVO reads them back after loading.
		/// </summary>
		private int _CustomerPaymentType;
		private int _CustomerNumberOfDaysForDiscount;
		private int _CustomerNumberOfDaysForBalanceDue;
		private double _CustomerDiscountForEarlyPayment;
		private double _CustomerChargeForLatePayment;
		/// <summary>
		/// Supplier counterparts of the customer term columns, handled the same way by
		/// SetUpSupplierTerm and SetUpSupplierTermVO.
		/// </summary>
		private int _SupplierPaymentType;
		private int _SupplierNumberOfDaysForDiscount;
		private int _SupplierNumberOfDaysForBalanceDue;
		private double _SupplierDiscountForEarlyPayment;
		private double _SupplierChargeForLatePayment;
		/// <summary>
		/// Three-state flag in which null is distinct from false. The setter compares with
		/// Nullable.Equals, so going from null to null is not a change.
		/// </summary>
		private Nullable<bool> _TaxablePaymentsReporting;
		private bool _IsOnlineEmail;
		/// <summary>
		/// Foreign key for the default send-email profile. The DefaultSendEmailProfile navigation
		/// setter overwrites it.
		/// </summary>
		private Nullable<int> _DefaultSendEmailProfileId;
		private bool _IsStpRegistered;
		private bool _UseAlphaAccountIdentifier;
		private bool _UseHybridLayout;
		private string _DefaultLayout;
		private bool _AutoAllocateBankFeedInvoiceBill;
		private string _EInvoiceAPPInfo;
		private bool _UseOnlineBackupRestore;
		private bool _SeparateSalesIdentifiers;
		private bool _IsBankFeedCategorySuggested;
		private bool _IsBankFeedMatchesSuggested;
		private bool _AutoApproveBankFeedCategory;
		private bool _IsSmartBankingEnabled;
		private bool _PrintOnlinePaymentInvoicePdfAppendix;
		private bool _PrintPaymentSchedulesOnInvoicePdf;
		/// <summary>
		/// Related entities reached through the private navigation properties. They are marked
		/// NonSerialized, so binary serialization leaves them out and a deserialized copy starts
		/// with them null.
		/// </summary>
		[NonSerialized()]
		private CompanySendEmailProfile _DefaultSendEmailProfile;
		[NonSerialized()]
		private TaxCode _TaxCode;
		[NonSerialized()]
		private TaxCode _DefaultCustomerTaxStatusTaxCode;
		[NonSerialized()]
		private PriceLevel _PriceLevel;
		[NonSerialized()]
		private TaxCode _DefaultSupplierFreightTaxCode;
		[NonSerialized()]
		private TaxCode _DefaultSupplierTaxStatusTaxCode;
		/// <summary>
		/// Services supplied either by the constructor or by SetServices. While these are null,
		/// getters skip lazy loading and setters skip the change-detection request.
		/// </summary>
		[NonSerialized()]
		protected ILazyLoader _LazyLoader;
		[NonSerialized()]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized()]
		protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>
		/// Wires this instance's own PropertyChanged event to the inherited OnPropertyChangedEvent.
		/// Every constructor reaches this through the parameterless one, so each constructed
		/// instance subscribes once.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += this.OnPropertyChangedEvent;
		}

		/// <summary>
		/// Holds the value behind IIntCompanyPreferences.DefaultSendEmailProfile. It is separate
		/// from the mapped _DefaultSendEmailProfile field and from DefaultSendEmailProfileId, and
		/// nothing here copies between them.
		/// </summary>
		private ICompanySendEmailProfile _defaultSendEmailProfile;
		/// <summary>
		/// Credit terms as value objects, created empty so they exist from construction. OnLoaded
		/// fills them from the columns, and Copy replaces them with clones taken from a source
		/// instance.
		/// </summary>
		private TermVO _customerCreditTerms = new TermVO();
		private TermVO _supplierCreditTerms = new TermVO();
		/// <summary>
		/// Baseline holder. OnLoaded sets its Value to a clone, and the copy constructor makes the
		/// clone share this same holder object with its source.
		/// </summary>
		private readonly TrackingReference<IIntCompanyPreferences> _trackedPreferences = new TrackingReference<IIntCompanyPreferences>();

		/// <summary>
		/// The navigation fields are set to null explicitly, then OnCreated subscribes the change
		/// handler. The other constructors run this one first.
		/// </summary>
		public CompanyPreferences()
		{
			this._DefaultSendEmailProfile = null;
			this._TaxCode = null;
			this._DefaultCustomerTaxStatusTaxCode = null;
			this._PriceLevel = null;
			this._DefaultSupplierFreightTaxCode = null;
			this._DefaultSupplierTaxStatusTaxCode = null;
			this.OnCreated();
		}

		/// <summary>
		/// Receives the lazy loader and the load invoker. No change-detection service is passed, so
		/// setters do not request detection until SetServices supplies one.
		/// </summary>
		public CompanyPreferences(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Key column. Its setter shows the pattern every mapped scalar property below repeats. The
		/// equality test turns a no-op assignment into nothing. Otherwise PropertyChanging fires
		/// while the old value is still in place, then the field is written and PropertyChanged
		/// names the property. ForceDetectChanges runs last, so detection sees the new value.
		/// </summary>
		[Mapped()]
		[Key()]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return this._RecordID;
			}
			set
			{
				if (this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Row-version column marked with Timestamp, which Entity Framework Core treats as a
		/// concurrency token. Because the setter compares arrays with !=, any new array instance
		/// counts as a change, even when its bytes are identical.
		/// </summary>
		[Mapped()]
		[Timestamp()]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Plain boolean preference. Its setter adds nothing beyond the change-notification pattern
		/// shown at RecordID.
		/// </summary>
		[Mapped()]
		[Column("AutoLogForCheques")]
		public bool AutoLogForCheques
		{
			get
			{
				return this._AutoLogForCheques;
			}
			set
			{
				if (this._AutoLogForCheques != value)
				{
					this.SendPropertyChanging();
					this._AutoLogForCheques = value;
					this.SendPropertyChanged("AutoLogForCheques");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("AutoLogForDeposits")]
		public bool AutoLogForDeposits
		{
			get
			{
				return this._AutoLogForDeposits;
			}
			set
			{
				if (this._AutoLogForDeposits != value)
				{
					this.SendPropertyChanging();
					this._AutoLogForDeposits = value;
					this.SendPropertyChanged("AutoLogForDeposits");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("AutoLogForSales")]
		public bool AutoLogForSales
		{
			get
			{
				return this._AutoLogForSales;
			}
			set
			{
				if (this._AutoLogForSales != value)
				{
					this.SendPropertyChanging();
					this._AutoLogForSales = value;
					this.SendPropertyChanged("AutoLogForSales");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("AutoLogForPurchases")]
		public bool AutoLogForPurchases
		{
			get
			{
				return this._AutoLogForPurchases;
			}
			set
			{
				if (this._AutoLogForPurchases != value)
				{
					this.SendPropertyChanging();
					this._AutoLogForPurchases = value;
					this.SendPropertyChanged("AutoLogForPurchases");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Stored flag with the same setter pattern. This class attaches no logic to its value.
		/// </summary>
		[Mapped()]
		[Column("UseMultiCurrency")]
		public bool UseMultiCurrency
		{
			get
			{
				return this._UseMultiCurrency;
			}
			set
			{
				if (this._UseMultiCurrency != value)
				{
					this.SendPropertyChanging();
					this._UseMultiCurrency = value;
					this.SendPropertyChanged("UseMultiCurrency");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Kept separately from UseMultiCurrency. No setter couples the two.
		/// </summary>
		[Mapped()]
		[Column("UseLiveCurrencyRates")]
		public bool UseLiveCurrencyRates
		{
			get
			{
				return this._UseLiveCurrencyRates;
			}
			set
			{
				if (this._UseLiveCurrencyRates != value)
				{
					this.SendPropertyChanging();
					this._UseLiveCurrencyRates = value;
					this.SendPropertyChanged("UseLiveCurrencyRates");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("ChangeableTransactions")]
		public bool ChangeableTransactions
		{
			get
			{
				return this._ChangeableTransactions;
			}
			set
			{
				if (this._ChangeableTransactions != value)
				{
					this.SendPropertyChanging();
					this._ChangeableTransactions = value;
					this.SendPropertyChanged("ChangeableTransactions");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("DisplayPayee")]
		public bool DisplayPayee
		{
			get
			{
				return this._DisplayPayee;
			}
			set
			{
				if (this._DisplayPayee != value)
				{
					this.SendPropertyChanging();
					this._DisplayPayee = value;
					this.SendPropertyChanged("DisplayPayee");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("RemindSession")]
		public bool RemindSession
		{
			get
			{
				return this._RemindSession;
			}
			set
			{
				if (this._RemindSession != value)
				{
					this.SendPropertyChanging();
					this._RemindSession = value;
					this.SendPropertyChanged("RemindSession");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Bool columns cannot be null, so unlike TaxablePaymentsReporting this flag has only two
		/// states.
		/// </summary>
		[Mapped()]
		[Column("WarnDuplicateCheque")]
		public bool WarnDuplicateCheque
		{
			get
			{
				return this._WarnDuplicateCheque;
			}
			set
			{
				if (this._WarnDuplicateCheque != value)
				{
					this.SendPropertyChanging();
					this._WarnDuplicateCheque = value;
					this.SendPropertyChanged("WarnDuplicateCheque");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Independent of DuplicateSaleWarningType further down. Setting one does not alter the
		/// other.
		/// </summary>
		[Mapped()]
		[Column("WarnDuplicateInvoice")]
		public bool WarnDuplicateInvoice
		{
			get
			{
				return this._WarnDuplicateInvoice;
			}
			set
			{
				if (this._WarnDuplicateInvoice != value)
				{
					this.SendPropertyChanging();
					this._WarnDuplicateInvoice = value;
					this.SendPropertyChanged("WarnDuplicateInvoice");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("WarnDuplicatePO")]
		public bool WarnDuplicatePO
		{
			get
			{
				return this._WarnDuplicatePO;
			}
			set
			{
				if (this._WarnDuplicatePO != value)
				{
					this.SendPropertyChanging();
					this._WarnDuplicatePO = value;
					this.SendPropertyChanged("WarnDuplicatePO");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Flag stored apart from LockDate. The class does not tie the flag and the date together.
		/// </summary>
		[Mapped()]
		[Column("LockPeriods")]
		public bool LockPeriods
		{
			get
			{
				return this._LockPeriods;
			}
			set
			{
				if (this._LockPeriods != value)
				{
					this.SendPropertyChanging();
					this._LockPeriods = value;
					this.SendPropertyChanged("LockPeriods");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("LinkBackorderToPO")]
		public bool LinkBackorderToPO
		{
			get
			{
				return this._LinkBackorderToPO;
			}
			set
			{
				if (this._LinkBackorderToPO != value)
				{
					this.SendPropertyChanging();
					this._LinkBackorderToPO = value;
					this.SendPropertyChanged("LinkBackorderToPO");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("LinkBackorderToInvoice")]
		public bool LinkBackorderToInvoice
		{
			get
			{
				return this._LinkBackorderToInvoice;
			}
			set
			{
				if (this._LinkBackorderToInvoice != value)
				{
					this.SendPropertyChanging();
					this._LinkBackorderToInvoice = value;
					this.SendPropertyChanged("LinkBackorderToInvoice");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("VerifyDataOnBackup")]
		public bool VerifyDataOnBackup
		{
			get
			{
				return this._VerifyDataOnBackup;
			}
			set
			{
				if (this._VerifyDataOnBackup != value)
				{
					this.SendPropertyChanging();
					this._VerifyDataOnBackup = value;
					this.SendPropertyChanged("VerifyDataOnBackup");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("PrintAllYTDOnStub")]
		public bool PrintAllYTDOnStub
		{
			get
			{
				return this._PrintAllYTDOnStub;
			}
			set
			{
				if (this._PrintAllYTDOnStub != value)
				{
					this.SendPropertyChanging();
					this._PrintAllYTDOnStub = value;
					this.SendPropertyChanged("PrintAllYTDOnStub");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("WarnVendorHasNoABN")]
		public bool WarnVendorHasNoABN
		{
			get
			{
				return this._WarnVendorHasNoABN;
			}
			set
			{
				if (this._WarnVendorHasNoABN != value)
				{
					this.SendPropertyChanging();
					this._WarnVendorHasNoABN = value;
					this.SendPropertyChanged("WarnVendorHasNoABN");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// A new instance starts false, the CLR default, because no constructor assigns any flag.
		/// </summary>
		[Mapped()]
		[Column("LinkQuoteToPO")]
		public bool LinkQuoteToPO
		{
			get
			{
				return this._LinkQuoteToPO;
			}
			set
			{
				if (this._LinkQuoteToPO != value)
				{
					this.SendPropertyChanging();
					this._LinkQuoteToPO = value;
					this.SendPropertyChanged("LinkQuoteToPO");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("LinkQuoteToInvoice")]
		public bool LinkQuoteToInvoice
		{
			get
			{
				return this._LinkQuoteToInvoice;
			}
			set
			{
				if (this._LinkQuoteToInvoice != value)
				{
					this.SendPropertyChanging();
					this._LinkQuoteToInvoice = value;
					this.SendPropertyChanged("LinkQuoteToInvoice");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("GroupUndepositedFunds")]
		public bool GroupUndepositedFunds
		{
			get
			{
				return this._GroupUndepositedFunds;
			}
			set
			{
				if (this._GroupUndepositedFunds != value)
				{
					this.SendPropertyChanging();
					this._GroupUndepositedFunds = value;
					this.SendPropertyChanged("GroupUndepositedFunds");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("DeletePOQuote")]
		public bool DeletePOQuote
		{
			get
			{
				return this._DeletePOQuote;
			}
			set
			{
				if (this._DeletePOQuote != value)
				{
					this.SendPropertyChanging();
					this._DeletePOQuote = value;
					this.SendPropertyChanged("DeletePOQuote");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("DeleteInvoiceQuote")]
		public bool DeleteInvoiceQuote
		{
			get
			{
				return this._DeleteInvoiceQuote;
			}
			set
			{
				if (this._DeleteInvoiceQuote != value)
				{
					this.SendPropertyChanging();
					this._DeleteInvoiceQuote = value;
					this.SendPropertyChanged("DeleteInvoiceQuote");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseRetailManager")]
		public bool UseRetailManager
		{
			get
			{
				return this._UseRetailManager;
			}
			set
			{
				if (this._UseRetailManager != value)
				{
					this.SendPropertyChanging();
					this._UseRetailManager = value;
					this.SendPropertyChanged("UseRetailManager");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseAccountantLinkCode")]
		public bool UseAccountantLinkCode
		{
			get
			{
				return this._UseAccountantLinkCode;
			}
			set
			{
				if (this._UseAccountantLinkCode != value)
				{
					this.SendPropertyChanging();
					this._UseAccountantLinkCode = value;
					this.SendPropertyChanged("UseAccountantLinkCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseSmallBusinessEntityConcessions")]
		public bool UseSmallBusinessEntityConcessions
		{
			get
			{
				return this._UseSmallBusinessEntityConcessions;
			}
			set
			{
				if (this._UseSmallBusinessEntityConcessions != value)
				{
					this.SendPropertyChanging();
					this._UseSmallBusinessEntityConcessions = value;
					this.SendPropertyChanged("UseSmallBusinessEntityConcessions");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Stored separately from RequireCategory below. No setter makes one depend on the other.
		/// </summary>
		[Mapped()]
		[Column("TrackCategories")]
		public bool TrackCategories
		{
			get
			{
				return this._TrackCategories;
			}
			set
			{
				if (this._TrackCategories != value)
				{
					this.SendPropertyChanging();
					this._TrackCategories = value;
					this.SendPropertyChanged("TrackCategories");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Int column whose typed view is IIntCompanyPreferences.RequireCategory. For example,
		/// assigning the enum member with value 2 through that view stores 2 here and raises the
		/// RequireCategory events.
		/// </summary>
		[Mapped()]
		[Column("RequireCategory")]
		public int RequireCategory
		{
			get
			{
				return this._RequireCategory;
			}
			set
			{
				if (this._RequireCategory != value)
				{
					this.SendPropertyChanging();
					this._RequireCategory = value;
					this.SendPropertyChanged("RequireCategory");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("WarnTransactionNoJobAssigned")]
		public bool WarnTransactionNoJobAssigned
		{
			get
			{
				return this._WarnTransactionNoJobAssigned;
			}
			set
			{
				if (this._WarnTransactionNoJobAssigned != value)
				{
					this.SendPropertyChanging();
					this._WarnTransactionNoJobAssigned = value;
					this.SendPropertyChanged("WarnTransactionNoJobAssigned");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("ConfirmOnline")]
		public bool ConfirmOnline
		{
			get
			{
				return this._ConfirmOnline;
			}
			set
			{
				if (this._ConfirmOnline != value)
				{
					this.SendPropertyChanging();
					this._ConfirmOnline = value;
					this.SendPropertyChanged("ConfirmOnline");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseAuditTracking")]
		public bool UseAuditTracking
		{
			get
			{
				return this._UseAuditTracking;
			}
			set
			{
				if (this._UseAuditTracking != value)
				{
					this.SendPropertyChanging();
					this._UseAuditTracking = value;
					this.SendPropertyChanged("UseAuditTracking");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Flag that sits next to LimitCreditType. The two are independent columns.
		/// </summary>
		[Mapped()]
		[Column("UseCreditLimitWarning")]
		public bool UseCreditLimitWarning
		{
			get
			{
				return this._UseCreditLimitWarning;
			}
			set
			{
				if (this._UseCreditLimitWarning != value)
				{
					this.SendPropertyChanging();
					this._UseCreditLimitWarning = value;
					this.SendPropertyChanged("UseCreditLimitWarning");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Int column behind the PreferencesIfCreditLimitExceededOnSaleAction view. Because the
		/// casts do not validate, values outside the enum still round-trip.
		/// </summary>
		[Mapped()]
		[Column("LimitCreditType")]
		public int LimitCreditType
		{
			get
			{
				return this._LimitCreditType;
			}
			set
			{
				if (this._LimitCreditType != value)
				{
					this.SendPropertyChanging();
					this._LimitCreditType = value;
					this.SendPropertyChanged("LimitCreditType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseTimesheets")]
		public bool UseTimesheets
		{
			get
			{
				return this._UseTimesheets;
			}
			set
			{
				if (this._UseTimesheets != value)
				{
					this.SendPropertyChanging();
					this._UseTimesheets = value;
					this.SendPropertyChanged("UseTimesheets");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("AllowNegativeInventory")]
		public bool AllowNegativeInventory
		{
			get
			{
				return this._AllowNegativeInventory;
			}
			set
			{
				if (this._AllowNegativeInventory != value)
				{
					this.SendPropertyChanging();
					this._AllowNegativeInventory = value;
					this.SendPropertyChanged("AllowNegativeInventory");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseInventoryPrice")]
		public bool UseInventoryPrice
		{
			get
			{
				return this._UseInventoryPrice;
			}
			set
			{
				if (this._UseInventoryPrice != value)
				{
					this.SendPropertyChanging();
					this._UseInventoryPrice = value;
					this.SendPropertyChanged("UseInventoryPrice");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("AutoCheckSpelling")]
		public bool AutoCheckSpelling
		{
			get
			{
				return this._AutoCheckSpelling;
			}
			set
			{
				if (this._AutoCheckSpelling != value)
				{
					this.SendPropertyChanging();
					this._AutoCheckSpelling = value;
					this.SendPropertyChanged("AutoCheckSpelling");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("AutoApproveBankFeedMatches")]
		public bool AutoApproveBankFeedMatches
		{
			get
			{
				return this._AutoApproveBankFeedMatches;
			}
			set
			{
				if (this._AutoApproveBankFeedMatches != value)
				{
					this.SendPropertyChanging();
					this._AutoApproveBankFeedMatches = value;
					this.SendPropertyChanged("AutoApproveBankFeedMatches");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Int column behind IIntCompanyPreferences.UseTimesheetsAction.
		/// </summary>
		[Mapped()]
		[Column("UseTimesheetsAction")]
		public int UseTimesheetsAction
		{
			get
			{
				return this._UseTimesheetsAction;
			}
			set
			{
				if (this._UseTimesheetsAction != value)
				{
					this.SendPropertyChanging();
					this._UseTimesheetsAction = value;
					this.SendPropertyChanged("UseTimesheetsAction");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Week start stored as an int. The DayOfWeek view casts it, so 0 reads as Sunday and 6 as
		/// Saturday, and 7 would come back as an undefined DayOfWeek value.
		/// </summary>
		[Mapped()]
		[Column("UseTimesheetsWeekStarts")]
		public int UseTimesheetsWeekStarts
		{
			get
			{
				return this._UseTimesheetsWeekStarts;
			}
			set
			{
				if (this._UseTimesheetsWeekStarts != value)
				{
					this.SendPropertyChanging();
					this._UseTimesheetsWeekStarts = value;
					this.SendPropertyChanged("UseTimesheetsWeekStarts");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseDailyAging")]
		public bool UseDailyAging
		{
			get
			{
				return this._UseDailyAging;
			}
			set
			{
				if (this._UseDailyAging != value)
				{
					this.SendPropertyChanging();
					this._UseDailyAging = value;
					this.SendPropertyChanged("UseDailyAging");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// First ageing bucket length in days. The three period properties accept any int,
		/// including zero or a negative number.
		/// </summary>
		[Mapped()]
		[Column("DaysInFirstAgePeriod")]
		public int DaysInFirstAgePeriod
		{
			get
			{
				return this._DaysInFirstAgePeriod;
			}
			set
			{
				if (this._DaysInFirstAgePeriod != value)
				{
					this.SendPropertyChanging();
					this._DaysInFirstAgePeriod = value;
					this.SendPropertyChanged("DaysInFirstAgePeriod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("DaysInSecondAgePeriod")]
		public int DaysInSecondAgePeriod
		{
			get
			{
				return this._DaysInSecondAgePeriod;
			}
			set
			{
				if (this._DaysInSecondAgePeriod != value)
				{
					this.SendPropertyChanging();
					this._DaysInSecondAgePeriod = value;
					this.SendPropertyChanged("DaysInSecondAgePeriod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("DaysInThirdAgePeriod")]
		public int DaysInThirdAgePeriod
		{
			get
			{
				return this._DaysInThirdAgePeriod;
			}
			set
			{
				if (this._DaysInThirdAgePeriod != value)
				{
					this.SendPropertyChanging();
					this._DaysInThirdAgePeriod = value;
					this.SendPropertyChanged("DaysInThirdAgePeriod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Int column behind the PreferencesIdentifyMonthlyAgeingPeriodsBy view.
		/// </summary>
		[Mapped()]
		[Column("IdentifyAgeByMonthNumber")]
		public int IdentifyAgeByMonthNumber
		{
			get
			{
				return this._IdentifyAgeByMonthNumber;
			}
			set
			{
				if (this._IdentifyAgeByMonthNumber != value)
				{
					this.SendPropertyChanging();
					this._IdentifyAgeByMonthNumber = value;
					this.SendPropertyChanged("IdentifyAgeByMonthNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Nullable date mapped to the SQL datetime type. The setter validates before any event
		/// fires, so a rejected value keeps the old date and raises nothing.
		/// </summary>
		[Mapped()]
		[Column("SmallBusinessEntityConcessionDate", TypeName = "datetime")]
		public Nullable<DateTime> SmallBusinessEntityConcessionDate
		{
			get
			{
				return this._SmallBusinessEntityConcessionDate;
			}
			set
			{
				if (Nullable.Equals(this._SmallBusinessEntityConcessionDate, value) == false)
				{
					// A null value skips the range check and is accepted, which clears the date.
					if (value != null)
					{
						// SqlDateTime covers a narrower span than DateTime. For example,
						// DateTime.MinValue lies below SqlDateTime.MinValue, so it is rejected
						// here rather than when it would be written to the datetime column.
						if ((value.Value < (DateTime)SqlDateTime.MinValue) ||
							(value.Value > (DateTime)SqlDateTime.MaxValue))
						{
							// The rejected value is handed to the exception constructor.
							throw new HuxleyDataException(ExceptionCodes.ExceptionReadingFromDatabase, "Invalid Date", value);
						}
					}

					this.SendPropertyChanging();
					this._SmallBusinessEntityConcessionDate = value;
					this.SendPropertyChanged("SmallBusinessEntityConcessionDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Int column behind the PreferencesWarnForDuplicateOnSaleAction view.
		/// </summary>
		[Mapped()]
		[Column("DuplicateSaleWarningType")]
		public int DuplicateSaleWarningType
		{
			get
			{
				return this._DuplicateSaleWarningType;
			}
			set
			{
				if (this._DuplicateSaleWarningType != value)
				{
					this.SendPropertyChanging();
					this._DuplicateSaleWarningType = value;
					this.SendPropertyChanged("DuplicateSaleWarningType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Int column behind the PreferencesWarnForDuplicateOnPurchasesAction view.
		/// </summary>
		[Mapped()]
		[Column("DuplicatePurchaseWarningType")]
		public int DuplicatePurchaseWarningType
		{
			get
			{
				return this._DuplicatePurchaseWarningType;
			}
			set
			{
				if (this._DuplicatePurchaseWarningType != value)
				{
					this.SendPropertyChanging();
					this._DuplicatePurchaseWarningType = value;
					this.SendPropertyChanged("DuplicatePurchaseWarningType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Follows the same range rule as SmallBusinessEntityConcessionDate. Null clears the lock
		/// date. A non-null value must fall inside the SqlDateTime range, or HuxleyDataException is
		/// thrown before anything changes.
		/// </summary>
		[Mapped()]
		[Column("LockDate", TypeName = "datetime")]
		public Nullable<DateTime> LockDate
		{
			get
			{
				return this._LockDate;
			}
			set
			{
				if (Nullable.Equals(this._LockDate, value) == false)
				{
					if (value != null)
					{
						if ((value.Value < (DateTime)SqlDateTime.MinValue) ||
							(value.Value > (DateTime)SqlDateTime.MaxValue))
						{
							throw new HuxleyDataException(ExceptionCodes.ExceptionReadingFromDatabase, "Invalid Date", value);
						}
					}

					this.SendPropertyChanging();
					this._LockDate = value;
					this.SendPropertyChanged("LockDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("IncludeInvoiceNumberInEmail")]
		public bool IncludeInvoiceNumberInEmail
		{
			get
			{
				return this._IncludeInvoiceNumberInEmail;
			}
			set
			{
				if (this._IncludeInvoiceNumberInEmail != value)
				{
					this.SendPropertyChanging();
					this._IncludeInvoiceNumberInEmail = value;
					this.SendPropertyChanged("IncludeInvoiceNumberInEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Subject template limited to 256 characters by the StringLength annotation. The setter
		/// itself does not check the length.
		/// </summary>
		[Mapped()]
		[StringLength(256)]
		[Column("DefaultSaleInvoiceEmailSubject")]
		public string DefaultSaleInvoiceEmailSubject
		{
			get
			{
				return this._DefaultSaleInvoiceEmailSubject;
			}
			set
			{
				// String != compares contents, so assigning an equal string does nothing. Null and
				// an empty string count as different values.
				if (this._DefaultSaleInvoiceEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultSaleInvoiceEmailSubject = value;
					this.SendPropertyChanged("DefaultSaleInvoiceEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Body template annotated with a 4000-character limit. Its setter is just as unchecked.
		/// </summary>
		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultSaleInvoiceEmailBody")]
		public string DefaultSaleInvoiceEmailBody
		{
			get
			{
				return this._DefaultSaleInvoiceEmailBody;
			}
			set
			{
				if (this._DefaultSaleInvoiceEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultSaleInvoiceEmailBody = value;
					this.SendPropertyChanged("DefaultSaleInvoiceEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Flag stored beside the sale order templates. The class keeps the flag and the templates
		/// as unrelated columns.
		/// </summary>
		[Mapped()]
		[Column("IncludeInvoiceOrderNumberInEmail")]
		public bool IncludeInvoiceOrderNumberInEmail
		{
			get
			{
				return this._IncludeInvoiceOrderNumberInEmail;
			}
			set
			{
				if (this._IncludeInvoiceOrderNumberInEmail != value)
				{
					this.SendPropertyChanging();
					this._IncludeInvoiceOrderNumberInEmail = value;
					this.SendPropertyChanged("IncludeInvoiceOrderNumberInEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultSaleOrderEmailSubject")]
		public string DefaultSaleOrderEmailSubject
		{
			get
			{
				return this._DefaultSaleOrderEmailSubject;
			}
			set
			{
				if (this._DefaultSaleOrderEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultSaleOrderEmailSubject = value;
					this.SendPropertyChanged("DefaultSaleOrderEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultSaleOrderEmailBody")]
		public string DefaultSaleOrderEmailBody
		{
			get
			{
				return this._DefaultSaleOrderEmailBody;
			}
			set
			{
				if (this._DefaultSaleOrderEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultSaleOrderEmailBody = value;
					this.SendPropertyChanged("DefaultSaleOrderEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("IncludeInvoiceQuoteNumberInEmail")]
		public bool IncludeInvoiceQuoteNumberInEmail
		{
			get
			{
				return this._IncludeInvoiceQuoteNumberInEmail;
			}
			set
			{
				if (this._IncludeInvoiceQuoteNumberInEmail != value)
				{
					this.SendPropertyChanging();
					this._IncludeInvoiceQuoteNumberInEmail = value;
					this.SendPropertyChanged("IncludeInvoiceQuoteNumberInEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultSaleQuoteEmailSubject")]
		public string DefaultSaleQuoteEmailSubject
		{
			get
			{
				return this._DefaultSaleQuoteEmailSubject;
			}
			set
			{
				if (this._DefaultSaleQuoteEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultSaleQuoteEmailSubject = value;
					this.SendPropertyChanged("DefaultSaleQuoteEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultSaleQuoteEmailBody")]
		public string DefaultSaleQuoteEmailBody
		{
			get
			{
				return this._DefaultSaleQuoteEmailBody;
			}
			set
			{
				if (this._DefaultSaleQuoteEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultSaleQuoteEmailBody = value;
					this.SendPropertyChanged("DefaultSaleQuoteEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// First of the purchase-side email settings. They follow the same subject and body limits
		/// as the sale side.
		/// </summary>
		[Mapped()]
		[Column("IncludePurchaseNumberInEmail")]
		public bool IncludePurchaseNumberInEmail
		{
			get
			{
				return this._IncludePurchaseNumberInEmail;
			}
			set
			{
				if (this._IncludePurchaseNumberInEmail != value)
				{
					this.SendPropertyChanging();
					this._IncludePurchaseNumberInEmail = value;
					this.SendPropertyChanged("IncludePurchaseNumberInEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultPurchaseInvoiceEmailSubject")]
		public string DefaultPurchaseInvoiceEmailSubject
		{
			get
			{
				return this._DefaultPurchaseInvoiceEmailSubject;
			}
			set
			{
				if (this._DefaultPurchaseInvoiceEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultPurchaseInvoiceEmailSubject = value;
					this.SendPropertyChanged("DefaultPurchaseInvoiceEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultPurchaseInvoiceEmailBody")]
		public string DefaultPurchaseInvoiceEmailBody
		{
			get
			{
				return this._DefaultPurchaseInvoiceEmailBody;
			}
			set
			{
				if (this._DefaultPurchaseInvoiceEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultPurchaseInvoiceEmailBody = value;
					this.SendPropertyChanged("DefaultPurchaseInvoiceEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("IncludePurchaseQuoteNumberInEmail")]
		public bool IncludePurchaseQuoteNumberInEmail
		{
			get
			{
				return this._IncludePurchaseQuoteNumberInEmail;
			}
			set
			{
				if (this._IncludePurchaseQuoteNumberInEmail != value)
				{
					this.SendPropertyChanging();
					this._IncludePurchaseQuoteNumberInEmail = value;
					this.SendPropertyChanged("IncludePurchaseQuoteNumberInEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultPurchaseQuoteEmailSubject")]
		public string DefaultPurchaseQuoteEmailSubject
		{
			get
			{
				return this._DefaultPurchaseQuoteEmailSubject;
			}
			set
			{
				if (this._DefaultPurchaseQuoteEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultPurchaseQuoteEmailSubject = value;
					this.SendPropertyChanged("DefaultPurchaseQuoteEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultPurchaseQuoteEmailBody")]
		public string DefaultPurchaseQuoteEmailBody
		{
			get
			{
				return this._DefaultPurchaseQuoteEmailBody;
			}
			set
			{
				if (this._DefaultPurchaseQuoteEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultPurchaseQuoteEmailBody = value;
					this.SendPropertyChanged("DefaultPurchaseQuoteEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("IncludePurchaseOrderNumberInEmail")]
		public bool IncludePurchaseOrderNumberInEmail
		{
			get
			{
				return this._IncludePurchaseOrderNumberInEmail;
			}
			set
			{
				if (this._IncludePurchaseOrderNumberInEmail != value)
				{
					this.SendPropertyChanging();
					this._IncludePurchaseOrderNumberInEmail = value;
					this.SendPropertyChanged("IncludePurchaseOrderNumberInEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultPurchaseOrderEmailSubject")]
		public string DefaultPurchaseOrderEmailSubject
		{
			get
			{
				return this._DefaultPurchaseOrderEmailSubject;
			}
			set
			{
				if (this._DefaultPurchaseOrderEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultPurchaseOrderEmailSubject = value;
					this.SendPropertyChanged("DefaultPurchaseOrderEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultPurchaseOrderEmailBody")]
		public string DefaultPurchaseOrderEmailBody
		{
			get
			{
				return this._DefaultPurchaseOrderEmailBody;
			}
			set
			{
				if (this._DefaultPurchaseOrderEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultPurchaseOrderEmailBody = value;
					this.SendPropertyChanged("DefaultPurchaseOrderEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Statement templates have no matching include-number flag. Otherwise they behave like the
		/// other subjects and bodies.
		/// </summary>
		[Mapped()]
		[StringLength(256)]
		[Column("DefaultStatementEmailSubject")]
		public string DefaultStatementEmailSubject
		{
			get
			{
				return this._DefaultStatementEmailSubject;
			}
			set
			{
				if (this._DefaultStatementEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultStatementEmailSubject = value;
					this.SendPropertyChanged("DefaultStatementEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultStatementEmailBody")]
		public string DefaultStatementEmailBody
		{
			get
			{
				return this._DefaultStatementEmailBody;
			}
			set
			{
				if (this._DefaultStatementEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultStatementEmailBody = value;
					this.SendPropertyChanged("DefaultStatementEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultRemitEmailSubject")]
		public string DefaultRemitEmailSubject
		{
			get
			{
				return this._DefaultRemitEmailSubject;
			}
			set
			{
				if (this._DefaultRemitEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultRemitEmailSubject = value;
					this.SendPropertyChanged("DefaultRemitEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultRemitEmailBody")]
		public string DefaultRemitEmailBody
		{
			get
			{
				return this._DefaultRemitEmailBody;
			}
			set
			{
				if (this._DefaultRemitEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultRemitEmailBody = value;
					this.SendPropertyChanged("DefaultRemitEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Pay slip subject. Its 256-character annotation is informational only for this setter.
		/// </summary>
		[Mapped()]
		[StringLength(256)]
		[Column("DefaultPaySlipEmailSubject")]
		public string DefaultPaySlipEmailSubject
		{
			get
			{
				return this._DefaultPaySlipEmailSubject;
			}
			set
			{
				if (this._DefaultPaySlipEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultPaySlipEmailSubject = value;
					this.SendPropertyChanged("DefaultPaySlipEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultPaySlipEmailBody")]
		public string DefaultPaySlipEmailBody
		{
			get
			{
				return this._DefaultPaySlipEmailBody;
			}
			set
			{
				if (this._DefaultPaySlipEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultPaySlipEmailBody = value;
					this.SendPropertyChanged("DefaultPaySlipEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultNewPaySummaryEmailSubject")]
		public string DefaultNewPaySummaryEmailSubject
		{
			get
			{
				return this._DefaultNewPaySummaryEmailSubject;
			}
			set
			{
				if (this._DefaultNewPaySummaryEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultNewPaySummaryEmailSubject = value;
					this.SendPropertyChanged("DefaultNewPaySummaryEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultNewPaySummaryEmailBody")]
		public string DefaultNewPaySummaryEmailBody
		{
			get
			{
				return this._DefaultNewPaySummaryEmailBody;
			}
			set
			{
				if (this._DefaultNewPaySummaryEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultNewPaySummaryEmailBody = value;
					this.SendPropertyChanged("DefaultNewPaySummaryEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultAmendmentPaySummaryEmailSubject")]
		public string DefaultAmendmentPaySummaryEmailSubject
		{
			get
			{
				return this._DefaultAmendmentPaySummaryEmailSubject;
			}
			set
			{
				if (this._DefaultAmendmentPaySummaryEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultAmendmentPaySummaryEmailSubject = value;
					this.SendPropertyChanged("DefaultAmendmentPaySummaryEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultAmendmentPaySummaryEmailBody")]
		public string DefaultAmendmentPaySummaryEmailBody
		{
			get
			{
				return this._DefaultAmendmentPaySummaryEmailBody;
			}
			set
			{
				if (this._DefaultAmendmentPaySummaryEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultAmendmentPaySummaryEmailBody = value;
					this.SendPropertyChanged("DefaultAmendmentPaySummaryEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(256)]
		[Column("DefaultReceiptEmailSubject")]
		public string DefaultReceiptEmailSubject
		{
			get
			{
				return this._DefaultReceiptEmailSubject;
			}
			set
			{
				if (this._DefaultReceiptEmailSubject != value)
				{
					this.SendPropertyChanging();
					this._DefaultReceiptEmailSubject = value;
					this.SendPropertyChanged("DefaultReceiptEmailSubject");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[StringLength(4000)]
		[Column("DefaultReceiptEmailBody")]
		public string DefaultReceiptEmailBody
		{
			get
			{
				return this._DefaultReceiptEmailBody;
			}
			set
			{
				if (this._DefaultReceiptEmailBody != value)
				{
					this.SendPropertyChanging();
					this._DefaultReceiptEmailBody = value;
					this.SendPropertyChanged("DefaultReceiptEmailBody");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Nullable foreign key. The private PriceLevel setter also writes it, bypassing this
		/// property, so that path raises the PriceLevel name instead of this one.
		/// </summary>
		[Mapped()]
		[Column("DefaultCustomerPriceLevelId")]
		public Nullable<int> DefaultCustomerPriceLevelId
		{
			get
			{
				return this._DefaultCustomerPriceLevelId;
			}
			set
			{
				// Nullable.Equals treats two nulls as equal, so clearing an id that is already
				// null raises nothing.
				if (Nullable.Equals(this._DefaultCustomerPriceLevelId, value) == false)
				{
					this.SendPropertyChanging();
					this._DefaultCustomerPriceLevelId = value;
					this.SendPropertyChanged("DefaultCustomerPriceLevelId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Customer-side flag with a supplier counterpart below. The two are stored independently.
		/// </summary>
		[Mapped()]
		[Column("CustomerUseCardTaxCode")]
		public bool CustomerUseCardTaxCode
		{
			get
			{
				return this._CustomerUseCardTaxCode;
			}
			set
			{
				if (this._CustomerUseCardTaxCode != value)
				{
					this.SendPropertyChanging();
					this._CustomerUseCardTaxCode = value;
					this.SendPropertyChanged("CustomerUseCardTaxCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("VendorUseCardTaxCode")]
		public bool VendorUseCardTaxCode
		{
			get
			{
				return this._VendorUseCardTaxCode;
			}
			set
			{
				if (this._VendorUseCardTaxCode != value)
				{
					this.SendPropertyChanging();
					this._VendorUseCardTaxCode = value;
					this.SendPropertyChanged("VendorUseCardTaxCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Non-nullable tax code id. The DefaultCustomerTaxStatusTaxCode navigation writes it and
		/// stores 0 when that navigation is cleared.
		/// </summary>
		[Mapped()]
		[Column("DefaultCustomerTaxStatusTaxCodeId")]
		public int DefaultCustomerTaxStatusTaxCodeId
		{
			get
			{
				return this._DefaultCustomerTaxStatusTaxCodeId;
			}
			set
			{
				if (this._DefaultCustomerTaxStatusTaxCodeId != value)
				{
					this.SendPropertyChanging();
					this._DefaultCustomerTaxStatusTaxCodeId = value;
					this.SendPropertyChanged("DefaultCustomerTaxStatusTaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Written by the DefaultSupplierTaxStatusTaxCode navigation in the same way.
		/// </summary>
		[Mapped()]
		[Column("DefaultSupplierTaxStatusTaxCodeId")]
		public int DefaultSupplierTaxStatusTaxCodeId
		{
			get
			{
				return this._DefaultSupplierTaxStatusTaxCodeId;
			}
			set
			{
				if (this._DefaultSupplierTaxStatusTaxCodeId != value)
				{
					this.SendPropertyChanging();
					this._DefaultSupplierTaxStatusTaxCodeId = value;
					this.SendPropertyChanged("DefaultSupplierTaxStatusTaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Written by the private navigation named TaxCode, which is the navigation tied to this
		/// customer freight id.
		/// </summary>
		[Mapped()]
		[Column("DefaultCustomerFreightTaxCodeId")]
		public int DefaultCustomerFreightTaxCodeId
		{
			get
			{
				return this._DefaultCustomerFreightTaxCodeId;
			}
			set
			{
				if (this._DefaultCustomerFreightTaxCodeId != value)
				{
					this.SendPropertyChanging();
					this._DefaultCustomerFreightTaxCodeId = value;
					this.SendPropertyChanged("DefaultCustomerFreightTaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Kept in step with the DefaultSupplierFreightTaxCode navigation.
		/// </summary>
		[Mapped()]
		[Column("DefaultSupplierFreightTaxCodeId")]
		public int DefaultSupplierFreightTaxCodeId
		{
			get
			{
				return this._DefaultSupplierFreightTaxCodeId;
			}
			set
			{
				if (this._DefaultSupplierFreightTaxCodeId != value)
				{
					this.SendPropertyChanging();
					this._DefaultSupplierFreightTaxCodeId = value;
					this.SendPropertyChanged("DefaultSupplierFreightTaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Customer credit limit as a decimal. Before storing, the setter checks that the value
		/// converts to SqlDecimal with precision 19 and scale 6, which leaves 13 digits before the
		/// point.
		/// </summary>
		[Mapped()]
		[Column("DefaultCreditLimitCustomer")]
		public decimal DefaultCreditLimitCustomer
		{
			get
			{
				return this._DefaultCreditLimitCustomer;
			}
			set
			{
				if (this._DefaultCreditLimitCustomer != value)
				{
					try
					{
						// The converted value is not kept; the call only makes an out-of-range
						// value throw. For example, 9999999999999.5 has 13 integer digits and
						// passes, while 10000000000000 has 14 and fails.
						var checkValue = SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception ex)
					{
						// Any failure from the conversion is wrapped in HuxleyDataException. The
						// field then keeps its old value and no events are raised.
						throw new HuxleyDataException(ExceptionCodes.ExceptionReadingFromDatabase, ex);
					}

					this.SendPropertyChanging();
					this._DefaultCreditLimitCustomer = value;
					this.SendPropertyChanged("DefaultCreditLimitCustomer");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Supplier credit limit, checked exactly as the customer limit is.
		/// </summary>
		[Mapped()]
		[Column("DefaultCreditLimitSupplier")]
		public decimal DefaultCreditLimitSupplier
		{
			get
			{
				return this._DefaultCreditLimitSupplier;
			}
			set
			{
				if (this._DefaultCreditLimitSupplier != value)
				{
					try
					{
						var checkValue = SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.ExceptionReadingFromDatabase, ex);
					}

					this.SendPropertyChanging();
					this._DefaultCreditLimitSupplier = value;
					this.SendPropertyChanged("DefaultCreditLimitSupplier");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Int form of the customer TermVO PaymentType. SetUpCustomerTerm casts TermsPaymentType to
		/// int here, and SetUpCustomerTermVO casts it back.
		/// </summary>
		[Mapped()]
		[Column("CustomerPaymentType")]
		public int CustomerPaymentType
		{
			get
			{
				return this._CustomerPaymentType;
			}
			set
			{
				if (this._CustomerPaymentType != value)
				{
					this.SendPropertyChanging();
					this._CustomerPaymentType = value;
					this.SendPropertyChanged("CustomerPaymentType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Customer discount window in days, copied to and from
		/// _customerCreditTerms.NumberOfDaysForDiscount.
		/// </summary>
		[Mapped()]
		[Column("CustomerNumberOfDaysForDiscount")]
		public int CustomerNumberOfDaysForDiscount
		{
			get
			{
				return this._CustomerNumberOfDaysForDiscount;
			}
			set
			{
				if (this._CustomerNumberOfDaysForDiscount != value)
				{
					this.SendPropertyChanging();
					this._CustomerNumberOfDaysForDiscount = value;
					this.SendPropertyChanged("CustomerNumberOfDaysForDiscount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Customer balance-due days, mirrored with the term object's NumberOfDaysForBalanceDue.
		/// </summary>
		[Mapped()]
		[Column("CustomerNumberOfDaysForBalanceDue")]
		public int CustomerNumberOfDaysForBalanceDue
		{
			get
			{
				return this._CustomerNumberOfDaysForBalanceDue;
			}
			set
			{
				if (this._CustomerNumberOfDaysForBalanceDue != value)
				{
					this.SendPropertyChanging();
					this._CustomerNumberOfDaysForBalanceDue = value;
					this.SendPropertyChanged("CustomerNumberOfDaysForBalanceDue");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Stored as a double and compared with exact !=, so even a tiny difference counts as a
		/// change.
		/// </summary>
		[Mapped()]
		[Column("CustomerDiscountForEarlyPayment")]
		public double CustomerDiscountForEarlyPayment
		{
			get
			{
				return this._CustomerDiscountForEarlyPayment;
			}
			set
			{
				if (this._CustomerDiscountForEarlyPayment != value)
				{
					this.SendPropertyChanging();
					this._CustomerDiscountForEarlyPayment = value;
					this.SendPropertyChanged("CustomerDiscountForEarlyPayment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("CustomerChargeForLatePayment")]
		public double CustomerChargeForLatePayment
		{
			get
			{
				return this._CustomerChargeForLatePayment;
			}
			set
			{
				if (this._CustomerChargeForLatePayment != value)
				{
					this.SendPropertyChanging();
					this._CustomerChargeForLatePayment = value;
					this.SendPropertyChanged("CustomerChargeForLatePayment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Supplier payment type int, cast to and from TermsPaymentType by the supplier term
		/// helpers.
		/// </summary>
		[Mapped()]
		[Column("SupplierPaymentType")]
		public int SupplierPaymentType
		{
			get
			{
				return this._SupplierPaymentType;
			}
			set
			{
				if (this._SupplierPaymentType != value)
				{
					this.SendPropertyChanging();
					this._SupplierPaymentType = value;
					this.SendPropertyChanged("SupplierPaymentType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("SupplierNumberOfDaysForDiscount")]
		public int SupplierNumberOfDaysForDiscount
		{
			get
			{
				return this._SupplierNumberOfDaysForDiscount;
			}
			set
			{
				if (this._SupplierNumberOfDaysForDiscount != value)
				{
					this.SendPropertyChanging();
					this._SupplierNumberOfDaysForDiscount = value;
					this.SendPropertyChanged("SupplierNumberOfDaysForDiscount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("SupplierNumberOfDaysForBalanceDue")]
		public int SupplierNumberOfDaysForBalanceDue
		{
			get
			{
				return this._SupplierNumberOfDaysForBalanceDue;
			}
			set
			{
				if (this._SupplierNumberOfDaysForBalanceDue != value)
				{
					this.SendPropertyChanging();
					this._SupplierNumberOfDaysForBalanceDue = value;
					this.SendPropertyChanged("SupplierNumberOfDaysForBalanceDue");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Supplier early-payment discount, mirrored with
		/// _supplierCreditTerms.DiscountForEarlyPayment.
		/// </summary>
		[Mapped()]
		[Column("SupplierDiscountForEarlyPayment")]
		public double SupplierDiscountForEarlyPayment
		{
			get
			{
				return this._SupplierDiscountForEarlyPayment;
			}
			set
			{
				if (this._SupplierDiscountForEarlyPayment != value)
				{
					this.SendPropertyChanging();
					this._SupplierDiscountForEarlyPayment = value;
					this.SendPropertyChanged("SupplierDiscountForEarlyPayment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("SupplierChargeForLatePayment")]
		public double SupplierChargeForLatePayment
		{
			get
			{
				return this._SupplierChargeForLatePayment;
			}
			set
			{
				if (this._SupplierChargeForLatePayment != value)
				{
					this.SendPropertyChanging();
					this._SupplierChargeForLatePayment = value;
					this.SendPropertyChanged("SupplierChargeForLatePayment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Nullable flag with three states. Nullable.Equals makes null-to-null and equal values
		/// no-ops.
		/// </summary>
		[Mapped()]
		[Column("TaxablePaymentsReporting")]
		public Nullable<bool> TaxablePaymentsReporting
		{
			get
			{
				return this._TaxablePaymentsReporting;
			}
			set
			{
				if (Nullable.Equals(this._TaxablePaymentsReporting, value) == false)
				{
					this.SendPropertyChanging();
					this._TaxablePaymentsReporting = value;
					this.SendPropertyChanged("TaxablePaymentsReporting");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("IsOnlineEmail")]
		public bool IsOnlineEmail
		{
			get
			{
				return this._IsOnlineEmail;
			}
			set
			{
				if (this._IsOnlineEmail != value)
				{
					this.SendPropertyChanging();
					this._IsOnlineEmail = value;
					this.SendPropertyChanged("IsOnlineEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Nullable id that the DefaultSendEmailProfile navigation setter also writes. It is not
		/// linked to the separate interface-level profile field.
		/// </summary>
		[Mapped()]
		[Column("DefaultSendEmailProfileId")]
		public Nullable<int> DefaultSendEmailProfileId
		{
			get
			{
				return this._DefaultSendEmailProfileId;
			}
			set
			{
				if (Nullable.Equals(this._DefaultSendEmailProfileId, value) == false)
				{
					this.SendPropertyChanging();
					this._DefaultSendEmailProfileId = value;
					this.SendPropertyChanged("DefaultSendEmailProfileId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("IsStpRegistered")]
		public bool IsStpRegistered
		{
			get
			{
				return this._IsStpRegistered;
			}
			set
			{
				if (this._IsStpRegistered != value)
				{
					this.SendPropertyChanging();
					this._IsStpRegistered = value;
					this.SendPropertyChanged("IsStpRegistered");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseAlphaAccountIdentifier")]
		public bool UseAlphaAccountIdentifier
		{
			get
			{
				return this._UseAlphaAccountIdentifier;
			}
			set
			{
				if (this._UseAlphaAccountIdentifier != value)
				{
					this.SendPropertyChanging();
					this._UseAlphaAccountIdentifier = value;
					this.SendPropertyChanged("UseAlphaAccountIdentifier");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseHybridLayout")]
		public bool UseHybridLayout
		{
			get
			{
				return this._UseHybridLayout;
			}
			set
			{
				if (this._UseHybridLayout != value)
				{
					this.SendPropertyChanging();
					this._UseHybridLayout = value;
					this.SendPropertyChanged("UseHybridLayout");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Layout name annotated for 255 characters, one fewer than the subject columns. The setter
		/// does not enforce it.
		/// </summary>
		[Mapped()]
		[StringLength(255)]
		[Column("DefaultLayout")]
		public string DefaultLayout
		{
			get
			{
				return this._DefaultLayout;
			}
			set
			{
				if (this._DefaultLayout != value)
				{
					this.SendPropertyChanging();
					this._DefaultLayout = value;
					this.SendPropertyChanged("DefaultLayout");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("AutoAllocateBankFeedInvoiceBill")]
		public bool AutoAllocateBankFeedInvoiceBill
		{
			get
			{
				return this._AutoAllocateBankFeedInvoiceBill;
			}
			set
			{
				if (this._AutoAllocateBankFeedInvoiceBill != value)
				{
					this.SendPropertyChanging();
					this._AutoAllocateBankFeedInvoiceBill = value;
					this.SendPropertyChanged("AutoAllocateBankFeedInvoiceBill");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Text annotated for 256 characters and stored as given.
		/// </summary>
		[Mapped()]
		[StringLength(256)]
		[Column("EInvoiceAPPInfo")]
		public string EInvoiceAPPInfo
		{
			get
			{
				return this._EInvoiceAPPInfo;
			}
			set
			{
				if (this._EInvoiceAPPInfo != value)
				{
					this.SendPropertyChanging();
					this._EInvoiceAPPInfo = value;
					this.SendPropertyChanged("EInvoiceAPPInfo");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("UseOnlineBackupRestore")]
		public bool UseOnlineBackupRestore
		{
			get
			{
				return this._UseOnlineBackupRestore;
			}
			set
			{
				if (this._UseOnlineBackupRestore != value)
				{
					this.SendPropertyChanging();
					this._UseOnlineBackupRestore = value;
					this.SendPropertyChanged("UseOnlineBackupRestore");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("SeparateSalesIdentifiers")]
		public bool SeparateSalesIdentifiers
		{
			get
			{
				return this._SeparateSalesIdentifiers;
			}
			set
			{
				if (this._SeparateSalesIdentifiers != value)
				{
					this.SendPropertyChanging();
					this._SeparateSalesIdentifiers = value;
					this.SendPropertyChanged("SeparateSalesIdentifiers");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Stored apart from AutoApproveBankFeedCategory. No setter links the suggestion and
		/// approval flags.
		/// </summary>
		[Mapped()]
		[Column("IsBankFeedCategorySuggested")]
		public bool IsBankFeedCategorySuggested
		{
			get
			{
				return this._IsBankFeedCategorySuggested;
			}
			set
			{
				if (this._IsBankFeedCategorySuggested != value)
				{
					this.SendPropertyChanging();
					this._IsBankFeedCategorySuggested = value;
					this.SendPropertyChanged("IsBankFeedCategorySuggested");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("IsBankFeedMatchesSuggested")]
		public bool IsBankFeedMatchesSuggested
		{
			get
			{
				return this._IsBankFeedMatchesSuggested;
			}
			set
			{
				if (this._IsBankFeedMatchesSuggested != value)
				{
					this.SendPropertyChanging();
					this._IsBankFeedMatchesSuggested = value;
					this.SendPropertyChanged("IsBankFeedMatchesSuggested");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("AutoApproveBankFeedCategory")]
		public bool AutoApproveBankFeedCategory
		{
			get
			{
				return this._AutoApproveBankFeedCategory;
			}
			set
			{
				if (this._AutoApproveBankFeedCategory != value)
				{
					this.SendPropertyChanging();
					this._AutoApproveBankFeedCategory = value;
					this.SendPropertyChanged("AutoApproveBankFeedCategory");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("IsSmartBankingEnabled")]
		public bool IsSmartBankingEnabled
		{
			get
			{
				return this._IsSmartBankingEnabled;
			}
			set
			{
				if (this._IsSmartBankingEnabled != value)
				{
					this.SendPropertyChanging();
					this._IsSmartBankingEnabled = value;
					this.SendPropertyChanged("IsSmartBankingEnabled");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("PrintOnlinePaymentInvoicePdfAppendix")]
		public bool PrintOnlinePaymentInvoicePdfAppendix
		{
			get
			{
				return this._PrintOnlinePaymentInvoicePdfAppendix;
			}
			set
			{
				if (this._PrintOnlinePaymentInvoicePdfAppendix != value)
				{
					this.SendPropertyChanging();
					this._PrintOnlinePaymentInvoicePdfAppendix = value;
					this.SendPropertyChanged("PrintOnlinePaymentInvoicePdfAppendix");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Last scalar column. Like the others, it raises events only when its value changes.
		/// </summary>
		[Mapped()]
		[Column("PrintPaymentSchedulesOnInvoicePdf")]
		public bool PrintPaymentSchedulesOnInvoicePdf
		{
			get
			{
				return this._PrintPaymentSchedulesOnInvoicePdf;
			}
			set
			{
				if (this._PrintPaymentSchedulesOnInvoicePdf != value)
				{
					this.SendPropertyChanging();
					this._PrintPaymentSchedulesOnInvoicePdf = value;
					this.SendPropertyChanged("PrintPaymentSchedulesOnInvoicePdf");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation to the default send-email profile. The getter first asks the lazy
		/// loader, if one is set, to load the navigation by this name, then passes the current
		/// field to the load invoker and returns the field. With no loader and no assignment, the
		/// result stays null.
		/// </summary>
		[Mapped()]
		private CompanySendEmailProfile DefaultSendEmailProfile
		{
			get
			{
				_LazyLoader?.Load(this, "DefaultSendEmailProfile");
				_LoadInvoker?.Invoke(_DefaultSendEmailProfile);
				return this._DefaultSendEmailProfile;
			}
			set
			{
				if ((this._DefaultSendEmailProfile != value))
				{
					this.SendPropertyChanging();
					this._DefaultSendEmailProfile = value;
					this.SendPropertyChanged("DefaultSendEmailProfile");
					// Keeps the foreign key in step: a profile supplies its RealId, and null
					// clears the id. This runs after PropertyChanged, so a listener reacting to
					// that event still sees the previous id.
					if ((value != null))
					{
						this._DefaultSendEmailProfileId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._DefaultSendEmailProfileId = default(Nullable<int>);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation named TaxCode. Its setter drives DefaultCustomerFreightTaxCodeId, and
		/// its getter lazy-loads like the other navigations.
		/// </summary>
		[Mapped()]
		private TaxCode TaxCode
		{
			get
			{
				_LazyLoader?.Load(this, "TaxCode");
				_LoadInvoker?.Invoke(_TaxCode);
				return this._TaxCode;
			}
			set
			{
				if ((this._TaxCode != value))
				{
					this.SendPropertyChanging();
					this._TaxCode = value;
					this.SendPropertyChanged("TaxCode");
					if ((value != null))
					{
						this._DefaultCustomerFreightTaxCodeId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation stores 0, because the freight id column is a
						// non-nullable int.
						this._DefaultCustomerFreightTaxCodeId = default(int);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Navigation for the customer tax status code. It writes DefaultCustomerTaxStatusTaxCodeId
		/// directly, so no event names that id.
		/// </summary>
		[Mapped()]
		private TaxCode DefaultCustomerTaxStatusTaxCode
		{
			get
			{
				_LazyLoader?.Load(this, "DefaultCustomerTaxStatusTaxCode");
				_LoadInvoker?.Invoke(_DefaultCustomerTaxStatusTaxCode);
				return this._DefaultCustomerTaxStatusTaxCode;
			}
			set
			{
				if ((this._DefaultCustomerTaxStatusTaxCode != value))
				{
					this.SendPropertyChanging();
					this._DefaultCustomerTaxStatusTaxCode = value;
					this.SendPropertyChanged("DefaultCustomerTaxStatusTaxCode");
					if ((value != null))
					{
						this._DefaultCustomerTaxStatusTaxCodeId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._DefaultCustomerTaxStatusTaxCodeId = default(int);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Navigation for the default price level. Assigning it overwrites
		/// DefaultCustomerPriceLevelId.
		/// </summary>
		[Mapped()]
		private PriceLevel PriceLevel
		{
			get
			{
				_LazyLoader?.Load(this, "PriceLevel");
				_LoadInvoker?.Invoke(_PriceLevel);
				return this._PriceLevel;
			}
			set
			{
				if ((this._PriceLevel != value))
				{
					this.SendPropertyChanging();
					this._PriceLevel = value;
					this.SendPropertyChanged("PriceLevel");
					if ((value != null))
					{
						this._DefaultCustomerPriceLevelId = ((IEntityServices)value).RealId;
					}
					else
					{
						// The key here is nullable, so clearing the navigation stores null rather
						// than 0.
						this._DefaultCustomerPriceLevelId = default(Nullable<int>);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Navigation for the supplier freight code, with the same load-then-return getter.
		/// </summary>
		[Mapped()]
		private TaxCode DefaultSupplierFreightTaxCode
		{
			get
			{
				_LazyLoader?.Load(this, "DefaultSupplierFreightTaxCode");
				_LoadInvoker?.Invoke(_DefaultSupplierFreightTaxCode);
				return this._DefaultSupplierFreightTaxCode;
			}
			set
			{
				if ((this._DefaultSupplierFreightTaxCode != value))
				{
					this.SendPropertyChanging();
					this._DefaultSupplierFreightTaxCode = value;
					this.SendPropertyChanged("DefaultSupplierFreightTaxCode");
					if ((value != null))
					{
						this._DefaultSupplierFreightTaxCodeId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._DefaultSupplierFreightTaxCodeId = default(int);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Navigation for the supplier tax status code. Clearing it sets
		/// DefaultSupplierTaxStatusTaxCodeId to 0.
		/// </summary>
		[Mapped()]
		private TaxCode DefaultSupplierTaxStatusTaxCode
		{
			get
			{
				_LazyLoader?.Load(this, "DefaultSupplierTaxStatusTaxCode");
				_LoadInvoker?.Invoke(_DefaultSupplierTaxStatusTaxCode);
				return this._DefaultSupplierTaxStatusTaxCode;
			}
			set
			{
				if ((this._DefaultSupplierTaxStatusTaxCode != value))
				{
					this.SendPropertyChanging();
					this._DefaultSupplierTaxStatusTaxCode = value;
					this.SendPropertyChanged("DefaultSupplierTaxStatusTaxCode");
					if ((value != null))
					{
						this._DefaultSupplierTaxStatusTaxCodeId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._DefaultSupplierTaxStatusTaxCodeId = default(int);
					}

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Explicit IEntityServices key. The navigation setters in this class read this same member
		/// on related entities to fill their foreign keys. It returns the raw field, so it reads 0
		/// after ResetEntityId.
		/// </summary>
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}
		/// <summary>
		/// The event fields are excluded from serialization, so subscribers are not carried into a
		/// serialized copy.
		/// </summary>
		[field: NonSerialized()]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// One shared args instance with an empty property name, used for every PropertyChanging
		/// raise. Listeners learn that something is about to change, but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Raises PropertyChanging only when there is a subscriber.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Creates new args that carry the property name. Constructed instances already have
		/// OnCreated's subscription, so this normally fires.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Fills only the services that are still null, so services given to the constructor are
		/// kept. Each factory runs only when its service is missing, and a factory that returns
		/// null leaves the slot open for a later call.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null)
			{
				_LazyLoader = lazyLoader.Invoke();
			}

			if (this._LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker.Invoke();
			}

			if (this._ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges.Invoke();
			}
		}

		/// <summary>
		/// Detaches all three services. Afterwards getters stop lazy loading and setters stop
		/// requesting change detection until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		/// <summary>
		/// Every mapped setter forwards here. It does nothing while no detection service is set, as
		/// after construction through the parameterless constructor.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Zeroes the key field directly, bypassing RecordID's setter, so no change events and no
		/// detection request are raised.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			this._RecordID = default(int);
		}

		/// <summary>
		/// Reference to the clone that has not been changed accross saves.
		/// Used for business validation
		/// </summary>
		public TrackingReference<IIntCompanyPreferences> TrackCompanyPreferences
		{
			// Returns the same holder every time. Clones made by the copy constructor may share
			// it.
			get { return _trackedPreferences; }
		}

		public override int Id
		{
			// The base class's Id maps to RecordID.
			get { return RecordID; }
		}
		#region Copy and Clone
		#region Copy

		/// <summary>
		/// Constructor which takes a CompanyPreferences object and creates a clone readonly copy
		/// It will not actually connect to the database
		/// </summary>
		/// <param name="source">Companypreferences object to use to create clone.</param>
		protected CompanyPreferences(CompanyPreferences source)
			: this()
		{
			// Copy runs after this(), so OnCreated's subscription and the default TermVO objects
			// exist before the source values are copied over them.
			this.Copy(source);
			// The clone takes its source's tracking holder, so both see the same baseline Value.
			// The holder created by the field initializer is discarded.
			if (source._trackedPreferences != null)
			{
				this._trackedPreferences = source._trackedPreferences;
			}
		}

		/// <summary>
		/// Copies the values from source into this instance
		/// </summary>
		/// <param name="source">The object to copy from.</param>
		protected void Copy(CompanyPreferences source)
		{
			// CopyEntity, from the base class, runs first. The term objects are then cloned rather
			// than shared, so editing one instance's terms does not alter the other's.
			CopyEntity(source);

			if (source._customerCreditTerms != null)
			{
				this._customerCreditTerms = source._customerCreditTerms.Clone();
			}
			if (source._supplierCreditTerms != null)
			{
				this._supplierCreditTerms = source._supplierCreditTerms.Clone();
			}
		}
		#endregion

		/// <summary>
		/// Called to identify that the object has been loaded.
		/// Needed to obtain the old values for the CreditTerms which are stored as autoproperties.
		/// </summary>
		public void OnLoaded()
		{
			// Load up the terms for customers and suppliers
			SetUpCustomerTermVO();
			// Both calls write into the existing TermVO instances field by field, casting the
			// stored payment type int back to TermsPaymentType.
			SetUpSupplierTermVO();

			// To be able to check against loaded database values; the snapshot is taken after the
			// term objects are rebuilt from the columns, so it holds the loaded terms.
			_trackedPreferences.Value = (IIntCompanyPreferences)this.Clone();
		}

		#region ISAPICompanyPreferences
		/// <summary>
		/// Create a clone readonly copy of the object
		/// </summary>
		/// <returns></returns>
		public ISAPICompanyPreferences Clone()
		{
			// Builds the copy through the protected copy constructor. The result carries cloned
			// terms and the shared tracking holder, and OnLoaded stores such a clone as the
			// baseline.
			return new CompanyPreferences(this);
		}

		#region IntCompanyPreferences
		/// <summary>
		/// Typed views over int columns. Each getter casts the stored int to the enum, and each
		/// setter casts back and goes through the int property, so the change events use the int
		/// property's name. No cast checks that the value is a defined member.
		/// </summary>
		PreferencesWarnForDuplicateOnSaleAction IIntCompanyPreferences.DuplicateSaleWarningType
		{
			get { return (PreferencesWarnForDuplicateOnSaleAction)this.DuplicateSaleWarningType; }
			set { this.DuplicateSaleWarningType = (int)value; }
		}

		PreferencesWarnForDuplicateOnPurchasesAction IIntCompanyPreferences.DuplicatePurchaseWarningType
		{
			get { return (PreferencesWarnForDuplicateOnPurchasesAction)this.DuplicatePurchaseWarningType; }
			set { this.DuplicatePurchaseWarningType = (int)value; }
		}

		PreferencesUseCategoryTrackingAction IIntCompanyPreferences.RequireCategory
		{
			get { return (PreferencesUseCategoryTrackingAction)this.RequireCategory; }
			set { this.RequireCategory = (int)value; }
		}

		PreferencesIfCreditLimitExceededOnSaleAction IIntCompanyPreferences.LimitCreditType
		{
			get { return (PreferencesIfCreditLimitExceededOnSaleAction)this.LimitCreditType; }
			set { this.LimitCreditType = (int)value; }
		}

		PreferencesUseTimesheetsAction IIntCompanyPreferences.UseTimesheetsAction
		{
			get { return (PreferencesUseTimesheetsAction)this.UseTimesheetsAction; }
			set { this.UseTimesheetsAction = (int)value; }
		}

		/// <summary>
		/// For example, setting DayOfWeek.Wednesday stores 3 in UseTimesheetsWeekStarts.
		/// </summary>
		System.DayOfWeek IIntCompanyPreferences.UseTimesheetsWeekStarts
		{
			get { return (System.DayOfWeek)this.UseTimesheetsWeekStarts; }
			set { this.UseTimesheetsWeekStarts = (int)value; }
		}

		PreferencesIdentifyMonthlyAgeingPeriodsBy IIntCompanyPreferences.IdentifyAgeByMonthNumber
		{
			get { return (PreferencesIdentifyMonthlyAgeingPeriodsBy)this.IdentifyAgeByMonthNumber; }
			set { this.IdentifyAgeByMonthNumber = (int)value; }
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		public string CreditLimitWarningPassword
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		public bool IntegrateMPoweredServices
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}
		#endregion

		#endregion

		/// <summary>
		/// Sets up the necessary values just before saving to the database
		/// </summary>
		public override void PrepareForInsert()
		{
			// The terms are flattened into their columns first, so the column setters raise their
			// events and detection requests before base.PrepareForInsert runs. A term edit made
			// only through CustomerCreditTerms reaches the columns here.
			SetUpCustomerTerm();
			SetUpSupplierTerm();

			base.PrepareForInsert();
		}

		/// <summary>
		/// Sets up the necessary values just before saving to the database
		/// </summary>
		public override void PrepareForUpdate()
		{
			// Same order for updates. Only columns whose value differs from the term object raise
			// events.
			SetUpCustomerTerm();
			SetUpSupplierTerm();

			base.PrepareForUpdate();
		}

		#endregion
		#region ICompanyPreferences
		#region IntCompanyPreferences
		/// <summary>
		/// Gets or sets the terms this Huxley Company uses for customers. 
		/// </summary>
		public ITerm CustomerCreditTerms
		{
			get
			{
				// Returns a clone, so changing the returned term has no effect on this instance.
				// To change the terms, assign them back through the setter.
				return _customerCreditTerms.Clone();
			}
			set
			{
				// An equal value is ignored. A different one is stored by reference after a cast
				// to TermVO, with no events and no column writes, and the columns catch up in
				// PrepareForInsert or PrepareForUpdate. An ITerm that is not a TermVO makes the
				// cast throw InvalidCastException.
				if (!_customerCreditTerms.Equals(value))
				{
					_customerCreditTerms = (TermVO)value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the terms this Huxley Company uses for bills. 
		/// </summary>
		public ITerm SupplierCreditTerms
		{
			get
			{
				// Supplier terms are also handed out as a clone.
				return _supplierCreditTerms.Clone();
			}
			set
			{
				// Same rules as the customer setter: stored by reference after the cast, and
				// written to the columns only when saving.
				if (!_supplierCreditTerms.Equals(value))
				{
					_supplierCreditTerms = (TermVO)value;
				}
			}
		}

		/// <summary>
		/// Sets up the stored column values for the customer terms.
		/// </summary>
		private void SetUpCustomerTerm()
		{
			// Copies each customer term field through the column properties. For example, a term
			// with NumberOfDaysForDiscount 7 and a column value already at 7 raises nothing for
			// that column, while a change to 14 raises its events.
			this.CustomerPaymentType = (int)_customerCreditTerms.PaymentType;
			this.CustomerNumberOfDaysForDiscount = _customerCreditTerms.NumberOfDaysForDiscount;
			this.CustomerNumberOfDaysForBalanceDue = _customerCreditTerms.NumberOfDaysForBalanceDue;
			this.CustomerDiscountForEarlyPayment = _customerCreditTerms.DiscountForEarlyPayment;
			this.CustomerChargeForLatePayment = _customerCreditTerms.ChargeForLatePayment;
		}

		/// <summary>
		/// Sets up the stored column values for the supplier terms.
		/// </summary>
		private void SetUpSupplierTerm()
		{
			// Supplier version of the flattening, with the payment type enum cast to int.
			this.SupplierPaymentType = (int)_supplierCreditTerms.PaymentType;
			this.SupplierNumberOfDaysForDiscount = _supplierCreditTerms.NumberOfDaysForDiscount;
			this.SupplierNumberOfDaysForBalanceDue = _supplierCreditTerms.NumberOfDaysForBalanceDue;
			this.SupplierDiscountForEarlyPayment = _supplierCreditTerms.DiscountForEarlyPayment;
			this.SupplierChargeForLatePayment = _supplierCreditTerms.ChargeForLatePayment;
		}

		/// <summary>
		/// Sets up the customer terms value object from the values retrieved from the Huxley Company Preferences.
		/// This is done once the object has been loaded, since the value object is kept in separate columns.
		/// </summary>
		private void SetUpCustomerTermVO()
		{
			// Reverse of SetUpCustomerTerm: the column values overwrite the fields of the existing
			// _customerCreditTerms object. The payment type int is cast to TermsPaymentType
			// without validation.
			_customerCreditTerms.PaymentType = (TermsPaymentType)this.CustomerPaymentType;
			_customerCreditTerms.NumberOfDaysForDiscount = this.CustomerNumberOfDaysForDiscount;
			_customerCreditTerms.NumberOfDaysForBalanceDue = this.CustomerNumberOfDaysForBalanceDue;
			_customerCreditTerms.DiscountForEarlyPayment = this.CustomerDiscountForEarlyPayment;
			_customerCreditTerms.ChargeForLatePayment = this.CustomerChargeForLatePayment;
		}

		/// <summary>
		/// Sets up the supplier terms value object from the values retrieved from the Huxley Company Preferences.
		/// This is done once the object has been loaded, since the value object is kept in separate columns.
		/// </summary>
		private void SetUpSupplierTermVO()
		{
			// Supplier counterpart. It fills _supplierCreditTerms in place from the supplier
			// columns.
			_supplierCreditTerms.PaymentType = (TermsPaymentType)this.SupplierPaymentType;
			_supplierCreditTerms.NumberOfDaysForDiscount = this.SupplierNumberOfDaysForDiscount;
			_supplierCreditTerms.NumberOfDaysForBalanceDue = this.SupplierNumberOfDaysForBalanceDue;
			_supplierCreditTerms.DiscountForEarlyPayment = this.SupplierDiscountForEarlyPayment;
			_supplierCreditTerms.ChargeForLatePayment = this.SupplierChargeForLatePayment;
		}

		ICompanySendEmailProfile IIntCompanyPreferences.DefaultSendEmailProfile
		{
			// Reads and writes only _defaultSendEmailProfile. It does not lazy load, does not
			// touch DefaultSendEmailProfileId and raises no events.
			get { return _defaultSendEmailProfile; }
			set { _defaultSendEmailProfile = value; }
		}
		#endregion
		#endregion
	}
}

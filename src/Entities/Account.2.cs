using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;

using System.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [global::System.Serializable]
    [Table("Account")]
    public partial class Account : BusinessObject,  IBusinessEntity
    {        
        /// <summary>
        /// Backing fields for scalars whose properties are declared further down; the rest sit next
        /// to their properties.
        /// </summary>
        string _Identifier;
        int _LastCheckNumber;
        bool _IsHeader;
        bool _ReportSubtotal;
        short _SubAcctType;
        string _AccountDescription;
        string _AccountantLinkCode;
        bool _IsSystem;
        bool _IsImmutable;
        bool _PostingDisabled;
        Guid? _UID;

        #region Partial Methods

        /// <summary>
        /// Defaults for a new account. Strings start empty rather than null, and each instance gets
        /// a fresh UID and a LastModified stamp. The fields are written directly so no change
        /// events or ForceDetectChanges fire during construction.
        /// </summary>
        private void OnCreated()
        {
            this._AccountName = string.Empty;
            this._AccountDescription = string.Empty;
            this._AccountantLinkCode = string.Empty;
            // Sets SubAcctType through its field, so OnSubAcctTypeChanged does not run. AcctType
            // keeps its zero default, which matches the None-to-None mapping only if
            // AccountType.None is zero.
            this._SubAcctType = Convert.ToInt16(SubAccountType.None);
            this._ClassificationForStatementOfCashFlow = Convert.ToInt16(CashFlowClassification.Default);
            this._DisplayInLocalCurrency = false;
            this._IsHeader = false;
            this._UID = Guid.NewGuid();
            this._LastModified = DateUtility.NowForServices();
            // Subscribes once per instance. Deserialization does not run the constructor and the
            // event field is NonSerialized, so a deserialized account has no handler.
            PropertyChanged += OnPropertyChangedEvent;
            // Creates the wrapper that OnLoaded and OpeningBalance depend on.
            InitializeOpeningBalance();
        }

        /// <summary>
        /// Keeps AcctType derived from SubType. The lookup throws for a sub type missing from
        /// _typeMap.
        /// </summary>
        private void OnSubAcctTypeChanged()
        {
            var accountType = _typeMap[this.SubType];
            AcctType = (short)accountType;
        }

        #endregion

        #region Constructors
    
        #pragma warning disable 1591

        /// <summary>
        /// Every collection is a NotifyingHashSet whose attach and detach callbacks set or clear
        /// the child's Account back-reference, so adding to a collection links the child
        /// automatically.
        /// </summary>
        public Account()
        {
            _ParentPtrAccount = null;
            _Currency = null;
            _TaxCode = null;
            _AccountBalance = null;
            _AccountBalanceForeign = new NotifyingHashSet<AccountBalanceForeign>(this, attach_AccountBalanceForeign, detach_AccountBalanceForeign);
            _AccountBankDetail = new NotifyingHashSet<AccountBankDetail>(this, attach_AccountBankDetail, detach_AccountBankDetail);
            _AccountBudget = new NotifyingHashSet<AccountBudget>(this, attach_AccountBudget, detach_AccountBudget);
            _AccountRegister = new NotifyingHashSet<AccountRegister>(this, attach_AccountRegister, detach_AccountRegister);
            _AccountIdentifierSequence = new NotifyingHashSet<AccountIdentifierSequence>(this, attach_AccountIdentifierSequence, detach_AccountIdentifierSequence);
            _TaxCodeCollectedAccount = new NotifyingHashSet<TaxCodeCollectedAccount>(this, attach_TaxCodeCollectedAccount, detach_TaxCodeCollectedAccount);
            _TaxCodePaidAccount = new NotifyingHashSet<TaxCodePaidAccount>(this, attach_TaxCodePaidAccount, detach_TaxCodePaidAccount);
            // OnCreated runs last so its defaults are not overwritten by the field setup above.
            OnCreated();
        }
        
        /// <summary>
        /// The chained this() call runs first, so the loaders are set only after the defaults
        /// exist.
        /// </summary>
        public Account(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #pragma warning restore 1591

        #endregion

	    #region Scalar Properties

		/// <summary>
		/// There are no comments for RecordID in the schema.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Key]
		[Column(nameof(RecordID))]
		[Mapped]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// Every scalar setter follows the same pattern. An unchanged value does nothing. A
				// changed value raises PropertyChanging, stores the value, raises PropertyChanged
				// with the property name, then asks the context to re-detect changes.
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged(nameof(RecordID));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int _RecordID;

		/// <summary>
		/// There are no comments for ConversionOpeningBalance in the schema.
		/// </summary>
		[Column(nameof(ConversionOpeningBalance))]
		[Mapped]
		public decimal ConversionOpeningBalance
		{
			get
			{
				return _ConversionOpeningBalance;
			}
			set
			{
				// Unchanged values skip the range check as well as the events.
				if (_ConversionOpeningBalance != value)
				{

					try
					{
						// Used only as a check against decimal(19,3), and the result is discarded.
						// A value with more than 16 integer digits throws, for example
						// 10,000,000,000,000,000, and is rethrown as a HuxleyDataException before
						// any state changes.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DBConversionMappingErrorCode, ex);
					}

					SendPropertyChanging();
					_ConversionOpeningBalance = value;
					SendPropertyChanged(nameof(ConversionOpeningBalance));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private decimal _ConversionOpeningBalance;

		/// <summary>
		/// There are no comments for ChangeCtr in the schema.
		/// </summary>
		[TimestampAttribute]
		[Column(nameof(ChangeCtr))]
		[Mapped]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Compares array references, not contents, so a new array with the same bytes
				// still counts as a change.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged(nameof(ChangeCtr));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private byte[] _ChangeCtr;

		/// <summary>
		/// Opening balance for foreing currency accounts. Holds the amount in foreign currency, that was converted to home currency into ConversionOpeningBalance.
		/// </summary>
		[Column(nameof(ConversionOpeningBalanceForeign))]
		[Mapped]
		public decimal ConversionOpeningBalanceForeign
		{
			get
			{
				return _ConversionOpeningBalanceForeign;
			}
			set
			{
				if (_ConversionOpeningBalanceForeign != value)
				{

					try
					{
						// Same decimal(19,3) check as ConversionOpeningBalance, done before any
						// event fires.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 3);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.DBConversionMappingErrorCode, ex);
					}

					SendPropertyChanging();
					_ConversionOpeningBalanceForeign = value;
					SendPropertyChanged(nameof(ConversionOpeningBalanceForeign));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private decimal _ConversionOpeningBalanceForeign;

		/// <summary>
		/// There are no comments for ParentPtr in the schema.
		/// </summary>
		[Column(nameof(ParentPtr))]
		[Mapped]
		public int? ParentPtr
		{
			get
			{
				return _ParentPtr;
			}
			set
			{
				if (_ParentPtr != value)
				{
					SendPropertyChanging();
					_ParentPtr = value;
					SendPropertyChanged(nameof(ParentPtr));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _ParentPtr;

		/// <summary>
		/// There are no comments for AccountNumber in the schema.
		/// </summary>
		[Column(nameof(AccountNumber))]
		[Mapped]
		public int AccountNumber
		{
			get
			{
				return _AccountNumber;
			}
			set
			{
				if (_AccountNumber != value)
				{
					SendPropertyChanging();
					_AccountNumber = value;
					SendPropertyChanged(nameof(AccountNumber));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int _AccountNumber;

		/// <summary>
		/// There are no comments for Identifier in the schema.
		/// </summary>
		[StringLength(255)]
		[Column(nameof(Identifier))]
		[Mapped]
		public string Identifier
		{
			get
			{
				return _Identifier;
			}
			set
			{
				// Ordinal string comparison, so a change of case alone counts as a change.
				if (_Identifier != value)
				{
					SendPropertyChanging();
					_Identifier = value;
					SendPropertyChanged(nameof(Identifier));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for LastCheckNumber in the schema.
		/// </summary>
		[Column(nameof(LastCheckNumber))]
		[Mapped]
		public int LastCheckNumber
		{
			get
			{
				return _LastCheckNumber;
			}
			set
			{
				if (_LastCheckNumber != value)
				{
					SendPropertyChanging();
					_LastCheckNumber = value;
					SendPropertyChanged(nameof(LastCheckNumber));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for ChartLevel in the schema.
		/// </summary>
		[Column(nameof(ChartLevel))]
		[Mapped]
		public short ChartLevel
		{
			get
			{
				return _ChartLevel;
			}
			set
			{
				if (_ChartLevel != value)
				{
					SendPropertyChanging();
					_ChartLevel = value;
					SendPropertyChanged(nameof(ChartLevel));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private short _ChartLevel;

		/// <summary>
		/// There are no comments for AcctType in the schema.
		/// </summary>
		[Column(nameof(AcctType))]
		[Mapped]
		public short AcctType
		{
			get
			{
				return _AcctType;
			}
			set
			{
				if (_AcctType != value)
				{
					SendPropertyChanging();
					_AcctType = value;
					SendPropertyChanged(nameof(AcctType));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private short _AcctType;

		/// <summary>
		/// There are no comments for IsHeader in the schema.
		/// </summary>
		[Column(nameof(IsHeader))]
		[Mapped]
		public bool IsHeader
		{
			get
			{
				return _IsHeader;
			}
			set
			{
				if (_IsHeader != value)
				{
					SendPropertyChanging();
					_IsHeader = value;
					SendPropertyChanged(nameof(IsHeader));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for ReportSubtotal in the schema.
		/// </summary>
		[Column(nameof(ReportSubtotal))]
		[Mapped]
		public bool ReportSubtotal
		{
			get
			{
				return _ReportSubtotal;
			}
			set
			{
				if (_ReportSubtotal != value)
				{
					SendPropertyChanging();
					_ReportSubtotal = value;
					SendPropertyChanged(nameof(ReportSubtotal));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for ClassificationForStatementOfCashFlow in the schema.
		/// </summary>
		[Column(nameof(ClassificationForStatementOfCashFlow))]
		[Mapped]
		public short ClassificationForStatementOfCashFlow
		{
			get
			{
				return _ClassificationForStatementOfCashFlow;
			}
			set
			{
				if (_ClassificationForStatementOfCashFlow != value)
				{
					SendPropertyChanging();
					_ClassificationForStatementOfCashFlow = value;
					SendPropertyChanged(nameof(ClassificationForStatementOfCashFlow));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private short _ClassificationForStatementOfCashFlow;

		/// <summary>
		/// There are no comments for AccountName in the schema.
		/// </summary>
		[StringLength(255)]
		[Column(nameof(AccountName))]
		[Mapped]
		public string AccountName
		{
			get
			{
				return _AccountName;
			}
			set
			{
				if (_AccountName != value)
				{
					SendPropertyChanging();
					_AccountName = value;
					SendPropertyChanged(nameof(AccountName));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private string _AccountName;

		/// <summary>
		/// There are no comments for IsVisible in the schema.
		/// </summary>
		[Column(nameof(IsVisible))]
		[Mapped]
		public bool IsVisible
		{
			get
			{
				return _IsVisible;
			}
			set
			{
				if (_IsVisible != value)
				{
					SendPropertyChanging();
					_IsVisible = value;
					SendPropertyChanged(nameof(IsVisible));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private bool _IsVisible;

		/// <summary>
		/// There are no comments for TaxCodeRecordId in the schema.
		/// </summary>
		[Column(nameof(TaxCodeRecordId))]
		[Mapped]
		public int? TaxCodeRecordId
		{
			get
			{
				return _TaxCodeRecordId;
			}
			set
			{
				if (_TaxCodeRecordId != value)
				{
					SendPropertyChanging();
					_TaxCodeRecordId = value;
					SendPropertyChanged(nameof(TaxCodeRecordId));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _TaxCodeRecordId;

		/// <summary>
		/// There are no comments for SubAcctType in the schema.
		/// </summary>
		[Column(nameof(SubAcctType))]
		[Mapped]
		public short SubAcctType
		{
			get
			{
				return _SubAcctType;
			}
			set
			{
				// Order matters: the value is stored and announced before AcctType is recomputed,
				// and AcctType's setter raises its own events.
				if (_SubAcctType != value)
				{
					SendPropertyChanging();
					_SubAcctType = value;
					SendPropertyChanged(nameof(SubAcctType));

					// Derives AcctType from the new sub type; see _typeMap.
					OnSubAcctTypeChanged();

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for AccountDescription in the schema.
		/// </summary>
		[StringLength(4000)]
		[Column(nameof(AccountDescription))]
		[Mapped]
		public string AccountDescription
		{
			get
			{
				return _AccountDescription;
			}
			set
			{
				if (_AccountDescription != value)
				{
					SendPropertyChanging();
					_AccountDescription = value;
					SendPropertyChanged(nameof(AccountDescription));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for AccountantLinkCode in the schema.
		/// </summary>
		[StringLength(255)]
		[Column(nameof(AccountantLinkCode))]
		[Mapped]
		public string AccountantLinkCode
		{
			get
			{
				return _AccountantLinkCode;
			}
			set
			{
				if (_AccountantLinkCode != value)
				{
					SendPropertyChanging();
					_AccountantLinkCode = value;
					SendPropertyChanged(nameof(AccountantLinkCode));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for ForeignCurrencyId in the schema.
		/// </summary>
		[Column(nameof(ForeignCurrencyId))]
		[Mapped]
		public int? ForeignCurrencyId
		{
			get
			{
				return _ForeignCurrencyId;
			}
			set
			{
				if (_ForeignCurrencyId != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyId = value;
					SendPropertyChanged(nameof(ForeignCurrencyId));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _ForeignCurrencyId;

		/// <summary>
		/// There are no comments for IsSystem in the schema.
		/// </summary>
		[Column(nameof(IsSystem))]
		[Mapped]
		public bool IsSystem
		{
			get
			{
				return _IsSystem;
			}
			set
			{
				if (_IsSystem != value)
				{
					SendPropertyChanging();
					_IsSystem = value;
					SendPropertyChanged(nameof(IsSystem));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for IsImmutable in the schema.
		/// </summary>
		[Column(nameof(IsImmutable))]
		[Mapped]
		public bool IsImmutable
		{
			get
			{
				return _IsImmutable;
			}
			set
			{
				if (_IsImmutable != value)
				{
					SendPropertyChanging();
					_IsImmutable = value;
					SendPropertyChanged(nameof(IsImmutable));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for PostingDisabled in the schema.
		/// </summary>
		[Column(nameof(PostingDisabled))]
		[Mapped]
		public bool PostingDisabled
		{
			get
			{
				return _PostingDisabled;
			}
			set
			{
				if (_PostingDisabled != value)
				{
					SendPropertyChanging();
					_PostingDisabled = value;
					SendPropertyChanged(nameof(PostingDisabled));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for LastReconcileDate in the schema.
		/// </summary>
		[Column(nameof(LastReconcileDate), TypeName = "datetime")]
		[Mapped]
		public DateTime? LastReconcileDate
		{
			get
			{
				return _LastReconcileDate;
			}
			set
			{
				if (_LastReconcileDate != value)
				{
					// Null is allowed. A non-null date outside the SQL datetime range (1753-01-01
					// to 9999-12-31) throws before any state changes.
					if (value != null && (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value))
					{
		                throw new HuxleyDataException(ExceptionCodes.DBConversionMappingErrorCode, "Invalid Date", value);
					}

					SendPropertyChanging();
					_LastReconcileDate = value;
					SendPropertyChanged(nameof(LastReconcileDate));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private DateTime? _LastReconcileDate;

		/// <summary>
		/// There are no comments for DisplayInLocalCurrency in the schema.
		/// </summary>
		[Column(nameof(DisplayInLocalCurrency))]
		[Mapped]
		public bool DisplayInLocalCurrency
		{
			get
			{
				return _DisplayInLocalCurrency;
			}
			set
			{
				if (_DisplayInLocalCurrency != value)
				{
					SendPropertyChanging();
					_DisplayInLocalCurrency = value;
					SendPropertyChanged(nameof(DisplayInLocalCurrency));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private bool _DisplayInLocalCurrency;

		/// <summary>
		/// There are no comments for UID in the schema.
		/// </summary>
		[Column(nameof(UID))]
		[Mapped]
		public Guid? UID
		{
			get
			{
				return _UID;
			}
			set
			{
				if (_UID != value)
				{
					SendPropertyChanging();
					_UID = value;
					SendPropertyChanged(nameof(UID));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// There are no comments for LastModified in the schema.
		/// </summary>
		[Column(nameof(LastModified), TypeName = "datetime")]
		[Mapped]
		public DateTime LastModified
		{
			get
			{
				return _LastModified;
			}
			set
			{
				if (_LastModified != value)
				{
					// DateTime.MinValue, the default, is below the SQL datetime range and would
					// throw here.
					if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
					{
		                throw new HuxleyDataException(ExceptionCodes.DBConversionMappingErrorCode, "Invalid Date", value);
					}

					SendPropertyChanging();
					_LastModified = value;
					SendPropertyChanged(nameof(LastModified));

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private DateTime _LastModified;
		#endregion

		#region Navigation Properties

		[Mapped]
		private Account ParentPtrAccount
		{
			get
			{
				// The lazy loader fills the field on first access; after that the load invoker is
				// given the loaded value.
				_LazyLoader?.Load(this, nameof(ParentPtrAccount));
				_LoadInvoker?.Invoke(_ParentPtrAccount);
				return _ParentPtrAccount;				
			}
			set
			{
				// Changes only on a different reference.
				if (!ReferenceEquals(_ParentPtrAccount, value))
				{
					SendPropertyChanging();
					_ParentPtrAccount = value;

					SendPropertyChanged(nameof(ParentPtrAccount));

					if (value != null)
					{
						// Writes the backing id field directly, so no separate ParentPtr change
						// event fires. An unsaved parent has RealId 0.
						_ParentPtr = ((IEntityServices)value).RealId;
					}
					else
					{
						_ParentPtr = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public Currency Currency
		{
			get
			{
				_LazyLoader?.Load(this, nameof(Currency));
				_LoadInvoker?.Invoke(_Currency);
				return _Currency;				
			}
			set
			{
				if (!ReferenceEquals(_Currency, value))
				{
					SendPropertyChanging();
					_Currency = value;

					SendPropertyChanged(nameof(Currency));

					if (value != null)
					{
						// Keeps ForeignCurrencyId in step with the navigation without raising its
						// own change event; an unsaved currency gives 0.
						_ForeignCurrencyId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ForeignCurrencyId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public TaxCode TaxCode
		{
			get
			{
				_LazyLoader?.Load(this, nameof(TaxCode));
				_LoadInvoker?.Invoke(_TaxCode);
				return _TaxCode;				
			}
			set
			{
				if (!ReferenceEquals(_TaxCode, value))
				{
					SendPropertyChanging();
					_TaxCode = value;

					SendPropertyChanged(nameof(TaxCode));

					if (value != null)
					{
						// Keeps TaxCodeRecordId in step with the navigation without raising its
						// own change event.
						_TaxCodeRecordId = ((IEntityServices)value).RealId;
					}
					else
					{
						_TaxCodeRecordId = null;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public AccountBalance AccountBalance
		{
			get
			{
				_LazyLoader?.Load(this, nameof(AccountBalance));
				_LoadInvoker?.Invoke(_AccountBalance);
				return _AccountBalance;				
			}
			set
			{
				// One-to-one link. The old balance is unlinked first and the field cleared before
				// its Account is set to null, so any reverse setter sees this side already cleared
				// and does not loop.
				var previousValue = this._AccountBalance;
				if (!ReferenceEquals(_AccountBalance, value))
				{
					SendPropertyChanging();

					if (previousValue != null)
					{
						this._AccountBalance = null;
						previousValue.Account = null;
					}

					this._AccountBalance = value;
					if (value != null)
					{
						// Sets the back-reference so both sides agree.
						value.Account = this;
					}

					SendPropertyChanged(nameof(AccountBalance));
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public ICollection<AccountBalanceForeign> AccountBalanceForeign
		{
			get
			{
				_LazyLoader?.Load(this, nameof(AccountBalanceForeign));
				_LoadInvoker?.Invoke(_AccountBalanceForeign);
				return _AccountBalanceForeign;
			}
			set
			{
				// Replacing a collection injects this entity's services only when the new value is
				// a NotifyingHashSet; any other ICollection gets no attach or detach callbacks.
				this._AccountBalanceForeign = value;
				(value as NotifyingHashSet<AccountBalanceForeign>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public ICollection<AccountBankDetail> AccountBankDetail
		{
			get
			{
				_LazyLoader?.Load(this, nameof(AccountBankDetail));
				_LoadInvoker?.Invoke(_AccountBankDetail);
				return _AccountBankDetail;
			}
			set
			{
				this._AccountBankDetail = value;
				(value as NotifyingHashSet<AccountBankDetail>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public ICollection<AccountBudget> AccountBudget
		{
			get
			{
				_LazyLoader?.Load(this, nameof(AccountBudget));
				_LoadInvoker?.Invoke(_AccountBudget);
				return _AccountBudget;
			}
			set
			{
				this._AccountBudget = value;
				(value as NotifyingHashSet<AccountBudget>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public ICollection<AccountRegister> AccountRegister
		{
			get
			{
				_LazyLoader?.Load(this, nameof(AccountRegister));
				_LoadInvoker?.Invoke(_AccountRegister);
				return _AccountRegister;
			}
			set
			{
				this._AccountRegister = value;
				(value as NotifyingHashSet<AccountRegister>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public ICollection<AccountIdentifierSequence> AccountIdentifierSequence
		{
			get
			{
				_LazyLoader?.Load(this, nameof(AccountIdentifierSequence));
				_LoadInvoker?.Invoke(_AccountIdentifierSequence);
				return _AccountIdentifierSequence;
			}
			set
			{
				this._AccountIdentifierSequence = value;
				(value as NotifyingHashSet<AccountIdentifierSequence>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public ICollection<TaxCodeCollectedAccount> TaxCodeCollectedAccount
		{
			get
			{
				_LazyLoader?.Load(this, nameof(TaxCodeCollectedAccount));
				_LoadInvoker?.Invoke(_TaxCodeCollectedAccount);
				return _TaxCodeCollectedAccount;
			}
			set
			{
				this._TaxCodeCollectedAccount = value;
				(value as NotifyingHashSet<TaxCodeCollectedAccount>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public ICollection<TaxCodePaidAccount> TaxCodePaidAccount
		{
			get
			{
				_LazyLoader?.Load(this, nameof(TaxCodePaidAccount));
				_LoadInvoker?.Invoke(_TaxCodePaidAccount);
				return _TaxCodePaidAccount;
			}
			set
			{
				this._TaxCodePaidAccount = value;
				(value as NotifyingHashSet<TaxCodePaidAccount>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		/// <summary>
		/// NonSerialized applies only to the parent navigation; the other navigations and
		/// collections are serialized with the account.
		/// </summary>
		[NonSerialized]
		Account _ParentPtrAccount;
		Currency _Currency;
		TaxCode _TaxCode;
		AccountBalance _AccountBalance;
		ICollection<AccountBalanceForeign> _AccountBalanceForeign;
		ICollection<AccountBankDetail> _AccountBankDetail;
		ICollection<AccountBudget> _AccountBudget;
		ICollection<AccountRegister> _AccountRegister;
		ICollection<AccountIdentifierSequence> _AccountIdentifierSequence;
		ICollection<TaxCodeCollectedAccount> _TaxCodeCollectedAccount;
		ICollection<TaxCodePaidAccount> _TaxCodePaidAccount;
		#endregion

		#region ChangeTracking

		/// <summary>
		/// One shared empty-name args instance, since PropertyChanging never reports which property
		/// is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		#pragma warning disable 0067
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		#pragma warning restore 0067

		/// <summary>
		/// Raised with an empty property name; listeners cannot tell which property is about to
		/// change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void attach_AccountBalanceForeign(AccountBalanceForeign entity)
		{
			// Fired when a child is added to the collection; links it back to this account.
			SendPropertyChanging();
			entity.Account = this;
		}
		private void detach_AccountBalanceForeign(AccountBalanceForeign entity)
		{
			// Fired on removal; clears the child's link.
			SendPropertyChanging();
			entity.Account = null;
		}

		private void attach_AccountBankDetail(AccountBankDetail entity)
		{
			SendPropertyChanging();
			entity.Account = this;
		}
		private void detach_AccountBankDetail(AccountBankDetail entity)
		{
			SendPropertyChanging();
			entity.Account = null;
		}

		private void attach_AccountBudget(AccountBudget entity)
		{
			SendPropertyChanging();
			entity.Account = this;
		}
		private void detach_AccountBudget(AccountBudget entity)
		{
			SendPropertyChanging();
			entity.Account = null;
		}

		private void attach_AccountRegister(AccountRegister entity)
		{
			SendPropertyChanging();
			entity.Account = this;
		}
		private void detach_AccountRegister(AccountRegister entity)
		{
			SendPropertyChanging();
			entity.Account = null;
		}

		private void attach_AccountIdentifierSequence(AccountIdentifierSequence entity)
		{
			SendPropertyChanging();
			entity.Account = this;
		}
		private void detach_AccountIdentifierSequence(AccountIdentifierSequence entity)
		{
			SendPropertyChanging();
			entity.Account = null;
		}

		private void attach_TaxCodeCollectedAccount(TaxCodeCollectedAccount entity)
		{
			SendPropertyChanging();
			entity.Account = this;
		}
		private void detach_TaxCodeCollectedAccount(TaxCodeCollectedAccount entity)
		{
			SendPropertyChanging();
			entity.Account = null;
		}

		private void attach_TaxCodePaidAccount(TaxCodePaidAccount entity)
		{
			SendPropertyChanging();
			entity.Account = this;
		}
		private void detach_TaxCodePaidAccount(TaxCodePaidAccount entity)
		{
			SendPropertyChanging();
			entity.Account = null;
		}

		#endregion

		#region IEntityServices
		/// <summary>
		/// Only fills services that are still null, so a loader passed to the constructor is never
		/// replaced. Each factory is called only when needed.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker,
		Func<IForceDetectChanges> forceDetectChanges)
		{
			if(this._LazyLoader == null)
			{
				this._LazyLoader = lazyLoader();
			}
			if(this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}
			if(this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}

		}

		/// <summary>
		/// After this, navigation getters return only what is already loaded and ForceDetectChanges
		/// does nothing.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// No-op when no change detector is set, as before SetServices or after ClearServices.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}
		/// <summary>
		/// Writes the field directly, so no change events fire and change detection is not
		/// triggered.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
		    this._RecordID = 0;
		}
		/// <summary>
		/// The raw key. It is 0 for an unsaved entity, and the navigation setters copy it into the
		/// foreign-key fields.
		/// </summary>
		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}
		#endregion
    }
}

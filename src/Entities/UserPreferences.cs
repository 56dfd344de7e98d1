using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

/// <summary>
/// The record keeps its own values and its link to one User. Every setter reports the change to
/// listeners and forces change detection in the data context when a service is attached. All
/// boolean settings start as false except UseInternetHelp, and all int settings start as 0.
/// </summary>
[Serializable]
[Table("UserPreferences")]
public class UserPreferences : BusinessObject, IBusinessEntity, ISAPIUserPreferences
{
  private int _RecordID;

  private byte[] _ChangeCtr;

  private int _UserRecordId;

  private bool _AutoOnNewSale;

  private bool _AutoOnNewPurchase;

  private bool _SaveWindowSizes;

  private bool _ShowCurrencySymbols;

  private bool _EnterEmulatesTab;

  private bool _SearchItemsByName;

  private bool _ApplyCustomerPaymentsToOldestInvoice;

  private bool _ApplyPaymentsToOldestBill;

  private bool _WarnIfCustomerHasOutstandingCredit;

  private bool _WarnIfSupplierOwesMe;

  private bool _PromptForDataBackupOnClose;

  private bool _DefaultChequeAlreadyPrinted;

  private bool _WarnBeforeRecordingPostDatedTransactions;

  private bool _PromptForDataVerificationWhenOpening;

  private bool _UseEasyFill;

  private bool _ShowSupplierInvoiceNumberInPayments;

  private bool _ShowCustomerPurchaseNumber;

  private bool _AutomaticRefreshLists;

  private bool _UseBillingUnitForActivitySlips;

  private bool _RoundTimerCalculatedTime;

  private bool _UseExpandableEntryFields;

  private bool _SearchCustomersById;

  private bool _UseInternetHelp;

  private bool _SearchAccountsByName;

  private bool _IncludeItemsonTimeBillingInvoices;

  private bool _PrintPackingSlips;

  private bool _PrintLabelsWithSales;

  private bool _OpenWithToDoList;

  private int _UseTimeBillingAction;

  private int _RoundTimerCalculatedTimeAction;

  private int _RoundTimerCalculatedTimeIncrements;

  private bool _ShowFieldHelp;

  private int _AutoOnNewSaleAction;

  private int _AutoOnNewPurchaseAction;

  private int _PrintPackingSlipsAction;

  private bool _PromptForOldTaxTables;

  /// <summary>
  /// One shared args object with an empty name is used for every PropertyChanging event. Listeners
  /// therefore cannot tell from it which property is about to change.
  /// </summary>
  private static PropertyChangingEventArgs emptyChangingEventArgs =
    new PropertyChangingEventArgs(string.Empty);

  private User _User;

  /// <summary>
  /// Services are not serialized. A deserialized record has none until SetServices is called.
  /// </summary>
  [NonSerialized] protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

  [NonSerialized] protected ILoadInvoker _LoadInvoker;

  [NonSerialized] protected IForceDetectChanges _ForceDetectChanges;


  /// <summary>
  /// Listeners are not serialized. Constructors do not run during binary deserialization, so the
  /// self-subscription from OnCreated is also absent on such a copy.
  /// </summary>
  [field: NonSerialized]
  public event PropertyChangingEventHandler? PropertyChanging;

  [field: NonSerialized]
  public event PropertyChangedEventHandler? PropertyChanged;


  /// <summary>
  /// UseInternetHelp starts as true on every new instance. It is set on the field, so no change
  /// event or change detection fires for this default. The record subscribes to its own
  /// PropertyChanged here. Every constructor reaches this through this().
  /// </summary>
  private void OnCreated()
  {
    _UseInternetHelp = true;
    PropertyChanged += OnPropertyChangedEvent;
  }


  /// <summary>
  /// The event is copied by no local, so a handler removed between the null check and the call is
  /// still invoked once.
  /// </summary>
  protected virtual void SendPropertyChanging()
  {
    if (PropertyChanging != null)
    {
      PropertyChanging(this, emptyChangingEventArgs);
    }
  }

  protected virtual void SendPropertyChanged(string propertyName)
  {
    if (PropertyChanged != null)
    {
      PropertyChanged(this,
                      new PropertyChangedEventArgs(propertyName));
    }
  }

  /// <summary>
  /// Every other constructor chains here, so the defaults and the self-subscription in OnCreated
  /// are always in place before anything else runs.
  /// </summary>
  public UserPreferences()
  {
    // The user link starts empty. The key stays 0 until a user is assigned or the key is set.
    _User = null;
    OnCreated();
  }

  /// <summary>
  /// The loader and invoker are stored after OnCreated has run. The change-detection service is not
  /// given here; it stays null until SetServices supplies it.
  /// </summary>
  public UserPreferences(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
                         ILoadInvoker loadInvoker) : this()
  {
    _LazyLoader    = lazyLoader;
    _LoadInvoker   = loadInvoker;
  }

  #region ISupportsServices

  /// <summary>
  /// Each service slot is filled only while it is still null. A factory is called only for an empty
  /// slot, so services passed to the constructor, or set by an earlier call, are kept.
  /// </summary>
  void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,
                                   Func<ILoadInvoker> loadInvoker,
                                   Func<IForceDetectChanges> forceDetectChanges)
  {
    if (_LazyLoader == null)
    {
      _LazyLoader = lazyLoader();
    }

    if (_LoadInvoker == null)
    {
      _LoadInvoker = loadInvoker();
    }

    if (_ForceDetectChanges == null)
    {
      _ForceDetectChanges = forceDetectChanges();
    }
  }

  /// <summary>
  /// After this, User no longer lazy-loads, and setters no longer force change detection, until
  /// SetServices runs again.
  /// </summary>
  void IEntityServices.ClearServices()
  {
    _LazyLoader         = null;
    _LoadInvoker        = null;
    _ForceDetectChanges = null;
  }

  /// <summary>
  /// Does nothing when no change-detection service is attached. This lets setters run on detached
  /// records, for example while copying.
  /// </summary>
  void IEntityServices.ForceDetectChanges()
  {
    if (_ForceDetectChanges != null)
    {
      _ForceDetectChanges.ForceDetectChanges();
    }
  }

  #endregion

  #region Id

  /// <summary>
  /// The key is reset on the field directly. No change events fire and change detection is not
  /// forced, so the context is not told of this reset.
  /// </summary>
  void IEntityServices.ResetEntityId()
  {
    _RecordID = default;
  }

  /// <summary>
  /// Reads the field, so no notification or loading is involved.
  /// </summary>
  int IEntityServices.RealId => _RecordID;

  /// <summary>
  /// Goes through the RecordID property, which returns the same field as RealId.
  /// </summary>
  public override int Id => RecordID;

  #endregion

  #region Properties

  /// <remarks>
  ///   PK. The record ID.
  /// </remarks>
  [Mapped]
  [Key]
  [Column("RecordID")]
  public int RecordID
  {
    get => _RecordID;
    set
    {
      // Changing the key of a tracked record still forces change detection. This is the same
      // pattern as every other column.
      if (_RecordID != value)
      {
        // Every setter follows the same order: raise Changing, write the field, raise Changed with
        // the property name, then force change detection. Nothing fires when the value is
        // unchanged.
        SendPropertyChanging();
        _RecordID = value;
        SendPropertyChanged("RecordID");
        ((IEntityServices)this).ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Change control counter.
  /// </remarks>
  [Mapped]
  [Timestamp]
  [Column("ChangeCtr")]
  public byte[] ChangeCtr
  {
    get => _ChangeCtr;
    set
    {
      // byte[] is compared by reference. A new array with the same bytes still counts as a change
      // and raises both events. The [Timestamp] attribute makes this the concurrency token for
      // Entity Framework Core.
      if (_ChangeCtr != value)
      {
        SendPropertyChanging();
        _ChangeCtr = value;
        SendPropertyChanged("ChangeCtr");
        ((IEntityServices)this).ForceDetectChanges();
      }
    }
  }

  /// <summary>
  /// Setting UserRecordId on its own does not touch User or either user's collection. Only the User
  /// setter keeps the two in step.
  /// </summary>
  [Mapped]
  [Column("UserRecordId")]
  public int UserRecordId
  {
    get => _UserRecordId;
    set
    {
      if (_UserRecordId != value)
      {
        SendPropertyChanging();
        _UserRecordId = value;
        SendPropertyChanged("UserRecordId");
        ((IEntityServices)this).ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   [Use to store the state of the check box where the user has chosen not to
  ///   automatically re-calculate tax]
  /// </remarks>
  [Mapped]
  [Column("AutoOnNewSale")]
  public bool AutoOnNewSale
  {
    get => _AutoOnNewSale;
    set
    {
      if (_AutoOnNewSale != value)
      {
        SendPropertyChanging();
        _AutoOnNewSale = value;
        SendPropertyChanged("AutoOnNewSale");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   [Use to store the state of the check box where the user has chosen not to
  ///   automatically re-calculate tax]
  /// </remarks>
  [Mapped]
  [Column("AutoOnNewPurchase")]
  public bool AutoOnNewPurchase
  {
    get => _AutoOnNewPurchase;
    set
    {
      if (_AutoOnNewPurchase != value)
      {
        SendPropertyChanging();
        _AutoOnNewPurchase = value;
        SendPropertyChanged("AutoOnNewPurchase");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Contains the value of the 'Save window sizes' checkbox from the 'General' tab
  ///   of the
  ///   preferences ui
  /// </remarks>
  [Mapped]
  [Column("SaveWindowSizes")]
  public bool SaveWindowSizes
  {
    get => _SaveWindowSizes;
    set
    {
      if (_SaveWindowSizes != value)
      {
        SendPropertyChanging();
        _SaveWindowSizes = value;
        SendPropertyChanged("SaveWindowSizes");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  [Mapped]
  [Column("ShowCurrencySymbols")]
  public bool ShowCurrencySymbols
  {
    get => _ShowCurrencySymbols;
    set
    {
      if (_ShowCurrencySymbols != value)
      {
        SendPropertyChanging();
        _ShowCurrencySymbols = value;
        SendPropertyChanged("ShowCurrencySymbols");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Changes the behaviour of the ENTER key.
  /// </remarks>
  [Mapped]
  [Column("EnterEmulatesTab")]
  public bool EnterEmulatesTab
  {
    get => _EnterEmulatesTab;
    set
    {
      if (_EnterEmulatesTab != value)
      {
        SendPropertyChanging();
        _EnterEmulatesTab = value;
        SendPropertyChanged("EnterEmulatesTab");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Determines when incomplete item search strings are to be matched against item
  ///   numbers
  ///   or item names.
  /// </remarks>
  [Mapped]
  [Column("SearchItemsByName")]
  public bool SearchItemsByName
  {
    get => _SearchItemsByName;
    set
    {
      if (_SearchItemsByName != value)
      {
        SendPropertyChanging();
        _SearchItemsByName = value;
        SendPropertyChanged("SearchItemsByName");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   [When set, the checkbox on the Customer Payments screen is checked and the
  ///   invoices are
  ///   applied to the oldest invoice]
  /// </remarks>
  [Mapped]
  [Column("ApplyCustomerPaymentsToOldestInvoice")]
  public bool ApplyCustomerPaymentsToOldestInvoice
  {
    get => _ApplyCustomerPaymentsToOldestInvoice;
    set
    {
      if (_ApplyCustomerPaymentsToOldestInvoice != value)
      {
        SendPropertyChanging();
        _ApplyCustomerPaymentsToOldestInvoice = value;
        SendPropertyChanged("ApplyCustomerPaymentsToOldestInvoice");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   [When set, the checkbox on the Bill Payments screen is checked and the
  ///   Transaction
  ///   Journal entry applies the payment to the oldest bill]
  /// </remarks>
  [Mapped]
  [Column("ApplyPaymentsToOldestBill")]
  public bool ApplyPaymentsToOldestBill
  {
    get => _ApplyPaymentsToOldestBill;
    set
    {
      if (_ApplyPaymentsToOldestBill != value)
      {
        SendPropertyChanging();
        _ApplyPaymentsToOldestBill = value;
        SendPropertyChanged("ApplyPaymentsToOldestBill");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Flag to determine whether a warning is generated before transactions for
  ///   customers with
  ///   outstanding credits for the current company file are recorded.
  /// </remarks>
  [Mapped]
  [Column("WarnIfCustomerHasOutstandingCredit")]
  public bool WarnIfCustomerHasOutstandingCredit
  {
    get => _WarnIfCustomerHasOutstandingCredit;
    set
    {
      if (_WarnIfCustomerHasOutstandingCredit != value)
      {
        SendPropertyChanging();
        _WarnIfCustomerHasOutstandingCredit = value;
        SendPropertyChanged("WarnIfCustomerHasOutstandingCredit");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Flag to determine whether a warning is generated when supplier owes me is
  ///   selected in a purchase.
  /// </remarks>
  [Mapped]
  [Column("WarnIfSupplierOwesMe")]
  public bool WarnIfSupplierOwesMe
  {
    get => _WarnIfSupplierOwesMe;
    set
    {
      if (_WarnIfSupplierOwesMe != value)
      {
        SendPropertyChanging();
        _WarnIfSupplierOwesMe = value;
        SendPropertyChanged("WarnIfSupplierOwesMe");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   The setting to determine if the prompt for the Data Backup should appear when
  ///   closing
  ///   the company file.
  /// </remarks>
  [Mapped]
  [Column("PromptForDataBackupOnClose")]
  public bool PromptForDataBackupOnClose
  {
    get => _PromptForDataBackupOnClose;
    set
    {
      if (_PromptForDataBackupOnClose != value)
      {
        SendPropertyChanging();
        _PromptForDataBackupOnClose = value;
        SendPropertyChanged("PromptForDataBackupOnClose");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   [The setting which allows user to see the 'This cheque has already been printed'
  ///   checkbox
  ///   defaulted as checked]
  /// </remarks>
  [Mapped]
  [Column("DefaultChequeAlreadyPrinted")]
  public bool DefaultChequeAlreadyPrinted
  {
    get => _DefaultChequeAlreadyPrinted;
    set
    {
      if (_DefaultChequeAlreadyPrinted != value)
      {
        SendPropertyChanging();
        _DefaultChequeAlreadyPrinted = value;
        SendPropertyChanged("DefaultChequeAlreadyPrinted");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   [The setting which allows user to see a dialog box telling the user that the
  ///   transaction
  ///   date is later than the date in this company file]
  /// </remarks>
  [Mapped]
  [Column("WarnBeforeRecordingPostDatedTransactions")]
  public bool WarnBeforeRecordingPostDatedTransactions
  {
    get => _WarnBeforeRecordingPostDatedTransactions;
    set
    {
      if (_WarnBeforeRecordingPostDatedTransactions != value)
      {
        SendPropertyChanging();
        _WarnBeforeRecordingPostDatedTransactions = value;
        SendPropertyChanged("WarnBeforeRecordingPostDatedTransactions");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Whether to have data verification run automatically when open a company
  ///   file.
  /// </remarks>
  [Mapped]
  [Column("PromptForDataVerificationWhenOpening")]
  public bool PromptForDataVerificationWhenOpening
  {
    get => _PromptForDataVerificationWhenOpening;
    set
    {
      if (_PromptForDataVerificationWhenOpening != value)
      {
        SendPropertyChanging();
        _PromptForDataVerificationWhenOpening = value;
        SendPropertyChanged("PromptForDataVerificationWhenOpening");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  [Mapped]
  [Column("UseEasyFill")]
  public bool UseEasyFill
  {
    get => _UseEasyFill;
    set
    {
      if (_UseEasyFill != value)
      {
        SendPropertyChanging();
        _UseEasyFill = value;
        SendPropertyChanged("UseEasyFill");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  [Mapped]
  [Column("ShowSupplierInvoiceNumberInPayments")]
  public bool ShowSupplierInvoiceNumberInPayments
  {
    get => _ShowSupplierInvoiceNumberInPayments;
    set
    {
      if (_ShowSupplierInvoiceNumberInPayments != value)
      {
        SendPropertyChanging();
        _ShowSupplierInvoiceNumberInPayments = value;
        SendPropertyChanged("ShowSupplierInvoiceNumberInPayments");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Whether the user would like to see the customer purchase number filed displayed.
  /// </remarks>
  [Mapped]
  [Column("ShowCustomerPurchaseNumber")]
  public bool ShowCustomerPurchaseNumber
  {
    get => _ShowCustomerPurchaseNumber;
    set
    {
      if (_ShowCustomerPurchaseNumber != value)
      {
        SendPropertyChanging();
        _ShowCustomerPurchaseNumber = value;
        SendPropertyChanged("ShowCustomerPurchaseNumber");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Flag to determine if my lists should be automatically refreshed when an update
  ///   has
  ///   occurred.
  /// </remarks>
  [Mapped]
  [Column("AutomaticRefreshLists")]
  public bool AutomaticRefreshLists
  {
    get => _AutomaticRefreshLists;
    set
    {
      if (_AutomaticRefreshLists != value)
      {
        SendPropertyChanging();
        _AutomaticRefreshLists = value;
        SendPropertyChanged("AutomaticRefreshLists");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  [Mapped]
  [Column("UseBillingUnitForActivitySlips")]
  public bool UseBillingUnitForActivitySlips
  {
    get => _UseBillingUnitForActivitySlips;
    set
    {
      if (_UseBillingUnitForActivitySlips != value)
      {
        SendPropertyChanging();
        _UseBillingUnitForActivitySlips = value;
        SendPropertyChanged("UseBillingUnitForActivitySlips");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Flag to determine if the calculated time of the time billing timer control should
  ///   be
  ///   auto rounded.
  /// </remarks>
  [Mapped]
  [Column("RoundTimerCalculatedTime")]
  public bool RoundTimerCalculatedTime
  {
    get => _RoundTimerCalculatedTime;
    set
    {
      if (_RoundTimerCalculatedTime != value)
      {
        SendPropertyChanging();
        _RoundTimerCalculatedTime = value;
        SendPropertyChanged("RoundTimerCalculatedTime");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   A flag to determine if the expandable entry fields feature is to be enabled.
  /// </remarks>
  [Mapped]
  [Column("UseExpandableEntryFields")]
  public bool UseExpandableEntryFields
  {
    get => _UseExpandableEntryFields;
    set
    {
      if (_UseExpandableEntryFields != value)
      {
        SendPropertyChanging();
        _UseExpandableEntryFields = value;
        SendPropertyChanged("UseExpandableEntryFields");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Determines whether the user's customer list search is by display id or customer
  ///   name.
  /// </remarks>
  [Mapped]
  [Column("SearchCustomersById")]
  public bool SearchCustomersById
  {
    get => _SearchCustomersById;
    set
    {
      if (_SearchCustomersById != value)
      {
        SendPropertyChanging();
        _SearchCustomersById = value;
        SendPropertyChanged("SearchCustomersById");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   A flag to determine if the Use Internet Help feature is to be enabled.
  /// </remarks>
  [Mapped]
  [Column("UseInternetHelp")]
  public bool UseInternetHelp
  {
    get => _UseInternetHelp;
    set
    {
      if (_UseInternetHelp != value)
      {
        SendPropertyChanging();
        _UseInternetHelp = value;
        SendPropertyChanged("UseInternetHelp");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Determines when incomplete account search strings are to be matched against
  ///   account
  ///   numbers or item names.
  /// </remarks>
  [Mapped]
  [Column("SearchAccountsByName")]
  public bool SearchAccountsByName
  {
    get => _SearchAccountsByName;
    set
    {
      if (_SearchAccountsByName != value)
      {
        SendPropertyChanging();
        _SearchAccountsByName = value;
        SendPropertyChanged("SearchAccountsByName");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Determines if the "Include items on Time Billing Invoices" option is on or off.
  ///   If
  ///   <c>true</c>
  ///   , then when time billing is recorded using the item service via time slips,
  ///   information on the
  ///   linked time slips will be displayed in activity slips and recorded in the
  ///   resulting sale.
  ///   If
  ///   <c>false</c>
  ///   , the slips are still displayed in the Slips list, but the information (along
  ///   with time
  ///   service comments) will not
  ///   be carried through to the activity slips.
  /// </remarks>
  [Mapped]
  [Column("IncludeItemsonTimeBillingInvoices")]
  public bool IncludeItemsonTimeBillingInvoices
  {
    get => _IncludeItemsonTimeBillingInvoices;
    set
    {
      if (_IncludeItemsonTimeBillingInvoices != value)
      {
        SendPropertyChanging();
        _IncludeItemsonTimeBillingInvoices = value;
        SendPropertyChanged("IncludeItemsonTimeBillingInvoices");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Determines if Packing Slips are supported.
  ///   <c>True</c>
  ///   for yes,
  ///   <c>false</c>
  ///   otherwise.
  /// </remarks>
  [Mapped]
  [Column("PrintPackingSlips")]
  public bool PrintPackingSlips
  {
    get => _PrintPackingSlips;
    set
    {
      if (_PrintPackingSlips != value)
      {
        SendPropertyChanging();
        _PrintPackingSlips = value;
        SendPropertyChanged("PrintPackingSlips");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   [Determines if labels are to be printed with sales. True for yes, false
  ///   otherwise.]
  /// </remarks>
  [Mapped]
  [Column("PrintLabelsWithSales")]
  public bool PrintLabelsWithSales
  {
    get => _PrintLabelsWithSales;
    set
    {
      if (_PrintLabelsWithSales != value)
      {
        SendPropertyChanging();
        _PrintLabelsWithSales = value;
        SendPropertyChanged("PrintLabelsWithSales");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   Whether the user would like the To Do List to start with the application or
  ///   not.
  /// </remarks>
  [Mapped]
  [Column("OpenWithToDoList")]
  public bool OpenWithToDoList
  {
    get => _OpenWithToDoList;
    set
    {
      if (_OpenWithToDoList != value)
      {
        SendPropertyChanging();
        _OpenWithToDoList = value;
        SendPropertyChanged("OpenWithToDoList");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <summary>
  /// Holds the int form of PreferencesTimeBillingUnitAction. It is read as that enum only through
  /// the interface view.
  /// </summary>
  [Mapped]
  [Column("UseTimeBillingAction")]
  public int UseTimeBillingAction
  {
    get => _UseTimeBillingAction;
    set
    {
      if (_UseTimeBillingAction != value)
      {
        SendPropertyChanging();
        _UseTimeBillingAction = value;
        SendPropertyChanged("UseTimeBillingAction");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <summary>
  /// Holds the int form of PreferencesRoundTimerCalculatedTimeAction.
  /// </summary>
  [Mapped]
  [Column("RoundTimerCalculatedTimeAction")]
  public int RoundTimerCalculatedTimeAction
  {
    get => _RoundTimerCalculatedTimeAction;
    set
    {
      if (_RoundTimerCalculatedTimeAction != value)
      {
        SendPropertyChanging();
        _RoundTimerCalculatedTimeAction = value;
        SendPropertyChanged("RoundTimerCalculatedTimeAction");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <summary>
  /// A plain int with no range check here. Zero and negative values are stored as given.
  /// </summary>
  [Mapped]
  [Column("RoundTimerCalculatedTimeIncrements")]
  public int RoundTimerCalculatedTimeIncrements
  {
    get => _RoundTimerCalculatedTimeIncrements;
    set
    {
      if (_RoundTimerCalculatedTimeIncrements != value)
      {
        SendPropertyChanging();
        _RoundTimerCalculatedTimeIncrements = value;
        SendPropertyChanged("RoundTimerCalculatedTimeIncrements");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <remarks>
  ///   A flag to determine if the Show Field Help feature is to be enabled.
  /// </remarks>
  [Mapped]
  [Column("ShowFieldHelp")]
  public bool ShowFieldHelp
  {
    get => _ShowFieldHelp;
    set
    {
      if (_ShowFieldHelp != value)
      {
        SendPropertyChanging();
        _ShowFieldHelp = value;
        SendPropertyChanged("ShowFieldHelp");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <summary>
  /// Holds the int form of PreferencesAutomaticallyAction for sales.
  /// </summary>
  [Mapped]
  [Column("AutoOnNewSaleAction")]
  public int AutoOnNewSaleAction
  {
    get => _AutoOnNewSaleAction;
    set
    {
      if (_AutoOnNewSaleAction != value)
      {
        SendPropertyChanging();
        _AutoOnNewSaleAction = value;
        SendPropertyChanged("AutoOnNewSaleAction");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <summary>
  /// Holds the int form of PreferencesAutomaticallyAction for purchases.
  /// </summary>
  [Mapped]
  [Column("AutoOnNewPurchaseAction")]
  public int AutoOnNewPurchaseAction
  {
    get => _AutoOnNewPurchaseAction;
    set
    {
      if (_AutoOnNewPurchaseAction != value)
      {
        SendPropertyChanging();
        _AutoOnNewPurchaseAction = value;
        SendPropertyChanged("AutoOnNewPurchaseAction");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <summary>
  /// Holds the int form of PreferencesPrintPackingSlipsAction.
  /// </summary>
  [Mapped]
  [Column("PrintPackingSlipsAction")]
  public int PrintPackingSlipsAction
  {
    get => _PrintPackingSlipsAction;
    set
    {
      if (_PrintPackingSlipsAction != value)
      {
        SendPropertyChanging();
        _PrintPackingSlipsAction = value;
        SendPropertyChanged("PrintPackingSlipsAction");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  /// <summary>
  /// Follows the same change pattern as the other settings and starts as false.
  /// </summary>
  [Mapped]
  [Column("PromptForOldTaxTables")]
  public bool PromptForOldTaxTables
  {
    get => _PromptForOldTaxTables;
    set
    {
      if (_PromptForOldTaxTables != value)
      {
        SendPropertyChanging();
        _PromptForOldTaxTables = value;
        SendPropertyChanged("PromptForOldTaxTables");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  [Mapped]
  public User User
  {
    // Each read asks the lazy loader to load "User", then passes the result to the load invoker.
    // The invoker can receive null when no user is linked. With no services attached, both calls
    // are skipped and the field is returned as it is.
    get
    {
      _LazyLoader?.Load(this, "User");
      _LoadInvoker?.Invoke(_User);

      return _User;
    }
    // Setting User keeps both sides of the link in step. The old user's UserPreferences collection
    // loses this record, the new user's gains it, and UserRecordId follows the new user. Nothing
    // happens when the same instance, or null over null, is assigned, because ReferenceEquals is
    // checked first.
    set
    {
      User entity = _User;
      if (!ReferenceEquals(entity, value))
      {
        SendPropertyChanging();
        if (entity != null)
        {
          // _User is cleared before the record is removed from the old user's collection. If that
          // removal sets User back to null on this record, the setter then sees null against null
          // and returns at once instead of running again.
          _User = null;
          entity.UserPreferences.Remove(this);
        }

        _User = value;
        if (value != null)
        {
          // The record is added to the new user's collection before UserRecordId is taken from it.
          // RealId is the raw key field, so for a user not yet saved this is whatever that user's
          // _RecordID holds, often 0.
          value.UserPreferences.Add(this);
          // The key is written to the field, not through the UserRecordId property. So listeners
          // only get a change for "User", not a separate one for "UserRecordId".
          _UserRecordId = ((IEntityServices)value)
            .RealId;
        }
        else
        {
          // Detaching the user sets the key back to 0.
          _UserRecordId = default;
        }

        // Change detection is forced only after both sides of the link and the key are updated, so
        // the context sees one consistent state.
        SendPropertyChanged("User");
        ((IEntityServices)this)
          .ForceDetectChanges();
      }
    }
  }

  #endregion

  #region Constructor

  /// <remarks>
  ///   This object is being used to clone the existing object
  /// </remarks>
  protected UserPreferences(UserPreferences source) : this()
  {
    // this() runs first, so OnCreated's defaults and self-subscription exist before CopyEntity
    // copies values from the source.
    Copy(source);
  }

  /// <remarks>
  ///   Copies the values of the original into the copy
  /// </remarks>
  protected void Copy(UserPreferences source)
  {
    // CopyEntity comes from the base class. What it copies, including whether User and ChangeCtr
    // are shared or duplicated, is decided there.
    CopyEntity(source);
  }


  /// <summary>
  ///   Create object duplicate
  /// </summary>
  /// <returns>The object value</returns>
  public ISAPIUserPreferences Clone()
  {
    // The copy gets no services from the constructor used here, and no listeners other than its
    // own self-subscription.
    return new UserPreferences(this);
  }

  #endregion


  #region Objects_Saving

  #region IUserPreferences

  /// <summary>
  /// The API view exposes the stored int as an enum. The casts are unchecked, so an int with no
  /// matching member is returned as an undefined enum value rather than rejected. Writing an enum
  /// stores its int through the property, so events and change detection still fire.
  /// </summary>
  PreferencesTimeBillingUnitAction
    Huxley.API.Entities.IUserPreferences.UseTimeBillingAction
  {
    get => (PreferencesTimeBillingUnitAction)UseTimeBillingAction;
    set => UseTimeBillingAction = (int)value;
  }

  /// <summary>
  /// Same unchecked int-to-enum mapping as above, for the rounding action.
  /// </summary>
  PreferencesRoundTimerCalculatedTimeAction
    Huxley.API.Entities.IUserPreferences.RoundTimerCalculatedTimeAction
  {
    get => (PreferencesRoundTimerCalculatedTimeAction)RoundTimerCalculatedTimeAction;
    set => RoundTimerCalculatedTimeAction = (int)value;
  }

  /// <summary>
  /// Sale and purchase actions share one enum type. Each maps to its own column.
  /// </summary>
  PreferencesAutomaticallyAction
    Huxley.API.Entities.IUserPreferences.AutoOnNewSaleAction
  {
    get => (PreferencesAutomaticallyAction)AutoOnNewSaleAction;
    set => AutoOnNewSaleAction = (int)value;
  }

  /// <summary>
  /// Same mapping for the packing slip action. Any int in the column is accepted.
  /// </summary>
  PreferencesPrintPackingSlipsAction
    Huxley.API.Entities.IUserPreferences.PrintPackingSlipsAction
  {
    get => (PreferencesPrintPackingSlipsAction)PrintPackingSlipsAction;
    set => PrintPackingSlipsAction = (int)value;
  }

  /// <summary>
  /// Same enum as the sale action, backed by AutoOnNewPurchaseAction.
  /// </summary>
  PreferencesAutomaticallyAction
    Huxley.API.Entities.IUserPreferences.AutoOnNewPurchaseAction
  {
    get => (PreferencesAutomaticallyAction)AutoOnNewPurchaseAction;
    set => AutoOnNewPurchaseAction = (int)value;
  }

  #endregion

  #endregion
}

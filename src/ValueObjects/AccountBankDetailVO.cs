/*
 * Holds an account's bank payment settings: a trading name, nested banking details, bank-file and
 * self-balancing flags, a bank code, a direct entry user Id and an account type. Equality and
 * hashing cover those seven properties; BankingDetailsId is outside both and is left out of
 * serialization. Cloning runs the protected copy constructor into Copy, which assigns through the
 * setters and replaces the nested banking details with a clone of the source's.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.General;


namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
  [Serializable]
  public class AccountBankDetailVO : ValueObjectBase<AccountBankDetailVO>, ICloneable<AccountBankDetailVO>, ISAPIAccountBankDetail
  {
    public AccountBankDetailVO()
    {
    }

    /// <summary>
    /// Protected, so outside code copies through Clone; Copy runs on a fresh instance, so each
    /// non-default value raises a change notification during construction.
    /// </summary>
    protected AccountBankDetailVO(AccountBankDetailVO source)
    {
      Copy(source);
    }

    protected override int HashCode()
    {
      var hashGenerator = new HashGenerator();
      hashGenerator.Include(CompanyTradingName);
      // The nested details add whatever hash their own type produces, so this hash follows their
      // value.
      hashGenerator.Include(BankDetails);
      hashGenerator.Include(CreateBankFile);
      hashGenerator.Include(BankCode);
      hashGenerator.Include(DirectEntryUserId);
      hashGenerator.Include(IncludeSelfBalancingTransaction);
      hashGenerator.Include(BankAccountType);
      return hashGenerator.GetHashCode();
    }

    /// <summary>
    /// The static object.Equals call treats two null BankDetails as equal and otherwise defers to
    /// the nested object's Equals.
    /// </summary>
    protected override bool ValueEquals(AccountBankDetailVO other) =>
      CompanyTradingName == other.CompanyTradingName &&
        Equals(BankDetails, other.BankDetails) &&
        CreateBankFile == other.CreateBankFile &&
        BankCode == other.BankCode &&
        DirectEntryUserId == other.DirectEntryUserId &&
        IncludeSelfBalancingTransaction == other.IncludeSelfBalancingTransaction &&
        BankAccountType == other.BankAccountType;

    public string CompanyTradingName
    {
      get { return _companyTradingName; }
      set
      {
        if (_companyTradingName != value)
        {
          _companyTradingName = value;
          SendObjectPropertyChanged("CompanyTradingName");
        }
      }
    }

    public IBankingDetails BankDetails
    {
      get { return _bankingDetailsVO; }
      set
      {
        // The setter checks reference identity rather than value, so assigning a different but
        // equal details object still raises a notification.
        if (!ReferenceEquals(_bankingDetailsVO, value))
        {
          _bankingDetailsVO = value;
          SendObjectPropertyChanged("BankDetails");
        }
      }
    }

    public bool CreateBankFile
    {
      get { return _createBankFile; }
      set
      {
        if (_createBankFile != value)
        {
          _createBankFile = value;
          SendObjectPropertyChanged("CreateBankFile");
        }
      }
    }

    public string BankCode
    {
      get { return _bankCode; }
      set
      {
        if (_bankCode != value)
        {
          _bankCode = value;
          SendObjectPropertyChanged("BankCode");
        }
      }
    }

    public string DirectEntryUserId
    {
      get { return _directEntryUserId; }
      set
      {
        if (_directEntryUserId != value)
        {
          _directEntryUserId = value;
          SendObjectPropertyChanged("DirectEntryUserId");
        }
      }
    }

    public bool IncludeSelfBalancingTransaction
    {
      get { return _includeSelfBalancingTransaction; }
      set
      {
        if (_includeSelfBalancingTransaction != value)
        {
          _includeSelfBalancingTransaction = value;
          SendObjectPropertyChanged("IncludeSelfBalancingTransaction");
        }
      }
    }

    public BankAccountType BankAccountType
    {
      get { return _bankAccountType; }
      set
      {
        if (_bankAccountType != value)
        {
          _bankAccountType = value;
          SendObjectPropertyChanged("BankAccountType");
        }
      }
    }

    /// <summary>
    /// The attribute targets the auto-property's backing field, so the Id reads as 0 after
    /// deserialization; Copy does not copy it either, so clones also start at 0.
    /// </summary>
    [field: NonSerialized]
    public int BankingDetailsId { get; set; }
    private IBankingDetails _bankingDetailsVO;
    private bool _createBankFile;
    private string _bankCode;
    private string _directEntryUserId;
    private bool _includeSelfBalancingTransaction;
    private string _companyTradingName;
    private BankAccountType _bankAccountType;

    /// <summary>
    /// The explicit interface implementation forwards to the typed Clone.
    /// </summary>
    ISAPIAccountBankDetail ICloneable<ISAPIAccountBankDetail>.Clone()
    {
      return Clone();
    }

    public AccountBankDetailVO Clone()
    {
      return new AccountBankDetailVO(this);
    }

    /// <summary>
    /// Assigns through the property setters, so each value that differs from the target's raises
    /// its own change notification.
    /// </summary>
    protected void Copy(AccountBankDetailVO other)
    {
      BankCode = other.BankCode;
      CompanyTradingName = other.CompanyTradingName;
      CreateBankFile = other.CreateBankFile;
      DirectEntryUserId = other.DirectEntryUserId;
      IncludeSelfBalancingTransaction = other.IncludeSelfBalancingTransaction;
      BankAccountType = other.BankAccountType;

      // When the source has no details, the target keeps its current BankDetails, which is null
      // for a fresh clone.
      if (other.BankDetails != null)
      {
        // The cast throws InvalidCastException if BankDetails holds an IBankingDetails that is not
        // a BankingDetailsVO.
        ISAPIBankingDetails source = ((BankingDetailsVO) other.BankDetails).Clone();
        BankDetails = source;
      }
    }
  }
}

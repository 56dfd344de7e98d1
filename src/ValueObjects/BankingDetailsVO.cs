/*
 * Holds a set of bank account details as a serializable value object whose equality and hash come
 * from all nine string properties. An instance can be built empty, copied field by field from
 * another instance, or filled from any dynamic object that has the same property names. Each
 * property setter raises a change notification only when the incoming value differs from the
 * stored one. The name, detail and institution setters also trim trailing whitespace before
 * storing. Clone goes through the copy constructor, so a clone shares no changeable state with the
 * original.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
    [Serializable]
    public class BankingDetailsVO :
        ValueObjectBase<BankingDetailsVO>,
        ICloneable<BankingDetailsVO>,
        ISAPIBankingDetails
    {
        #region Fields

        /// <summary>
        /// Each field backs one public property, and all nine take part in equality and hashing.
        /// </summary>
        private string _bankName;
        private string _bankNumber;
        private string _accountNumber;
        private string _abaAccountNumber;
        private string _accountName;
        private string _detail1;
        private string _detail2;
        private string _detail3;
        private string _financialInstitutionName;

        #endregion

        #region Constructors

        public BankingDetailsVO()
        {
        }

        /// <summary>
        /// Copies the fields directly rather than through the setters, so no change notification is
        /// raised and no trimming is applied. A null other throws NullReferenceException.
        /// </summary>
        public BankingDetailsVO(BankingDetailsVO other)
        {
            _bankName = other.BankName;
            _bankNumber = other.BankNumber;
            _accountNumber = other.AccountNumber;
            _abaAccountNumber = other.ABAAccountNumber;
            _accountName = other.AccountName;
            _detail1 = other.Detail1;
            _detail2 = other.Detail2;
            _detail3 = other.Detail3;
            _financialInstitutionName = other.FinancialInstitutionName;
        }

        /// <summary>
        /// Members are resolved at run time, so any object with these nine property names works,
        /// whatever its type. A missing member or a value that cannot be converted to string fails
        /// at run time. Fields are set directly here, so a value such as "J Smith  " keeps its
        /// trailing spaces, unlike when it goes through the AccountName setter.
        /// </summary>
        public static BankingDetailsVO CreateFromDynamic(dynamic other)
        {
            var v = new BankingDetailsVO();
            v._bankName = other.BankName;
            v._bankNumber = other.BankNumber;
            v._accountNumber = other.AccountNumber;
            v._abaAccountNumber = other.ABAAccountNumber;
            v._accountName = other.AccountName;
            v._detail1 = other.Detail1;
            v._detail2 = other.Detail2;
            v._detail3 = other.Detail3;
            v._financialInstitutionName = other.FinancialInstitutionName;
            return v;
        }

        #endregion


        #region ValueObjectBase implementation

        /// <summary>
        /// The hash reads the same nine settable properties that ValueEquals compares, so equal
        /// objects hash alike. Changing a property while the object is in a hash-based collection
        /// changes its hash.
        /// </summary>
        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        protected override int HashCode()
        {
            var hash = new HashGenerator();
            hash.Include(BankName);
            hash.Include(BankNumber);
            hash.Include(AccountNumber);
            hash.Include(ABAAccountNumber);
            hash.Include(AccountName);
            hash.Include(Detail1);
            hash.Include(Detail2);
            hash.Include(Detail3);
            hash.Include(FinancialInstitutionName);
            return hash.GetHashCode();
        }

        /// <summary>
        /// String == compares by value and treats two nulls as equal, so two freshly constructed
        /// empty objects are equal.
        /// </summary>
        protected override bool ValueEquals(BankingDetailsVO other)
        {
            return BankName == other.BankName &&
                   BankNumber == other.BankNumber &&
                   AccountNumber == other.AccountNumber &&
                   ABAAccountNumber == other.ABAAccountNumber &&
                   AccountName == other.AccountName &&
                   Detail1 == other.Detail1 &&
                   Detail2 == other.Detail2 &&
                   Detail3 == other.Detail3 &&
                   FinancialInstitutionName == other.FinancialInstitutionName;
        }

        #endregion


        #region Public Properties

        public string BankName
        {
            get { return _bankName; }
            // The notification is raised only on an actual change; assigning the current value
            // again is silent.
            set
            {
                if (_bankName != value)
                {
                    _bankName = value;
                    SendObjectPropertyChanged("BankName");
                }
            }
        }

        public string BankNumber
        {
            get { return _bankNumber; }
            set
            {
                if (_bankNumber != value)
                {
                    _bankNumber = value;
                    SendObjectPropertyChanged("BankNumber");
                }
            }
        }

        public string AccountNumber
        {
            get { return _accountNumber; }
            set
            {
                if (_accountNumber != value)
                {
                    _accountNumber = value;
                    SendObjectPropertyChanged("AccountNumber");
                }
            }
        }

        public string ABAAccountNumber
        {
            get { return _abaAccountNumber; }
            set
            {
                if (_abaAccountNumber != value)
                {
                    _abaAccountNumber = value;
                    SendObjectPropertyChanged("ABAAccountNumber");
                }
            }
        }

        public string AccountName
        {
            get { return _accountName; }
            set
            {
                if (_accountName != value)
                {
                    // Trailing whitespace is removed before storing, so "J Smith  " is stored as
                    // "J Smith". The check above compares against the untrimmed input, so an input
                    // that trims to the stored value still counts as a change here and in the
                    // detail and institution setters.
                    _accountName = value == null ? null : value.TrimEnd();
                    SendObjectPropertyChanged("AccountName");
                }
            }
        }

        public string Detail1
        {
            get { return _detail1; }
            set
            {
                if (_detail1 != value)
                {
                    _detail1 = value == null ? null : value.TrimEnd();
                    SendObjectPropertyChanged("Detail1");
                }
            }
        }

        public string Detail2
        {
            get { return _detail2; }
            set
            {
                if (_detail2 != value)
                {
                    _detail2 = value == null ? null : value.TrimEnd();
                    SendObjectPropertyChanged("Detail2");
                }
            }
        }

        public string Detail3
        {
            get { return _detail3; }
            set
            {
                if (_detail3 != value)
                {
                    _detail3 = value == null ? null : value.TrimEnd();
                    SendObjectPropertyChanged("Detail3");
                }
            }
        }

        public string FinancialInstitutionName
        {
            get { return _financialInstitutionName; }
            set
            {
                if (_financialInstitutionName != value)
                {
                    _financialInstitutionName = value == null ? null : value.TrimEnd();
                    SendObjectPropertyChanged("FinancialInstitutionName");
                }
            }
        }

        #endregion


        /// <summary>
        /// This explicit interface implementation returns the typed clone to callers that hold the
        /// interface.
        /// </summary>
        ISAPIBankingDetails ICloneable<ISAPIBankingDetails>.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Strings are immutable, so a copy made through the copy constructor is independent of
        /// this instance.
        /// </summary>
        public BankingDetailsVO Clone()
        {
            return new BankingDetailsVO(this);
        }
    }
}

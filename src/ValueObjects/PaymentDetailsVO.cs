/*
 * Holds one payment's method id, notes, and card, bank-account, cheque and authorisation details
 * as a serializable value object. Each backed setter stores the new value and raises
 * SendObjectPropertyChanged only when it differs from the old one. ValueEquals and HashCode use
 * the same nine properties and leave both expiry properties out. Clone goes through the copy
 * constructor, and the explicit interface Clone methods return that same copy typed as each API
 * interface.
 */
using System;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
    /// <summary>
    /// Passes itself as the type argument to ValueObjectBase and ICloneable, so the overrides and
    /// Clone below are typed to PaymentDetailsVO.
    /// </summary>
    [Serializable]
    public class PaymentDetailsVO : ValueObjectBase<PaymentDetailsVO>, Huxley.API.Core.ICloneable<PaymentDetailsVO>, ISAPIPaymentDetails
    {
        /// <summary>
        /// Backing fields let each setter compare old and new values before notifying;
        /// OriginalCardExpiry is an auto-property with no field here.
        /// </summary>
        private int _paymentMethodId;
        private string _notes;
        private string _cardNumber;
        private string _cardName;
        private string _cardExpiry;
        private string _bankNumber;
        private string _accountNumber;
        private string _accountName;
        private string _chequeNumber;
        private string _authorisationCode;

        public PaymentDetailsVO()
        { }

        /// <summary>
        /// Reads through the other object's properties, so other must not be null.
        /// OriginalCardExpiry is copied but CardExpiry is not, so a copy's CardExpiry is null until
        /// set.
        /// </summary>
        public PaymentDetailsVO(PaymentDetailsVO other)
        {
            _paymentMethodId = other.PaymentMethodId;
            _notes = other.Notes;
            _cardNumber = other.CardNumber;
            OriginalCardExpiry = other.OriginalCardExpiry;
            _cardName = other.CardName;
            _bankNumber = other.BankNumber;
            _accountNumber = other.AccountNumber;
            _accountName = other.AccountName;
            _chequeNumber = other.ChequeNumber;
            _authorisationCode = other.AuthorisationCode;
        }

        public int PaymentMethodId
        {
            get { return _paymentMethodId; }
            set
            {
                // Comparison is by value for int and for string ==, so assigning the same value
                // twice, such as id 3 then 3, raises no notification.
                if (_paymentMethodId != value)
                {
                    _paymentMethodId = value;
                    // The notification name is spelled PaymentMethodID, not the property name
                    // PaymentMethodId; listeners matching on the name must use this spelling.
                    SendObjectPropertyChanged("PaymentMethodID");
                }
            }
        }

        public string Notes
        {
            get { return _notes; }
            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    SendObjectPropertyChanged("Notes");
                }
            }
        }

        public string CardNumber
        {
            get { return _cardNumber; }
            set
            {
                if (_cardNumber != value)
                {
                    _cardNumber = value;
                    SendObjectPropertyChanged("CardNumber");
                }
            }
        }

        /// <summary>
        /// Marked obsolete, so callers get a compiler warning; it still notifies on change but
        /// takes no part in equality or hashing.
        /// </summary>
        [Obsolete("Should be removed from BL, along with ImportExportAttributeName.CustomerCard_CardExpiry")]
        public string CardExpiry
        {
            get { return _cardExpiry; }
            set
            {
                if (_cardExpiry != value)
                {
                    _cardExpiry = value;
                    SendObjectPropertyChanged("CardExpiry");
                }
            }
        }

        /// <summary>
        /// Setting this raises no change notification, and ValueEquals and HashCode ignore it.
        /// </summary>
        public string OriginalCardExpiry { get; set; }

        public string CardName
        {
            get { return _cardName; }
            set
            {
                if (_cardName != value)
                {
                    _cardName = value;
                    SendObjectPropertyChanged("CardName");
                }
            }
        }

        public string AuthorisationCode
        {
            get { return _authorisationCode; }
            set
            {
                if (_authorisationCode != value)
                {
                    _authorisationCode = value;
                    SendObjectPropertyChanged("AuthorisationCode");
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

        public string AccountName
        {
            get { return _accountName; }
            set
            {
                if (_accountName != value)
                {
                    _accountName = value;
                    SendObjectPropertyChanged("AccountName");
                }
            }
        }

        public string ChequeNumber
        {
            get { return _chequeNumber; }
            set
            {
                if (_chequeNumber != value)
                {
                    _chequeNumber = value;
                    SendObjectPropertyChanged("ChequeNumber");
                }
            }
        }

        /// <summary>
        /// Compares nine properties with ==, strings by ordinal value; two objects differing only
        /// in CardExpiry or OriginalCardExpiry count as equal.
        /// </summary>
        protected override bool ValueEquals(PaymentDetailsVO other)
        {
            return PaymentMethodId == other.PaymentMethodId
                    && Notes == other.Notes
                    && CardNumber == other.CardNumber
                    && CardName == other.CardName
                    && BankNumber == other.BankNumber
                    && AccountNumber == other.AccountNumber
                    && AccountName == other.AccountName
                    && ChequeNumber == other.ChequeNumber
                    && AuthorisationCode == other.AuthorisationCode;
        }

        protected override int HashCode()
        {
            // Includes exactly the properties ValueEquals compares, so equal objects hash alike; a
            // property added to one method must be added to the other.
            var hashGenerator = new HashGenerator();

            hashGenerator.Include(PaymentMethodId)
                .Include(Notes)
                .Include(CardNumber)
                .Include(CardName)
                .Include(BankNumber)
                .Include(AccountNumber)
                .Include(AccountName)
                .Include(ChequeNumber)
                .Include(AuthorisationCode);

            return hashGenerator.GetHashCode();
        }

        public PaymentDetailsVO Clone()
        {
            return new PaymentDetailsVO(this);
        }

        /// <summary>
        /// Each explicit implementation returns the new copy from Clone, typed as the payment, card
        /// or bank interface the caller holds.
        /// </summary>
        ISAPIPaymentDetails Huxley.API.Core.ICloneable<ISAPIPaymentDetails>.Clone()
        {
            return Clone();
        }

        ISAPICardPaymentDetails Huxley.API.Core.ICloneable<ISAPICardPaymentDetails>.Clone()
        {
            return Clone();
        }

        ISAPIBankPaymentDetails Huxley.API.Core.ICloneable<ISAPIBankPaymentDetails>.Clone()
        {
            return Clone();
        }
    }
}

/*
 * Represents a set of payment terms as a serializable value object. The terms are a payment type,
 * day counts for the discount and for the balance, an early-payment discount (a percentage, as
 * GetDiscountAmount uses it) and a late-payment charge. Each setter raises a property-changed
 * notification only when the value actually differs. Equality and hashing both cover all five
 * values, and cloning goes through the copy constructor. GetDiscountDate and GetDueDate each pass
 * one of the two day counts into the static GetTermsDate, which turns a payment type, a day count
 * and a transaction date into a calendar date.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.General;
using System;
using System.Linq;


namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
    /// <summary>
    /// A field added here must also be added to the copy constructor, HashCode and ValueEquals, or
    /// clones and comparisons will ignore it.
    /// </summary>
    [Serializable]
    public class TermVO : ValueObjectBase<TermVO>, ICloneable<TermVO>, ISAPITerm
    {
        private TermsPaymentType _paymentType;
        private int _numberOfDaysForDiscount;
        private int _numberOfDaysForBalanceDue;
        private double _discountForEarlyPayment;
        private double _chargeForLatePayment;

        #region Constructors

        /// <summary>
        /// Leaves all fields at their defaults: the enum's zero value, zero days and zero amounts.
        /// </summary>
        public TermVO()
        {
        }

        /// <summary>
        /// Copies through the public getters, so other must not be null.
        /// </summary>
        public TermVO(TermVO other)
        {
            _paymentType = other.PaymentType;
            _numberOfDaysForDiscount = other.NumberOfDaysForDiscount;
            _numberOfDaysForBalanceDue = other.NumberOfDaysForBalanceDue;
            _discountForEarlyPayment = other.DiscountForEarlyPayment;
            _chargeForLatePayment = other.ChargeForLatePayment;
        }

        #endregion Constructors

        #region Implementation of HashCode and ValueEquals

        /// <summary>
        /// PaymentType is cast to short before hashing. Terms that ValueEquals treats as equal
        /// share all five values, so their hashes match.
        /// </summary>
        protected override int HashCode()
        {
            return new HashGenerator()
                .Include((short)PaymentType)
                .Include(NumberOfDaysForDiscount)
                .Include(NumberOfDaysForBalanceDue)
                .Include(DiscountForEarlyPayment)
                .Include(ChargeForLatePayment);
        }

        /// <summary>
        /// Doubles are compared exactly, so 2.5 and a computed 2.4999999 count as different terms.
        /// </summary>
        protected override bool ValueEquals(TermVO other)
        {
            return this.PaymentType == other.PaymentType
                && this.NumberOfDaysForDiscount == other.NumberOfDaysForDiscount
                && this.NumberOfDaysForBalanceDue == other.NumberOfDaysForBalanceDue
                && this.DiscountForEarlyPayment == other.DiscountForEarlyPayment
                && this.ChargeForLatePayment == other.ChargeForLatePayment;
        }

        #endregion Implementation of HashCode and ValueEquals

        #region Properties

        /// <summary>
        /// The setter passes the property name as a string literal, so renaming the property means
        /// updating the literal too. Setting the same value raises no notification.
        /// </summary>
        public TermsPaymentType PaymentType
        {
            get { return _paymentType; }
            set
            {
                if (_paymentType != value)
                {
                    _paymentType = value;
                    SendObjectPropertyChanged("PaymentType");
                }
            }
        }

        public int NumberOfDaysForDiscount  // used for the early payment discount
        {
            get { return _numberOfDaysForDiscount; }
            set
            {
                if (_numberOfDaysForDiscount != value)
                {
                    _numberOfDaysForDiscount = value;
                    SendObjectPropertyChanged("NumberOfDaysForDiscount");
                }
            }
        }

        public int NumberOfDaysForBalanceDue  // used for the due date
        {
            get { return _numberOfDaysForBalanceDue; }
            set
            {
                if (_numberOfDaysForBalanceDue != value)
                {
                    _numberOfDaysForBalanceDue = value;
                    SendObjectPropertyChanged("NumberOfDaysForBalanceDue");
                }
            }
        }

        public double DiscountForEarlyPayment
        {
            get { return _discountForEarlyPayment; }
            set
            {
                if (_discountForEarlyPayment != value)
                {
                    _discountForEarlyPayment = value;
                    SendObjectPropertyChanged("DiscountForEarlyPayment");
                }
            }
        }

        public double ChargeForLatePayment
        {
            get { return _chargeForLatePayment; }
            set
            {
                if (_chargeForLatePayment != value)
                {
                    _chargeForLatePayment = value;
                    SendObjectPropertyChanged("ChargeForLatePayment");
                }
            }
        }

        #endregion Properties

        #region Implementation of ICloneable

        /// <summary>
        /// Explicit implementation for the interface type. It returns the same independent copy as
        /// the public Clone.
        /// </summary>
        ISAPITerm ICloneable<ISAPITerm>.Clone()
        {
            return Clone();
        }

        public TermVO Clone()
        {
            return new TermVO(this);
        }

        #endregion Implementation of ICloneable



        #region Utility Function

        /// <summary>
        /// Calculate the discount date according to the Terms and Date Occurred (transaction date)
        /// </summary>
        /// <param name="dateOccurred">Transaction Date</param>
        /// <returns>Discount Date</returns>
        public DateTime GetDiscountDate(DateTime dateOccurred)
        {
            // Same rules as GetDueDate, with NumberOfDaysForDiscount as the day count, so both
            // dates follow the one payment type.
            return GetTermsDate(this.PaymentType, this.NumberOfDaysForDiscount, dateOccurred);
        }

        /// <summary>
        /// Calculate the discount amount for the early payment term
        /// </summary>
        /// <param name="baseAmount">Base Amount that the discount is derived from</param>
        /// <returns>Discount Amount</returns>
        public decimal GetDiscountAmount(decimal baseAmount)
        {
            // A percentage of the base with no rounding: a discount of 2.5 on 200 gives 5.000, and
            // a negative base gives a negative discount.
            return ((decimal)this.DiscountForEarlyPayment / (decimal)100.0) * baseAmount;
        }

        /// <summary>
        /// Calculate the due date according to the Terms and Date Occurred (transaction date)
        /// </summary>
        /// <param name="dateOccurred">Transaction Date</param>
        /// <returns>Due Date</returns>
        public DateTime GetDueDate(DateTime dateOccurred)
        {
            return GetTermsDate(this.PaymentType, this.NumberOfDaysForBalanceDue, dateOccurred);
        }

        /// <summary>
        /// Calculate the discount date according to the Terms and Date Occurred (transaction date)
        /// </summary>
        /// <param name="type">Payment Type</param>
        /// <param name="numberOfDays">Days</param>
        /// <param name="dateOccurred">Transaction Date</param>
        /// <returns>Term Date</returns>
        public static DateTime GetTermsDate(TermsPaymentType type, int numberOfDays, DateTime dateOccurred)
        {
            // AddMonths clamps the day, so 31 January still gives a February date and
            // daysInNextMonth is February's 28 or 29.
            DateTime nextDate = dateOccurred.AddMonths(1);
            var lastDayOfThisMonth = DateUtility.GetLastDayOfThisMonth(dateOccurred);
            int daysInThisMonth = DateTime.DaysInMonth(dateOccurred.Year, dateOccurred.Month);
            int daysInNextMonth = DateTime.DaysInMonth(nextDate.Year, nextDate.Month);
            int days = numberOfDays;

            switch (type)
            {
                case TermsPaymentType.DueInGivenNumberOfDays:
                case TermsPaymentType.DueBeginningOfFollowingMonth:
                case TermsPaymentType.DueBeginningOfFollowingMonthNextDate:
                    // These three types all just add the day count, so 15 March plus 30 days is 14
                    // April.
                    return dateOccurred.AddDays(days);

                case TermsPaymentType.DueOnDayIndicated:
                {
                    // Zero days means the lastDayOfThisMonth value itself.
                    if (days == 0)
                        return lastDayOfThisMonth;
                    
                    // The chosen day has already passed this month, so the date falls in the next
                    // month, capped at that month's length. Taking lastDayOfThisMonth as 31
                    // January, day 30 from 31 January gives min(30, 28) extra days, which is 28
                    // February in a non-leap year.
                    if (days < dateOccurred.Day)  //transaction occurred after days
                        return lastDayOfThisMonth.AddDays(Math.Min(days, daysInNextMonth));

                    // A day beyond this month's end is pulled back to the last day. From 10
                    // February in a non-leap year, day 30 becomes 28, and the result is 10
                    // February plus 18 days, which is 28 February.
                    if (days > daysInThisMonth)   // days higher than num of days in this month
                        days = daysInThisMonth;

                    // Moves forward from the transaction day to the chosen day within the same
                    // month. When the two are equal, the transaction date itself is returned.
                    return dateOccurred.AddDays(days - dateOccurred.Day);
                }

                case TermsPaymentType.DueAfterEndOfCurrentMonth:
                {
                    // Zero days means the whole next month. Taking lastDayOfThisMonth as 31
                    // January, adding 28 days gives 28 February in a non-leap year.
                    if (days == 0)
                        days = daysInNextMonth;

                    // Non-zero days count from the month end with no cap, so 45 days after 31
                    // January is 17 March in a non-leap year.
                    return lastDayOfThisMonth.AddDays(days);
                }

                case TermsPaymentType.DueAfterEndOfFollowingMonth:
                {
                    // Unlike the previous case, the count is capped at the next month's length, so
                    // 45 from a January date becomes 28 and gives 28 February when the month end
                    // is 31 January.
                    if (days == 0 || days > daysInNextMonth)
                        days = daysInNextMonth;

                    return lastDayOfThisMonth.AddDays(days);
                }

                default:
                    // Any other payment type leaves the date unchanged.
                    return dateOccurred;
            }
        }



        #endregion Utility Function
    }
}

/*
 * Holds one month's time-billing figures: units, sales and cost of sales as decimals, plus an
 * integer month. Values come from either the full constructor or the copy constructor. Each setter
 * raises a property-changed notification only when the new value differs, and cloning copies the
 * four fields into a new instance.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
    /// <summary>
    /// There is no parameterless constructor, so every instance starts from explicit values or from
    /// another instance.
    /// </summary>
    [Serializable]
    public class TimeBillingTaskRegisterVO : ValueObjectBase<TimeBillingTaskRegisterVO>, ICloneable<TimeBillingTaskRegisterVO>, ISAPITimeBillingTaskRegister
    {
        private decimal _units;
        private decimal _sales;
        private decimal _costOfSales;
        private int _month;

        public TimeBillingTaskRegisterVO(TimeBillingTaskRegisterVO other)
        {
            // Reads the other instance's fields directly, so other must not be null.
            _units = other._units;
            _sales = other._sales;
            _costOfSales = other._costOfSales;
            _month = other._month;
        }

        public TimeBillingTaskRegisterVO(decimal units, decimal sales, decimal costOfSales, int month)
        {
            _units = units;
            _sales = sales;
            _costOfSales = costOfSales;
            _month = month;
        }

        public decimal Units
        {
            get { return _units; }
            set
            {
                if (value != _units)
                {
                    _units = value;
                    SendObjectPropertyChanged("Units");
                }
            }
        }

        public decimal Sales
        {
            get { return _sales; }
            set
            {
                if (value != _sales)
                {
                    _sales = value;
                    SendObjectPropertyChanged("Sales");
                }
            } 
        }

        public decimal CostOfSales
        {
            get { return _costOfSales; }
            set
            {
                if (value != _costOfSales)
                {
                    _costOfSales = value;
                    SendObjectPropertyChanged("CostOfSales");
                }
            }
        }

        public int Month
        {
            get { return _month; }
            set
            {
                if (value != _month)
                {
                    _month = value;
                    SendObjectPropertyChanged("Month");
                }
            }
        }

        /// <summary>
        /// Month is left out of the hash, while ValueEquals includes it. Equal instances still hash
        /// alike, but records for different months with the same figures share a hash.
        /// </summary>
        protected override int HashCode()
        {
            return new HashGenerator()
                .Include(Units)
                .Include(Sales)
                .Include(CostOfSales)
                .GetHashCode();
        }

        /// <summary>
        /// Decimals compare by value, so 1.0 and 1.00 units count as equal.
        /// </summary>
        protected override bool ValueEquals(TimeBillingTaskRegisterVO other)
        {
            return this.Units == other.Units
                   && this.Sales == other.Sales
                   && this.CostOfSales == other.CostOfSales
                   && this.Month == other.Month;
        }

        #region Implementation of ICloneable

        public TimeBillingTaskRegisterVO Clone()
        {
            return new TimeBillingTaskRegisterVO(this);
        }

        #endregion Implementation of ICloneable
    }
}

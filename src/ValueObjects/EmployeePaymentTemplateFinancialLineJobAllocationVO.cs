/*
 * Represents the amount of a payment template's financial line allocated to one job, as a
 * serializable value object compared and hashed by job id and amount. It uses the same amount
 * pattern as the event allocation but has no reimbursed flag. The decimal is stored in
 * _amountValue and reached through a MutableAmount wrapper that is rebuilt after deserialization.
 * The job id is readonly, and the amount is exposed publicly only as IAmount.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
    [Serializable]
    public class EmployeePaymentTemplateFinancialLineJobAllocationVO :
        ValueObjectBase<EmployeePaymentTemplateFinancialLineJobAllocationVO>,
        ISAPIEmployeePaymentTemplateFinancialLineJobAllocation,
        ICloneable<EmployeePaymentTemplateFinancialLineJobAllocationVO>,
        ICloneable<ISAPIEmployeePaymentTemplateFinancialLineJobAllocation>
    {
        #region Constructors

        public EmployeePaymentTemplateFinancialLineJobAllocationVO(int jobId, decimal amount)
        {
            _jobId = jobId;
            _amountValue = amount;
            _amount = new MutableAmount(() => _amountValue, _v => _amountValue = _v);
        }

        public EmployeePaymentTemplateFinancialLineJobAllocationVO(EmployeePaymentTemplateFinancialLineJobAllocationVO other)
        {
            _jobId = other.JobId;
            _amountValue = other._amountValue;
            _amount = new MutableAmount(() => _amountValue, _v => _amountValue = _v);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set only in the constructors, so unlike the amount, the job id cannot change after
        /// construction.
        /// </summary>
        private readonly int _jobId;
        /// <summary>
        /// Holds delegates over _amountValue, so serialization skips it and OnDeserialized
        /// recreates it. The copy constructor also builds its own wrapper, so a clone never writes
        /// into the original's field.
        /// </summary>
        [NonSerialized] private IMutableAmount _amount;
        private decimal _amountValue;

        #endregion
        
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            _amount = new MutableAmount(() => _amountValue, _v => _amountValue = _v);
        }

        #region ValueObjectBase overrides

        protected override int HashCode()
        {
            var hash = new HashGenerator();
            // Uses the stored decimal rather than the wrapper, which matches ValueEquals. The
            // object cast selects the object overload of Include.
            hash.Include(JobId).Include((object)_amountValue);
            return hash.GetHashCode();
        }

        protected override bool ValueEquals(EmployeePaymentTemplateFinancialLineJobAllocationVO other)
        {
            return JobId == other.JobId &&
                   _amountValue == other._amountValue;
        }

        #endregion

        #region Public Properties

        public int JobId
        {
            get { return _jobId; }
        }

        /// <summary>
        /// Returns the field's wrapper typed as IAmount; the explicit interface property returns
        /// this same instance.
        /// </summary>
        public IAmount Amount
        {
            get { return _amount; }
        }

        #endregion

        #region ICloneable<ISAPIEmployeePaymentTemplateFinancialLineJobAllocation> Members

        ISAPIEmployeePaymentTemplateFinancialLineJobAllocation
            ICloneable<ISAPIEmployeePaymentTemplateFinancialLineJobAllocation>.Clone()
        {
            return Clone();
        }

        #endregion

        public EmployeePaymentTemplateFinancialLineJobAllocationVO Clone()
        {
            return new EmployeePaymentTemplateFinancialLineJobAllocationVO(this);
        }

        #region IEmployeePaymentTemplateFinancialLineJobAllocation Members

        IAmount IEmployeePaymentTemplateFinancialLineJobAllocation.Amount
        {
            get { return _amount; }
        }

        #endregion
    }
}

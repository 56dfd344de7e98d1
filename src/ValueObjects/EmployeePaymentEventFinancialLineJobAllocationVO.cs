/*
 * Represents how much of a payment event's financial line is allocated to one job, together with a
 * reimbursed flag, as a serializable value object. The amount lives in a plain decimal field. It
 * is exposed through a MutableAmount wrapper whose getter and setter delegates read and write that
 * field, so writes through Amount change what equality and hashing see. The wrapper is not
 * serialized and is rebuilt after deserialization.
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
    public class EmployeePaymentEventFinancialLineJobAllocationVO :
        ValueObjectBase<EmployeePaymentEventFinancialLineJobAllocationVO>,
        ISAPIEmployeePaymentEventFinancialLineJobAllocation,
        ICloneable<EmployeePaymentEventFinancialLineJobAllocationVO>,
        ICloneable<ISAPIEmployeePaymentEventFinancialLineJobAllocation>
    {
        #region Constructors

        public EmployeePaymentEventFinancialLineJobAllocationVO(int jobId, decimal amount, bool isReimbursed)
        {
            _jobId = jobId;
            _amountValue = amount;
            // The lambdas capture this instance, so the wrapper reads and writes this object's
            // _amountValue.
            _amount = new MutableAmount(() => _amountValue, _v => _amountValue = _v);
            _isReimbursed = isReimbursed;
        }

        /// <summary>
        /// Copies the stored decimal and builds a fresh wrapper bound to the new instance, so
        /// changing the clone's Amount leaves the original untouched. Reusing other's wrapper would
        /// tie the clone to the original's field.
        /// </summary>
        public EmployeePaymentEventFinancialLineJobAllocationVO(EmployeePaymentEventFinancialLineJobAllocationVO other)
        {
            _jobId = other.JobId;
            _amountValue = other._amountValue;
            _amount = new MutableAmount(() => _amountValue, _v => _amountValue = _v);
            _isReimbursed = other.IsReimbursed;
        }

        #endregion

        #region Fields

        private int _jobId;
        /// <summary>
        /// Excluded from serialization because it holds delegates. OnDeserialized recreates it, so
        /// _amountValue alone carries the serialized amount.
        /// </summary>
        [NonSerialized] private IMutableAmount _amount;
        private decimal _amountValue;

        private bool _isReimbursed;

        #endregion

        /// <summary>
        /// Runs after deserialization, when the wrapper field has not been restored, and binds a
        /// new wrapper to the restored _amountValue.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            _amount = new MutableAmount(() => _amountValue, _v => _amountValue = _v);
        }

        #region ValueObjectBase overrides

        /// <summary>
        /// JobId, the amount and IsReimbursed are all settable, so the hash changes if any of them
        /// changes while the object is in a hash-based collection.
        /// </summary>
        protected override int HashCode()
        {
            var hash = new HashGenerator();
            // The casts to object select the object overload of Include for the stored amount and
            // the bool.
            hash.Include(JobId).Include((object)_amountValue).Include((object)IsReimbursed);
            return hash.GetHashCode();
        }

        protected override bool ValueEquals(EmployeePaymentEventFinancialLineJobAllocationVO other)
        {
            // Amount is compared by the stored decimal value that the wrapper reads and writes.
            return JobId == other.JobId &&
                   _amountValue == other._amountValue &&
                   IsReimbursed == other.IsReimbursed;
        }

        #endregion

        #region Public Properties

        public int JobId
        {
            get { return _jobId; }
            set { _jobId = value; }
        }

        public IMutableAmount Amount
        {
            get { return _amount; }
        }

        public bool IsReimbursed
        {
            get { return _isReimbursed; }
            set { _isReimbursed = value; }
        }

        #endregion

        #region ICloneable<ISAPIEmployeePaymentEventFinancialLineJobAllocation> Members

        ISAPIEmployeePaymentEventFinancialLineJobAllocation
            ICloneable<ISAPIEmployeePaymentEventFinancialLineJobAllocation>.Clone()
        {
            return Clone();
        }

        #endregion

        public EmployeePaymentEventFinancialLineJobAllocationVO Clone()
        {
            return new EmployeePaymentEventFinancialLineJobAllocationVO(this);
        }

        #region IEmployeePaymentEventFinancialLineJobAllocation Members

        /// <summary>
        /// Returns the same wrapper instance as the public Amount property.
        /// </summary>
        IMutableAmount IEmployeePaymentEventFinancialLineJobAllocation.Amount
        {
            get { return _amount; }
        }

        #endregion
    }
}

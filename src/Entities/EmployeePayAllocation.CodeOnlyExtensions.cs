/*
 * Ties EmployeePayAllocation to its API interfaces: Id comes from RecordID, Clone goes through the
 * copy constructor, and explicit interface members expose a banking-details value object and a
 * typed allocation type.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public partial class EmployeePayAllocation : IBusinessEntity
    {
        /// <summary>
        /// IEmployeePayAllocation.BankingDetails reads and writes this value object, not the
        /// BankingDetails entity.
        /// </summary>
        private Huxley.API.ValueObjects.IBankingDetails _bankingDetailsVO = new BankingDetailsVO();

        public override int Id
        {
            get { return this.RecordID; }
        }

        #region ISAPIEmployeePayAllocation Members

        public VALNEVIK.Huxley.Services.API.Entities.ISAPIEmployeePayAllocation Clone()
        {
            EmployeePayAllocation clone = new EmployeePayAllocation(this);

            return clone;
        }

        #endregion

        #region IEmployeePayAllocation Members

        Huxley.API.ValueObjects.IBankingDetails IEmployeePayAllocation.BankingDetails
        {
            get
            {
                return this._bankingDetailsVO;
            }
            set
            {
                this._bankingDetailsVO = value;
            }
        }

        Huxley.API.Entities.AllocationType IEmployeePayAllocation.AllocationType
        {
            // The enum cast does not validate, so an undefined stored integer comes back as that
            // raw value; the setter goes through the public property, so change events fire.
            get { return (Huxley.API.Entities.AllocationType)this.AllocationType; }
            set { this.AllocationType = (int)value; }
        }

        #endregion
    }
}

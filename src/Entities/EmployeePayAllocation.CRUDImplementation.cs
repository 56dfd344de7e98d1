/*
 * Builds an EmployeePayAllocation from a dynamic row whose members carry an EmployeePayAllocation
 * prefix, attaching banking details read from the same row and a card supplied by the caller.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    #region Using Directives

    using VALNEVIK.Huxley.DataAccessLayer;
    using VALNEVIK.Huxley.Utilities.Context;

    #endregion

    public partial class EmployeePayAllocation
    {
        /// <summary>
        /// Create an EmployeePayAllocation object from a previously initialized DynamicTable object
        /// </summary>
        /// <param name="dynObj"></param>
        /// <returns></returns>
        internal static EmployeePayAllocation CreateFromDynamic(dynamic dynObj, Card card)
        {
            EmployeePayAllocation employeePayAllocation = new EmployeePayAllocation();

            // Backing fields are written directly, so loading raises no change events and forces
            // no change detection.
            employeePayAllocation._RecordID = dynObj.EmployeePayAllocationRecordID;
            employeePayAllocation._ChangeCtr = dynObj.EmployeePayAllocationChangeCtr;
            employeePayAllocation._EmployeeId = dynObj.EmployeePayAllocationEmployeeId;
            employeePayAllocation._AllocationType = dynObj.EmployeePayAllocationAllocationType;
            employeePayAllocation._AllocationAmount = dynObj.EmployeePayAllocationAllocationAmount;
            employeePayAllocation._BankingDetailsId = dynObj.EmployeePayAllocationBankingDetailsId;
            employeePayAllocation._AllocationIndex = dynObj.EmployeePayAllocationAllocationIndex;
            employeePayAllocation._BankingDetails = BankingDetails.CreateFromDynamic(dynObj);
            
            // The card is stored without joining its EmployeePayAllocation collection, and
            // EmployeeId keeps the value read from the row.
            employeePayAllocation._Card = card;

            return employeePayAllocation;
        }
    }
}

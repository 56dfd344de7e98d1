/*
 * Converts a stored time allocation for an employee payment event into the pay run value object,
 * as an extension method on the entity.
 */
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.EntityMappers
{
    public static class DbToVoTransform
    {
        public static IPayRunTimeAllocationData SetupTimeAllocationVOFromEntity(this EmployeePaymentEventTimeAllocation timeAllocationEntity)
        {
            // Only timesheet, activity slip and hours are carried across, in that constructor
            // order.
            return new PayRunTimeAllocationDataVO(
                timeAllocationEntity.TimeSheetId,
                timeAllocationEntity.ActivitySlipId,
                timeAllocationEntity.HoursPaid);
        }
    }
}

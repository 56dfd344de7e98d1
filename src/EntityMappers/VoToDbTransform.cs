/*
 * Turns a pay run time allocation value object into one of two persistence entities, for a payment
 * event or a payment template, by copying the activity slip, timesheet and hours fields.
 */
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityMappers
{
    public static class VoToDbTransform
    {
         /// <summary>
         /// Every other property of the new entity keeps its default value, so the caller must fill
         /// the rest before saving.
         /// </summary>
         public static EmployeePaymentEventTimeAllocation FillEmployeePaymentEventTimeAllocationEntityFromVO(this IPayRunTimeAllocationData timeAllocationVO)
         {
             return new EmployeePaymentEventTimeAllocation
                    {
                        ActivitySlipId = timeAllocationVO.ActivitySlipId,
                        TimeSheetId = timeAllocationVO.TimeSheetId,
                        HoursPaid = timeAllocationVO.HoursPaid
                    };
         }

        /// <summary>
        /// Same mapping as above for the template entity; a null argument throws
        /// NullReferenceException on the first property read.
        /// </summary>
        public static EmployeePaymentTemplateTimeAllocation FillEmployeePaymentTemplateTimeAllocationFromVO(this IPayRunTimeAllocationData timeAllocationVO)
        {
            return new EmployeePaymentTemplateTimeAllocation
            {
                ActivitySlipId = timeAllocationVO.ActivitySlipId,
                TimeSheetId = timeAllocationVO.TimeSheetId,
                HoursPaid = timeAllocationVO.HoursPaid
            };
        }
    }
}

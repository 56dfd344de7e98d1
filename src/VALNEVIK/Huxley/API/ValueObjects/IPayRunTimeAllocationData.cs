/*
 * Hours paid, optionally tied to a timesheet id or an activity slip id.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IPayRunTimeAllocationData
    {
        decimal HoursPaid { get; set; }
        int? TimeSheetId { get; set; }
        int? ActivitySlipId { get; set; }
    }
}

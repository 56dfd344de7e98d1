/*
 * A schedule contract pairing a settable RepetitionType with a settable ScheduleFrequency.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPeriodicSchedule
    {
        RepetitionType Recurrence { get; set; }
        ScheduleFrequency Frequency { get; set; }
    }
}

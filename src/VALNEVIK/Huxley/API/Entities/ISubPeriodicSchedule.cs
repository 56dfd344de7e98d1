/*
 * A schedule that adds a settable SubPeriodFrequency.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISubPeriodicSchedule : ISchedule
    {
        ScheduleFrequency SubPeriodFrequency { get; set; }
    }
}

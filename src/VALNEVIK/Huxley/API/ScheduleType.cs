namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Type codes of the periodic schedule rows (Schedule_TypeIds is 1 to 4: 1 is a single event
    /// schedule, 4 the plain schedule). A sub-periodic schedule is stored as the second version
    /// of the periodic schedule.
    /// </summary>
    public enum ScheduleType
    {
        PeriodicSchedule = 2,
        PeriodicSchedule_V2 = 3,
        SubPeriodicSchedule = PeriodicSchedule_V2
    }
}

/*
 * Settable task id and year that identify a set of registers.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ITimeBillingTaskRegisters
    {
        int TimeBillingTaskId { get; set; }
        int Year { get; set; }
    }
}

using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// The activity and adjustment of one month of a register; Value is their sum.
    /// </summary>
    public interface IDecimalRegister : IValueObject
    {
        int MonthId { get; }
        IMutableAmount Activity { get; }
        IMutableAmount Adjustment { get; }
        IAmount Value { get; }
    }
}

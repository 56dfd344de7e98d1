using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICardRegister
    {
        MonthsOfYear Month { get; }
    }
}

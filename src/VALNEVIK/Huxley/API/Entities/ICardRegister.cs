/*
 * A register contract exposing its Month and a GetKey method that returns its CardRegisterKey.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Services.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICardRegister
    {
        MonthsOfYear Month { get; }
        CardRegisterKey GetKey();
    }
}

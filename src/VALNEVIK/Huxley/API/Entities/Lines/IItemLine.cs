/*
 * Item line contract with a unit amount and a unit count, both non-nullable decimals.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IItemLine
    {
        decimal UnitAmount { get; set; }
        decimal UnitCount { get; set; }
    }
}

/*
 * A draft line contract with a nullable, settable unit amount and unit count.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IDraftItemLine
    {
        decimal? UnitAmount { get; set; }
        decimal? UnitCount { get; set; }
    }
}

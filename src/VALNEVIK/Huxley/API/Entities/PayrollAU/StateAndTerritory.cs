/*
 * NotInAustralia is its only value, so it is also the default.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public enum StateAndTerritory
    {
        NotInAustralia,
    }
}

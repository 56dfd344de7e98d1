/*
 * State payroll tax setting, holding the state or territory it applies to.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IStatePayrollTax
    {
        StateAndTerritory State { get; set; }
    }
}

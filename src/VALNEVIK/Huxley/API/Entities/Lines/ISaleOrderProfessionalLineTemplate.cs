/*
 * Professional sale order template whose whole contract comes from
 * ISaleOrderFinancialLineTemplate.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleOrderProfessionalLineTemplate : ISaleOrderFinancialLineTemplate
    {
    }
}

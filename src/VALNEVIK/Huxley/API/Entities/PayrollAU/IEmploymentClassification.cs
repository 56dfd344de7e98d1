/*
 * An employment classification, carrying only its description text.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmploymentClassification
    {
        string Description { get; set; }
    }
}

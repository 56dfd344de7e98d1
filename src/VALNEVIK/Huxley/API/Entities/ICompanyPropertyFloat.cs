/*
 * A company property whose Value is a nullable double, so it can be null.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICompanyPropertyFloat : ICompanyProperty
    {
        double? Value { get; set; }
    }
}

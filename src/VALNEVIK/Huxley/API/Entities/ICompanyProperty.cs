/*
 * A base contract for named properties; each typed variant adds its own Value.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICompanyProperty
    {
        string Name { get; set; }
    }
}

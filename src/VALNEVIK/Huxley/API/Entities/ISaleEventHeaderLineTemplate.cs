/*
 * Sale event header line template; adds nothing to the base.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventHeaderLineTemplate : ISaleEventLineTemplateBase
    {
    }
}

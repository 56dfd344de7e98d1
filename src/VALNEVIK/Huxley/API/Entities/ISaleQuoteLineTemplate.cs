/*
 * A sale quote line template that adds no members to its base.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteLineTemplate : ISaleQuoteLineTemplateBase
    {
    }
}

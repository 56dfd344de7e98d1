/*
 * A sale quote header line template that adds no members to the line template base.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteHeaderLineTemplate : ISaleQuoteLineTemplateBase
    {
    }
}

/*
 * An action contract exposing a single settable integer TemplateId.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICreateFromTemplateAction
    {
        int TemplateId { get; set; }
    }
}

/*
 * A line template manager contract typed to ISAPIGeneralAccountingEventLineTemplate, with no
 * members of its own.
 */
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IGeneralAccountingEventLineTemplateManager : IBusinessLineTemplateManager<ISAPIGeneralAccountingEventLineTemplate>
    {
    }
}

/*
 * Adds no members; it binds IAggregateFactory to the ISAPI general accounting event prompt action
 * type.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPromptUserToCreateGeneralAccountingEventFromTemplateActionFactory : IAggregateFactory<ISAPIPromptUserToCreateGeneralAccountingEventFromTemplateAction>
    {
    }
}

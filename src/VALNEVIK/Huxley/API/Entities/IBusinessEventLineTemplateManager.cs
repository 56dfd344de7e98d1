/*
 * Business object manager restricted to business event line template types, adding no members of
 * its own.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBusinessEventLineTemplateManager<TInterface> : IBusinessObjectManager<TInterface>
        where TInterface : IBusinessEventLineTemplate
    {
    }
}

/*
 * Business object manager for event templates of any business object type, adding no members of
 * its own.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBusinessEventTemplateManager<TInterface> : IBusinessObjectManager<TInterface>
        where TInterface : IBusinessObject
    {
    }
}

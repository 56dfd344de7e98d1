/*
 * Generic manager for action entities. TInterface must implement IAction, and the
 * create-from-template and prompt-user managers close it over their own action types.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IActionManager<TInterface> : IBusinessObjectManager<TInterface>
        where TInterface : IAction
    {
    }
}

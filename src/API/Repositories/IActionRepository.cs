/*
 * Action repository that creates new actions and fetches one action by an int schedule id.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IActionRepository : IRepository<ISAPIAction>
    {
        ISAPIAction GetNewAction();

        ISAPIAction GetActionBySchedule(int id);
    }
}

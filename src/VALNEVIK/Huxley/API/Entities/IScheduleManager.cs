using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of one kind of schedules; T is the kind's interface.
    /// </summary>
    public interface IScheduleManager<T> : IBusinessObjectManager<T>
        where T : IBusinessObject
    {
    }
}

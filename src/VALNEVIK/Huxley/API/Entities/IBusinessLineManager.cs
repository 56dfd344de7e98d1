/*
 * Manager of business event lines that also implements the non-generic line manager base.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBusinessLineManager<TInterface> : IBusinessObjectManager<TInterface>, IBusinessLineManagerBase
        where TInterface : IBusinessEventLine
    {
    }
}

/*
 * Creates build-item events through the inherited aggregate methods and adds one factory method
 * for their lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIBuildItemEvent
    /// </summary>
    public interface IBuildItemEventFactory : IAggregateFactory<ISAPIBuildItemEvent>
    {
        ISAPIBuildItemEventLine GetNewBuildItemEventLine();
    }
}

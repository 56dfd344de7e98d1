/*
 * Build item event exposing the id of the event it reverses, if any.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBuildItemEvent : IBusinessEventBase
    {
        int? ReversedBuildItemEventId { get; }
    }
}

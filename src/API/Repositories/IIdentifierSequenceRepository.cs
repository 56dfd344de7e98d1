/*
 * Declares the repository for identifier sequences. It creates new sequence numbers and finds,
 * through a unit of work, the sequence tied to a given IdentifierSequenceEventType.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IIdentifierSequenceRepository : IRepository<ISAPIIdentifierSequence>, IRepositoryBase
	{
        ISAPISequenceNumber GetNewSequenceNumber();
        ISAPIIdentifierSequence GetItemByEventType(IUnitOfWork uow, IdentifierSequenceEventType eventType);
    }
}

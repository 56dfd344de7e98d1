/*
 * A repository contract typed to ISAPIComment, with no members of its own.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICommentRepository : IRepository<ISAPIComment>
    {
    }
}

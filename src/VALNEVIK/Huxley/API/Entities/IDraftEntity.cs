/*
 * Re-exposes ISAPIDraftEntity under this name without adding any members.
 */
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IDraftEntity : ISAPIDraftEntity
    {
    }
}

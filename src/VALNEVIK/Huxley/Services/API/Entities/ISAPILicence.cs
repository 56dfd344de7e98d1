/*
 * Service-layer licence, marked only as an aggregate root and adding no members.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPILicence : IAggregateRoot
    {
    }
}

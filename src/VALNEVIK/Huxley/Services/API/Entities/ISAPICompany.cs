/*
 * Joins IAggregateRoot with ICompany and declares no members of its own.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPICompany : IAggregateRoot, ICompany
    {
    }
}

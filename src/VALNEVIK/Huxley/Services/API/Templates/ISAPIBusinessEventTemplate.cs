/*
 * Joins IAggregateRoot with IBusinessEventTemplate into one business event template type, nothing
 * added.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIBusinessEventTemplate : IAggregateRoot, IBusinessEventTemplate
    {
    }
}

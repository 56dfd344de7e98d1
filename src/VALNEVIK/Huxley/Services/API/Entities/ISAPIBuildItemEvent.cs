/*
 * Business event aggregate with a get-only Lines list that is changed in place, and a nullable
 * reversed event id.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIBuildItemEvent : IAggregateRoot, IBusinessEventBase
    {
        IList<IBuildItemEventLine> Lines { get; }
        int? ReversedBuildItemEventId { get; set; }
    }
}

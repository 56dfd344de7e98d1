/*
 * A schedule aggregate root that carries a settable creation date.
 */
using System;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISchedule : IAggregateRoot
    {
        DateTime CreationDate { get; set; }
    }
}

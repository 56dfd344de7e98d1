/*
 * Adds to IAccount, as an aggregate root, a level, a nullable parent account id and a nullable
 * reconcile date.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIAccount : IAccount, IAggregateRoot
    {
        DateTime? LastReconcileDate { get; set; }
        int Level { get; set; }
        int? ParentAccountId { get; set; }
    }
}

/*
 * Declares two private helpers for the data context: a holder pairing an EF Core internal entry
 * with its entity object, and a value-type key that identifies an entity by its runtime type, id
 * and row version.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.DataAccessLayer.Data;

using VALNEVIK.Huxley.Utilities.General;
using VALNEVIK.Huxley.Utilities.Context;
using CoreEntity = VALNEVIK.Huxley.API.Core.IEntity;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public partial class HuxleyDataContext : DbContext, IUnitOfWork, IDataContext, ISubmittableContext, IDataSession, IDisposable, ICacheableContext, ICacheableBusinessObjectContext, IDynamicQueryContext, IInnerDbContext, IContextDisposedState, IEntityEntryState, IForceDetectChanges, ITrackInsertOrdering
	{
        #region Nested Types

        private class EntityEntryMap
        {
            public InternalEntityEntry EntityEntry { get; set; }

            public object Entity { get; set; }
        }

        /// <summary>
        /// With no Equals or GetHashCode overrides, two keys are equal when all three fields are
        /// equal under default struct equality.
        /// </summary>
        private struct DapperCacheKey
        {
            private Type _type;
            private int _id;
            private ulong _changectr;

            public DapperCacheKey(Type type, int id, ulong changectr)
            {
                _type = type;
                _id = id;
                _changectr = changectr;
            }

            /// <summary>
            /// The object must implement both the core entity and row-version interfaces, or the
            /// casts throw InvalidCastException.
            /// </summary>
            public DapperCacheKey(IBusinessObject obj)
            {
                _type = obj.GetType();
                _id = ((CoreEntity)obj).Id;
                // An entity whose row version has changed produces a different key from the same
                // entity before the change.
                _changectr = ((IRowVersion)obj).ChangeCtr.ToUlong();
            }
        }

        #endregion
	}
}

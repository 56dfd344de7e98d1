using System;
using System.Linq;
using VALNEVIK.Huxley.ServiceModel.Snapshot;
using VALNEVIK.Huxley.BusinessLayer.BusinessObjects;
using VALNEVIK.Huxley.BusinessLayer.Context;
using VALNEVIK.Huxley.BusinessLayer.Entities.Config;
using VALNEVIK.Huxley.BusinessLayer.Entities.DomainModels;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using VALNEVIK.Huxley.Domain.AuditLogging.Interface;
using VALNEVIK.Huxley.DataAccessLayer.Reposiroty.Interface;
using VALNEVIK.Huxley.DataAccessLayer.Data.Impl;
using VALNEVIK.Huxley.BusinessLayer.Serialisation;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Domain.AccessControl;
using VALNEVIK.Huxley.Domain.AccessControl.Interface;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public partial class HuxleyDataContext :
        DbContext,
        IUnitOfWork,
        IDataContext,
        ISubmittableContext,
        IDataSession,
        IDisposable,
        ICacheableContext,
        ICacheableBusinessObjectContext,
        IDynamicQueryContext,
        IInnerDbContext,
        IContextDisposedState,
        IEntityEntryState,
        IForceDetectChanges,
        ITrackInsertOrdering
    {
        /// <summary>
        /// Points each mapped property and navigation at its "_Name" backing field and makes EF
        /// read and write through that field instead of the accessors. Members with no such field
        /// keep EF's default mapping.
        /// </summary>
        private void RegisterPropertyFieldMappings(ModelBuilder modelBuilder)
        {
            foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            {
                foreach (var property in entityType.GetProperties().Concat<IPropertyBase>(entityType.GetNavigations()))
                {
                    // For example, a property named Amount maps to the field "_Amount".
                    var fieldName = $"_{property.Name}";

                    // Only set the field name for non-shadow properties and if the field actually exists
                    if (property.IsShadowProperty)
                        continue;
                    // Walks up the base types because GetField with NonPublic does not return
                    // private fields declared on a base class. The most derived type that declares
                    // the field wins.
                    for (var clrType = entityType.ClrType; clrType != null; clrType = clrType.BaseType)
                    {
                        if (clrType.GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) == null)
                            continue;

                        // Properties and navigations are handled separately because the loop sees
                        // them through the shared IPropertyBase interface. Each cast needs its own
                        // SetField and access-mode call.
                        var mutableProperty = property as IMutableProperty;
                        if (mutableProperty != null)
                        {
                            mutableProperty.SetField(fieldName);
                            mutableProperty.SetPropertyAccessMode(PropertyAccessMode.Field);
                            break;
                        }

                        var mutableNavigation = property as IMutableNavigation;
                        // A member that is neither a mutable property nor a mutable navigation is
                        // left unmapped. The loop stops rather than searching further base types.
                        if (mutableNavigation == null)
                            break;

                        mutableNavigation.SetField(fieldName);
                        mutableNavigation.SetPropertyAccessMode(PropertyAccessMode.Field);
                        break;
                    }
                }
            }
        }
    }
}

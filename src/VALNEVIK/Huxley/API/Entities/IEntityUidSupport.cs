using System;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// An entity that carries its own unique id and last-modified time; new entities get both on creation
    /// unless UseSuppliedUid keeps the ones supplied.
    /// </summary>
    public interface IEntityUidSupport
    {
        Guid? UID { get; set; }
        DateTime LastModified { get; set; }
        bool UseSuppliedUid { get; set; }
    }
}

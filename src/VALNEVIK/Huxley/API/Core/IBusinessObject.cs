namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A domain object with identity, stored as a row.
    /// </summary>
    public interface IBusinessObject : IDomainObject, IEntity, IRowVersion
    {
        /// <summary>True while the object has not been stored yet.</summary>
        bool IsNew { get; }
    }
}

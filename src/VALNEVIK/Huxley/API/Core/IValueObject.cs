namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A domain object without identity, equal to another when all its values are equal.
    /// </summary>
    public interface IValueObject : IDomainObject
    {
    }
}

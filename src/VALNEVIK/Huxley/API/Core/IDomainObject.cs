using System;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// An object of the domain model: compared by value (value objects) or identity (business
    /// objects), and raising a change notice for its public properties.
    /// </summary>
    public interface IDomainObject : IEquatable<IDomainObject>, INotifyObjectPropertyChanged
    {
    }
}

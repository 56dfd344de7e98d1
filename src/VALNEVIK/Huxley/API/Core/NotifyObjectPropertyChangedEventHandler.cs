/*
 * Property-changed handler whose sender is typed as T instead of object.
 */
using System.ComponentModel;

namespace VALNEVIK.Huxley.API.Core
{
    public delegate void NotifyObjectPropertyChangedEventHandler<T>(T sender, PropertyChangedEventArgs e);
}

using System.ComponentModel;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Raised when a property of the public (interface) view of an object changes, as opposed to
    /// <see cref="INotifyPropertyChanged"/> which the mapped entity raises for its columns.
    /// </summary>
    public interface INotifyObjectPropertyChanged
    {
        event PropertyChangedEventHandler ObjectPropertyChanged;
    }
}

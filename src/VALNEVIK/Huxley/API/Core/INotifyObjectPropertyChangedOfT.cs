/*
 * The generic counterpart of the object property change event, raised with a typed handler.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface INotifyObjectPropertyChanged<T>
    {
        event NotifyObjectPropertyChangedEventHandler<T> ObjectPropertyChanged;
    }
}

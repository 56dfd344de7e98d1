/*
 * Raises an event with a typed handler when a property of the active record changes.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface INotifyActiveRecordPropertyChanged<T>
    {
        event NotifyObjectPropertyChangedEventHandler<T> ActiveRecordPropertyChanged;
    }
}

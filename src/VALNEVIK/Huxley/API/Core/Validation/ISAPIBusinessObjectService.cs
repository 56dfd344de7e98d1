using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Core.Validation
{
    /// <summary>
    /// A host service that saves business objects of type <typeparamref name="T"/> after
    /// validating them.
    /// </summary>
    public interface ISAPIBusinessObjectService<T>
    {
        /// <summary>
        /// Validates and saves the item, returning the saved item and every validation result;
        /// the item is not saved when a result is an error or a warning.
        /// </summary>
        T UpdateItem(IDataSession session, T item, out IEnumerable<IValidationResult> results);

        /// <summary>
        /// Validates and saves the item; with <paramref name="checkWarnings"/> false, warnings do
        /// not stop the save.
        /// </summary>
        T UpdateItem(IDataSession session, T item, bool checkWarnings);
    }
}

/*
 * Saves an item through its service and lets a caller-supplied delegate decide whether to go on
 * when the save reports warnings.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Services.Core;

namespace VALNEVIK.Huxley.API.Core
{
    using Huxley.Services.API.Core;

    public static class WarningDelegateHelper
    {
        public static T UpdateAndHandleWarnings<T, TService>(this TService itemService, IDataSession uow, T item, WarningsConfirmationDelegate warningsConfirmationDelegate) where T : class, IAggregateRoot where TService : ISAPIBusinessObjectService<T>
        {
            IEnumerable<IValidationResult> results;
		    T savedItem = itemService.UpdateItem(uow, item, out results);
		    // Only warning-level results call the delegate; if it sets Proceed the item is saved
		    // again through the overload taking false and that result is returned, otherwise the
		    // first save's result is.
		    if (results.Any(x => x.Severity == Severity.Warning))
		    {
		        WarningsConfirmationEventArgs warningsConfirmationEventArgs = new WarningsConfirmationEventArgs(results);
		        warningsConfirmationDelegate(warningsConfirmationEventArgs);
		        if (warningsConfirmationEventArgs.Proceed)
		        {
                    savedItem = itemService.UpdateItem(uow, item, false);
		        }
		    }
            return savedItem;
        }
    }
}

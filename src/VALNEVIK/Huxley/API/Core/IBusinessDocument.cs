/*
 * A document that exposes its named values as a dictionary of PropertyObject.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IBusinessDocument
    {
        IDictionary<string, PropertyObject> Properties { get; }
    }
}

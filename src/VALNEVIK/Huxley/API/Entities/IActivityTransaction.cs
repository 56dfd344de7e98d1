/*
 * An activity transaction, exposed only as its list of lines.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IActivityTransaction
    {
        IList<IActivityTransactionLine> Lines { get; }
    }
}

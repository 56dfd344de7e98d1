/*
 * An activity slip transaction, exposed only as its list of lines.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IActivitySlipTransaction
    {
        IList<IActivitySlipTransactionLine> Lines { get; }
    }
}

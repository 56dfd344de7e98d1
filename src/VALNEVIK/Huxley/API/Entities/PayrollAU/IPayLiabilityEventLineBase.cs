/*
 * Members shared by pay liability event lines: the account posted to, a get-only amount, and the
 * list of liability details behind the line.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPayLiabilityEventLineBase : IBusinessObject
    {
        int AccountId { get; set; }
        IAmount Amount { get; }
        IList<IPayLiabilityDetails> PayLiabilityDetails { get; }
    }
}

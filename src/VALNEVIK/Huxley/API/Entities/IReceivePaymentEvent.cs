/*
 * Receive payment event that exposes the document action performed and a get-only list of payment
 * line kinds sharing one base.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IReceivePaymentEvent : IBusinessObject
    {
        DocumentAction DocumentActionPerformed { get; }
        IList<IReceivePaymentEventLineBase> Lines { get; }
    }
}

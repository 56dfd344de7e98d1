/*
 * Employee payment event on the base transfer event and public payment contract, adding a
 * cheque-printed flag, an address, read-only time allocation data and a DuplicateItem returning
 * this interface.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEvent : ISAPIBaseTransferEvent, IEmployeePaymentEvent
    {
        bool ChequeAlreadyPrinted { get; set; }

        string Address { get; set; }

        IList<IPayRunTimeAllocationData> TimeAllocationData { get; }

        ISAPIEmployeePaymentEvent DuplicateItem();
    }
}

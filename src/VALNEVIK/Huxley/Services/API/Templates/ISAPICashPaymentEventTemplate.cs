/*
 * Cash payment event template extending the transfer template contracts with a get-only list of
 * line template bases, a settable intended document action and an optional account id.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPICashPaymentEventTemplate : ISAPIBaseTransferEventTemplate, IBaseTransferEventTemplate
    {
        IList<ICashPaymentEventLineTemplateBase> Lines { get; }

        DocumentAction DocumentActionIntended { get; set; }

        int? AccountId { get; set; }
    }
}

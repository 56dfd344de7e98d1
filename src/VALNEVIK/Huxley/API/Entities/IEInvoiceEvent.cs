/*
 * An e-invoice event record holding its occurrence time plus settable key, status code, response
 * code and response reason strings.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IEInvoiceEvent
    {
        DateTime DateOccurred { get; set; }
        string APPDevKey { get; set; }
        string StatusCode { get; set; }
        string ResponseCode { get; set; }
        string ResponseReason { get; set; }
    }
}

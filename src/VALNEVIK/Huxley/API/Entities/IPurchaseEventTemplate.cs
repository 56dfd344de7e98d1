/*
 * Purchase event template holding header fields, a list of mixed-kind line templates and the
 * intended document action.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseEventTemplate
    {
        string Comment { get; set; }
        Int32? ShippingMethodId { get; set; }
        Int32? TermsId { get; set; }
        string Address { get; set; }
        Int32? DeliveryIntention { get; set; }
        /// <summary>
        /// Get-only list: callers add or remove lines in place and cannot replace the list itself.
        /// </summary>
        IList<IPurchaseEventLineTemplateBase> Lines { get; }
        DocumentAction DocumentActionIntended { get; set; }
        ITerm CreditTerms { get; }
    }
}

/*
 * A tax code: code, description, collected and paid behaviour as transaction types, a calculation
 * method string, a code type, and a read-only list of child ids.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITaxCode : IBusinessObject
    {
        string Code { get; set; }
        string Description { get; set; }
        TransactionType CollectedBehaviour { get; set; }
        TransactionType PayedBehaviour { get; set; }
        string CalculationMethod { get; set; }
        IList<int> Children { get; }
        TaxCodeType CodeType { get; set; }
    }
}

/*
 * Business object with the name and generated description of a reportable payment summary field.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IReportablePaymentSummaryField : IBusinessObject
    {
        string Name { get; set; }
        string GeneratedDescription { get; set; }
    }
}

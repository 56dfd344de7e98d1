/*
 * Electronic reporting specification: a version string, an effective date and the id of its data
 * template.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IElectronicReportingSpecification
    {
        string Version { get; set; }
        DateTime EffectiveDate { get; set; }
        int ElectronicReportingSpecificationDataTemplateId { get; set; }
    }
}

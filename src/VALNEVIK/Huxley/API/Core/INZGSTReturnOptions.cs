using System;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// How often and on which basis New Zealand GST returns are made.
    /// </summary>
    public interface INZGSTReturnOptions
    {
        NZGSTReportingPeriod ReportingFrequency { get; set; }
        NZGSTAccountingBasis ReportingBasis { get; set; }
        DateTime LastReportingDate { get; set; }
        bool Is13PeriodIncluded { get; set; }
        int? GSTOutputTaxAdjustmentAccountId { get; set; }
        int? GSTInputTaxAdjustmentAccountId { get; set; }
    }
}

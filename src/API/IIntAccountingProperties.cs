/*
 * Declares row-versioned accounting properties: convert date, fiscal month and year, period count,
 * rollover dates, an optional Guid and a read-only IsNew flag.
 */
using VALNEVIK.Huxley.API.Core;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IIntAccountingProperties : IAccountingProperties, IRowVersion
    {
        DateTime ConvertDate { get; set; }

        int LastFiscalMonth { get; set; }

        int CurrentFiscalYear { get; set; }

        int NumberPeriods { get; set; }

        bool IsNew { get; }

        DateTime? LastRolloverDate { get; set; }

        DateTime? RolloverReversalDate { get; set; }

        Guid? UID { get; set; }
    }
}

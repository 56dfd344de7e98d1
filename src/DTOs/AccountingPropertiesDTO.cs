/*
 * Serializable data carrier for a company's fiscal settings: current fiscal year, last fiscal
 * month, period count and rollover dates, plus the start of the financial year derived from two of
 * them.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.BusinessLayer.API;

namespace VALNEVIK.Huxley.BusinessLayer.DTOs
{
    [Serializable]
    public class AccountingPropertiesDTO : IIntAccountingProperties
    {
        public DateTime ConvertDate { get; set; }
        /// <summary>
        /// Not stored: recomputed from CurrentFiscalYear and LastFiscalMonth on every read, so
        /// setting either changes it.
        /// </summary>
        public DateTime StartOfFinancialYear => DateUtility.GetStartOfFinancialYear(CurrentFiscalYear, LastFiscalMonth);
        public int LastFiscalMonth { get; set; }
        public int CurrentFiscalYear { get; set; }
        public int NumberPeriods { get; set; }
        public bool IsNew { get; set; }
        public DateTime? LastRolloverDate { get; set; }
        public DateTime? RolloverReversalDate { get; set; }
        public Guid? UID { get; set; }
        public byte[] ChangeCtr { get; set; }
    }
}

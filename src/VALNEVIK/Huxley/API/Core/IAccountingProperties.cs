/*
 * The company's fiscal calendar settings: conversion date, last fiscal month, current year, number
 * of periods, optional rollover and reversal dates, and a read-only financial year start.
 */
using System;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IAccountingProperties
    {
        DateTime ConvertDate { get; set; }
        int LastFiscalMonth { get; set; }
        int CurrentFiscalYear { get; set; }
        int NumberPeriods { get; set; }
        DateTime? LastRolloverDate { get; set; }
        DateTime? RolloverReversalDate { get; set; }
        DateTime StartOfFinancialYear { get; }
    }
}

/*
 * Corrects cent-level rounding gaps after foreign-currency amounts are converted to local amounts.
 * When the details carry both a currency id and an exchange rate, every line's Amount is
 * recomputed as AmountForeign divided by the rate. The local total is then compared with the
 * rounded conversion of the foreign total, and the gap is pushed into the lines one cent at a
 * time. Tax is handled the same way. The first component of each taxable line's tax transaction is
 * recomputed, then nudged twice: once to match the converted tax alone, and once to match
 * converted lines plus tax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    public static class DistributeRemainderHelper
    {
        public static void DistributeRemainders(IEnumerable<IAmountsLine> lineList, IForeignCurrencyDetails foreignCurrencyDetails)
        {
            // Without both a currency id and a rate there is nothing to reconcile, and the lines
            // are not modified.
            if (!foreignCurrencyDetails.ForeignCurrencyId.HasValue
                || !foreignCurrencyDetails.CurrencyExchangeRate.HasValue)
            {
                return;
            }

            // The sequence is read once into a list because the passes below index into it and
            // enumerate it several times. Empty input stops here.
            var financialLines = lineList.ToList();
            if (!financialLines.Any())
                return;

            // The rate is known to have a value after the check above, so the fallback of 1 is not
            // reached.
            var exchangeRate = foreignCurrencyDetails.CurrencyExchangeRate ?? 1;

            // Event lines go first because the tax pass sums the line Amounts as they stand after
            // this adjustment.
            DistributeRemaindersForEventLines(financialLines, exchangeRate);
            DistributeRemaindersForTaxTransactions(financialLines, exchangeRate);
        }

        private static void DistributeRemaindersForEventLines(IList<IAmountsLine> financialLines, decimal currencyExchangeRate)
        {
            // Each line is first rebuilt from its foreign amount, replacing any earlier local
            // Amount, so the gap measured next comes only from per-line rounding.
            RecalculateLineAmountFromAmountForeign(financialLines, currencyExchangeRate);

            // Calculate discrepancies between AmountForeign received and sum up of Amount in line items (converted back from AmountForeign)
            var totalForeign = financialLines.Sum(a => a.AmountForeign ?? 0);
            var total = financialLines.Sum(a => a.Amount.Value);

            // Example: three lines of 1.00 foreign at rate 3 are each rounded to 0.33, summing to
            // 0.99, while 3.00 / 3 rounds to 1.00. The gap of 0.01 goes to the first line, which
            // becomes 0.34.
            var amountToDistribute = decimal.Round(totalForeign / currencyExchangeRate, 2, MidpointRounding.AwayFromZero) - total;

            AllocateDistribution(
                (index, roundingOffsetToApply) => financialLines.ElementAt(index).Amount.Value += roundingOffsetToApply,
                                                                           financialLines.Count,
                                                                           amountToDistribute);
        }

        private static void DistributeRemaindersForTaxTransactions(IList<IAmountsLine> financialLines, decimal currencyExchangeRate)
        {
            var taxableLines = financialLines.OfType<ITaxableLine>().ToList();

            if (!taxableLines.Any())
                return;

            // Only the first component of each tax transaction takes part, and only where it has a
            // non-null Amount. Other components, and lines without a tax transaction, are left as
            // they are.
            var taxTransactionComponents =
                (from taxableLine in taxableLines
                 where taxableLine.TaxTransaction != null && taxableLine.TaxTransaction.Component.Any()
                       && taxableLine.TaxTransaction.Component.First().Amount != null
                 select taxableLine.TaxTransaction.Component.FirstOrDefault()).ToList();

            if (!taxTransactionComponents.Any())
                return;

            // These totals cover every taxable line, including lines whose tax was filtered out
            // above, and are read before the components change.
            var totalForeign = taxableLines.Sum(a => a.AmountForeign ?? 0);
            var total = taxableLines.Sum(a => a.Amount.Value);

            RecalculateLineAmountFromAmountForeignForTaxTransaction(taxTransactionComponents, currencyExchangeRate);

            // First pass: makes the summed component Amounts equal the rounded conversion of the
            // summed component foreign amounts.
            CalculateAmountToDistribute(taxTransactionComponents,
                (index, roundingOffsetToApply) => taxTransactionComponents.ElementAt(index).Amount.Value += roundingOffsetToApply,
                                        (taxAmount, taxAmountForeign) => decimal.Round(taxAmountForeign / currencyExchangeRate, 2, MidpointRounding.AwayFromZero) - taxAmount);
            // Second pass, run on the amounts left by the first, for the lines plus tax as one
            // total. Example at rate 3: a line of 1.00 foreign is rounded to 0.33, and tax of 1.00
            // foreign is also 0.33. But 2.00 / 3 rounds to 0.67 against 0.66 locally, so the
            // component becomes 0.34.
            CalculateAmountToDistribute(taxTransactionComponents,
                (index, roundingOffsetToApply) => taxTransactionComponents.ElementAt(index).Amount.Value += roundingOffsetToApply,
                                        (taxAmount, taxAmountForeign) =>
                                            {
                                                var totalConverted = decimal.Round(((totalForeign + taxAmountForeign) / currencyExchangeRate), 2,
                                                                                   MidpointRounding.AwayFromZero);
                                                var totalInOriginal = total + taxAmount;

                                                return totalConverted - totalInOriginal;
                                            });
        }

        /// <summary>
        /// Sums the foreign and local amounts over the selected components and asks the supplied
        /// function for the cent gap from those two totals. The gap is then spread across the
        /// components in list order.
        /// </summary>
        private static void CalculateAmountToDistribute(IList<ITaxTransactionComponent> taxTransactionComponents,
            Action<int, decimal> allocateToTaxTransactionsAction, Func<decimal, decimal, decimal> calculationFunc)
        {
            var taxAmountForeign = taxTransactionComponents.Sum(a => a.AmountForeign);
            var taxAmount = taxTransactionComponents.Sum(a => a.Amount.Value);

            var amountToDistribute = calculationFunc.Invoke(taxAmount, taxAmountForeign);

            AllocateDistribution(allocateToTaxTransactionsAction, taxTransactionComponents.Count, amountToDistribute);
        }

        private static void AllocateDistribution(Action<int, decimal> allocateAction, int lineCount, decimal amountToDistribute)
        {
            // The gap is corrected only when it fits in one cent per line. With 4 lines a gap of
            // 0.04 is spread, while a gap of 0.05 (5 > 4) is left entirely unchanged.
            if (amountToDistribute == default(decimal)
                || Math.Abs(amountToDistribute)*100 > lineCount)
                return;

            var roundingOffsetToApply = RoundingOffset;

            // A negative gap means the local amounts are too high, so each step subtracts a cent
            // instead of adding one.
            if (amountToDistribute < default(decimal))
            {
                roundingOffsetToApply = -roundingOffsetToApply;
            }

            // Cents go to the earliest entries, one each, and the loop stops once the remaining
            // gap reaches zero. For example, a gap of -0.02 over 5 lines lowers only entries 0 and
            // 1.
            for (var i = 0; i < lineCount && amountToDistribute != default(decimal); i++)
            {
                allocateAction.Invoke(i, roundingOffsetToApply);
                amountToDistribute -= roundingOffsetToApply;
            }
        }

        private static void RecalculateLineAmountFromAmountForeign(IList<IAmountsLine> financialLines, decimal currencyExchangeRate)
        {
            foreach (var financialLine in financialLines)
            {
                // A missing foreign amount counts as zero, so that line's Amount becomes 0.
                financialLine.Amount.Value = RoundingUtility.Round((financialLine.AmountForeign ?? 0) / currencyExchangeRate, 2);
            }
        }

        private static void RecalculateLineAmountFromAmountForeignForTaxTransaction(IList<ITaxTransactionComponent> taxLineComponents, decimal currencyExchangeRate)
        {
            foreach (var taxLineComponent in taxLineComponents)
            {
                // Components without an Amount object cannot be written and are skipped.
                if (taxLineComponent.Amount == null)
                    continue;
                taxLineComponent.Amount.Value = RoundingUtility.Round(taxLineComponent.AmountForeign / currencyExchangeRate, 2);
            }
        }

        /// <summary>
        /// One cent per adjustment step, which also sets the cap in AllocateDistribution, where the
        /// gap in hundredths is compared with the line count.
        /// </summary>
        private static readonly decimal RoundingOffset = 0.01m;
    }
}

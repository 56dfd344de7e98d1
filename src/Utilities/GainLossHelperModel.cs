/*
 * Carries the figures for a currency gain or loss calculation as plain settable properties.
 */
using System.CodeDom.Compiler;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
	internal class GainLossHelperModel
	{
		public decimal TransactionAmountForeign { get; set; }

		public decimal EventAmountForeign { get; set; }

		public decimal OriginalTransactionAmount { get; set; }

		public decimal OriginalTransactionExchangeRate { get; set; }

		public decimal ActualTransactionAmount { get; set; }

		public decimal PaidToDate { get; set; }

		public decimal PaidToDateForeign { get; set; }

		public GainLossHelperModel(
			decimal transactionAmountForeign, 
			decimal eventAmountForeign, 
			decimal originalTransactionAmount, 
			decimal originalTransactionExchangeRate,
			decimal actualTransactionAmount,
			decimal paidToDate,
			decimal paidToDateForeign)
		{
			// Every amount is stored as its absolute value, so -150 and 150 give the same model;
			// the exchange rate alone keeps its sign, and values set later through the properties
			// are not normalised.
			this.OriginalTransactionAmount = System.Math.Abs(originalTransactionAmount);
			this.TransactionAmountForeign = System.Math.Abs(transactionAmountForeign);
			this.EventAmountForeign = System.Math.Abs(eventAmountForeign);
			this.ActualTransactionAmount = System.Math.Abs(actualTransactionAmount);
			this.OriginalTransactionExchangeRate = originalTransactionExchangeRate;
			this.PaidToDate = System.Math.Abs(paidToDate);
			this.PaidToDateForeign = System.Math.Abs(paidToDateForeign);
		}
	}
}

using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
	/// <summary>
	/// Implemented by business events that can hold details of an electronic payment.
	/// </summary>
	public interface ISAPIBusinessEventHasPaymentDetails
	{
		/// <summary>
		/// The key of the payment details; null when the event has none.
		/// </summary>
		int? PaymentDetailsId { get; }

		/// <summary>
		/// Details of electronic payment to be done via bpay or direct entry
		/// </summary>
		PaymentDetails PaymentDetails { get; set; }

	}
}

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    using Huxley.API.Entities;
    using Huxley.API.Entities.Lines;

	/// <summary>
	/// A finance line with amounts that also carries the tax worked out for it.
	/// </summary>
	public interface ITaxableLine : IFinanceLine, IAmountsLine
	{
        /// <summary>
        /// Gets or sets the tax transaction for this line
        /// </summary>
        ITaxTransaction TaxTransaction { get; set; }
	}
}

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    using Huxley.API.Core;

    /// <summary>
    /// The Transaction Line interface used for SubTotal functions
    /// </summary>
	public interface ISubTotalLine : IDescriptionLine
	{
        /// <summary>
        /// Gets the sub total amount for this transaction line
        /// </summary>
        IAmount SubTotal { get; }


        /// <summary>
        /// Gets the Foreign sub total amount for this transaction line
        /// </summary>
        decimal SubTotalForeign { get; }
	}
}

/*
 * Creates bank feed journal lines and registers no type pairing. Duplication is left to the base
 * aggregate factory.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class BankFeedJournalLineFactory : AggregateFactory<ISAPIBankFeedJournalLine, BankFeedJournalLine>, IBankFeedJournalLineFactory
	{
		#region Constructor

		public BankFeedJournalLineFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile)
		{}

		#endregion // Constructor

		/// <summary>
		/// Only forwards to the base implementation, so copying works exactly as it does in
		/// AggregateFactory.
		/// </summary>
		public override ISAPIBankFeedJournalLine DuplicateItem(ISAPIBankFeedJournalLine other)
		{
            return base.DuplicateItem(other);
		}

	    /// <summary>
	    /// Returns a new line from the parameterless constructor and does not call the base
	    /// GetNewItem.
	    /// </summary>
	    public ISAPIBankFeedJournalLine GetNewLine()
	    {
	        return new BankFeedJournalLine();
	    }
	}
}

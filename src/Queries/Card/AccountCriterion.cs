using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Account Criterion - Filters the cards by the Income Account Id from Card Selling Details
    ///                     and the Expense Account Id from the Card Buying Details
    /// </summary>
    public class AccountCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// Either side alone includes the card. A card whose only matching id is on the supplier
        /// buying details is still returned.
        /// </summary>
        public AccountCriterion(int id)
        {
            // Find any Cards that have associated customer selling details or supplier buying details that have the income or expense account id.
            _expression = c => c.CustomerSellingDetails.Any(csd => csd.IncomeAccountId == id) || c.SupplierBuyingDetails.Any(sbd => sbd.ExpenseAccountId == id);
        }

    }
}

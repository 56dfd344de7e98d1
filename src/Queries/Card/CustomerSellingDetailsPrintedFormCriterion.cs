using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Card Printed Form Criterion.  Filtering <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.Card"/>s by <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.CustomerSellingDetails"/> PrintedForm.
    /// </summary> 
    public class CustomerSellingDetailsPrintedFormCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// Customer Selling Details Printed Form Criterion Constructor
        /// </summary>
        /// <param name="formName"></param>
        public CustomerSellingDetailsPrintedFormCriterion(string formName)
        {
            // Compares by exact equality on PrintedForm. A card with several selling details
            // matches if any one of them carries the form name, and a card with no selling details
            // never matches.
            _expression = c => c.CustomerSellingDetails.Any(detail => detail.PrintedForm == formName);
        }
    }
      
}

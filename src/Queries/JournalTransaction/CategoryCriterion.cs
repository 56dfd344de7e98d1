/*
 * Builds a filter that matches journal transactions by the category of their business event,
 * comparing the category's record ID with the requested ID.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JournalTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JournalTransaction
{
    public class CategoryCriterion : InvocationCriterion<BusinessLayer.Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public CategoryCriterion(int categoryId)
        {
            BuildExpression(categoryId);
        }

        public CategoryCriterion(ICategory category)
        {
            if (category != null)
            {
                BuildExpression(category.Id);
            }
            else
            {
                // Without a category, the filter keeps every transaction whose event has any
                // category set.
                _expression = jt => jt.BusinessEvent.Category != null;
            }
        }

        private void BuildExpression(int categoryId)
        {
            _expression = jt => jt.BusinessEvent.Category.RecordID == categoryId;
        }
    }
}

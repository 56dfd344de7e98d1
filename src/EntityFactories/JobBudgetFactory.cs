/*
 * Supplies job budget entities through the generic aggregate factory, with no type registration of
 * its own.
 */
using VALNEVIK.Huxley.Services.API.Entities;

using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class JobBudgetFactory : AggregateFactory<ISAPIJobBudget, JobBudget>, IJobBudgetFactory
    {
        public JobBudgetFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Overrides the base so a new budget is a plain default-constructed JobBudget with nothing
        /// set here.
        /// </summary>
        public override ISAPIJobBudget GetNewItem()
        {
            return new JobBudget() as ISAPIJobBudget;
        }
    }
}

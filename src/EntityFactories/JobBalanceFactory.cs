/*
 * Creates job balance entities keyed by job and account. It registers the public job balance
 * interface once, the first time the factory type is used.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class JobBalanceFactory : AggregateFactory<ISAPIJobBalance, JobBalance>, IJobBalanceFactory
	{
		static JobBalanceFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IJobBalance), typeof(JobBalance));
		}

		#region Constructor

		public JobBalanceFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

	    /// <summary>
	    /// Passes the job and then the account to the JobBalance constructor; both are int, so
	    /// swapped arguments compile without error.
	    /// </summary>
	    public ISAPIJobBalance GetNewItem(int jobId, int accountId)
	    {
	        return new JobBalance(jobId, accountId);
	    }
	}
}

/*
 * Creates job register entities for a job, account, year and month. It registers the public job
 * register interface the first time this factory type is used.
 */
using System;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using API = VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class JobRegisterFactory : AggregateFactory<ISAPIJobRegister, JobRegister>, IJobRegisterFactory
	{
		static JobRegisterFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IJobRegister), typeof(JobRegister));
		}

		#region Constructor

		public JobRegisterFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

        public override ISAPIJobRegister DuplicateItem(ISAPIJobRegister original)
        {
            throw new NotImplementedException("JobRegister.DuplicateItem not implemented");
        }

	    /// <summary>
	    /// All four keys go straight to the JobRegister constructor in the order job, account,
	    /// year, month. Nothing here checks that the month lies between 1 and 12 or that the
	    /// identifiers are positive.
	    /// </summary>
	    public ISAPIJobRegister GetNewItem(int jobId, int accountId, int year, int month)
	    {
	        return new JobRegister(jobId, accountId, year, month);
	    }
	}
}

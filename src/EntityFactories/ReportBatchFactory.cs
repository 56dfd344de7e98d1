/*
 * Creates report batches and their lines, and registers both the batch and the batch line
 * interfaces once. Batches come from inherited creation; lines come from a method of their own.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;
using API = VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class ReportBatchFactory : AggregateFactory<ISAPIReportBatch, ReportBatch>, IReportBatchFactory
	{
		static ReportBatchFactory()
		{
			// Both pairs are registered in one static constructor, so they are in place before the
			// first factory instance is made.
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IReportBatch), typeof(ReportBatch));
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IReportBatchLine), typeof(ReportBatchLine));
		}

		#region Constructor

		public ReportBatchFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor


        /// <summary>
        /// Returns a new line that is not yet attached to any batch; the caller must add it to one.
        /// </summary>
        public Huxley.API.Entities.IReportBatchLine GetNewReportBatchLine()
        {
            return new ReportBatchLine();
        }
	}
}

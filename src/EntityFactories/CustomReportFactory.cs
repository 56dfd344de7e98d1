/*
 * Creates custom report entities. It registers the public custom report interface once per type
 * and overrides parameterless creation.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CustomReportFactory : AggregateFactory<ISAPICustomReport, CustomReport>, ICustomReportFactory
	{
		static CustomReportFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.ICustomReport), typeof(CustomReport));
		}

		#region Constructor

		public CustomReportFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile)
		{
		}

		#endregion // Constructor

        /// <summary>
        /// Returns a report from its parameterless constructor without calling base.GetNewItem, so
        /// the base creation code is not run for reports.
        /// </summary>
        public override ISAPICustomReport GetNewItem()
        {
            return new CustomReport();
        }
	}
}

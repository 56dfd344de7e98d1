/*
 * Creates licence entities with no type pairing registered, and overrides parameterless creation
 * to return a new Licence.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class LicenceFactory : AggregateFactory<ISAPILicence, Licence>, ILicenceFactory
	{
		#region Constructor

		public LicenceFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile)
		{
		}

		#endregion // Constructor

        /// <summary>
        /// Constructs Licence directly and does not call base.GetNewItem, so no base creation code
        /// runs.
        /// </summary>
        public override ISAPILicence GetNewItem()
        {
            return new Licence();
        }
	}
}

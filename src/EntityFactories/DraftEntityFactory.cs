/*
 * Builds DraftEntity objects via the AggregateFactory base; the static constructor registers
 * DraftEntity as the type behind IDraftEntity, running once before the first instance or static
 * member of this factory is used.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
	/// The factory providing <seealso cref="DraftEntity"/>.
    /// </summary>
	internal class DraftEntityFactory : AggregateFactory<ISAPIDraftEntity, DraftEntity>, IDraftEntityFactory
    {
        static DraftEntityFactory()
        {
            RegisterType(typeof(IDraftEntity), typeof(DraftEntity));
        }

		public DraftEntityFactory(IProductProfile prof)
            : base(prof)
        {

        }
	}
}

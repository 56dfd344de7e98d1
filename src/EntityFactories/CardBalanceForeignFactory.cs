/*
 * Produces foreign card balance entities entirely through the inherited aggregate factory. It
 * registers the ISAPI interface with CardBalanceForeign the first time the factory type is used.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CardBalanceForeignFactory : AggregateFactory<ISAPICardBalanceForeign, CardBalanceForeign>, ICardBalanceForeignFactory
	{
		/// <summary>
		/// Static constructors run once, so building more factory instances does not repeat the
		/// registration.
		/// </summary>
		static CardBalanceForeignFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(ISAPICardBalanceForeign), typeof(CardBalanceForeign));
		}

		#region Constructor

		public CardBalanceForeignFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor
	}
}

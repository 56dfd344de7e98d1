/*
 * Produces card balance and history entities using only inherited aggregate factory behaviour,
 * after registering the interface against its concrete class once for this type.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CardBalanceAndHistoryFactory : AggregateFactory<ISAPICardBalanceAndHistory, CardBalanceAndHistory>, ICardBalanceAndHistoryFactory
	{
		/// <summary>
		/// Unlike several sibling factories, this one registers the ISAPI interface rather than the
		/// public API interface.
		/// </summary>
		static CardBalanceAndHistoryFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(ISAPICardBalanceAndHistory), typeof(CardBalanceAndHistory));
		}

		#region Constructor

		public CardBalanceAndHistoryFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor
	}
}

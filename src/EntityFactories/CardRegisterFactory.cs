/*
 * Creates card register entities and registers two pairings once: the card register and the
 * decimal register value object. It overrides parameterless creation to call the CardRegister
 * constructor directly, and adds an overload keyed by card, year and calendar month.
 */
using System;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using API = VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CardRegisterFactory : AggregateFactory<ISAPICardRegister, CardRegister>, ICardRegisterFactory
	{
		static CardRegisterFactory()
		{
			// Two pairs are registered: the public card register interface with CardRegister, and
			// the decimal register interface with its value object type.
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.ICardRegister), typeof(CardRegister));
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.ValueObjects.IDecimalRegister), typeof(DecimalRegisterVO));
		}

		#region Constructor

		public CardRegisterFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

        /// <summary>
        /// Builds the register from its parameterless constructor and does not call
        /// base.GetNewItem.
        /// </summary>
        public override ISAPICardRegister GetNewItem()
        {
            return new CardRegister();
        }

        public override ISAPICardRegister DuplicateItem(ISAPICardRegister original)
        {
            throw new NotImplementedException("CardRegister.DuplicateItem not implemented");
        }

	    /// <summary>
	    /// Here the month is the MonthsOfYear enum, while the account, category and job register
	    /// factories take the month as an int.
	    /// </summary>
	    public ISAPICardRegister GetNewItem(int cardId, int year, Huxley.API.Enums.MonthsOfYear month)
	    {
	        return new CardRegister(cardId, year, month);
	    }
	}
}

using System;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	/// <summary>
	/// Factory for monthly item registers; a register can only be created with an item, year and
	/// month.
	/// </summary>
	internal class ItemRegisterFactory : AggregateFactory<ISAPIItemRegister, ItemRegister>, IItemRegisterFactory
	{
		static ItemRegisterFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IItemRegister), typeof(ItemRegister));
		}

        #region Constructor

        public ItemRegisterFactory(Huxley.API.Configuration.IProductProfile profile)
            : base(profile)
        {
        }

        #endregion Constructor
        /// <summary>
        /// The parameterless override always throws, so callers must use the keyed overload.
        /// </summary>
        public override ISAPIItemRegister GetNewItem()
        {
            // if we do not have the ItemID and Year and Month values, we should not construct one
            // because they will be zero-valued, which will be failed when persisting
            // throw a NotSupportedException so nobody would accidentally create one
            throw new NotSupportedException("This method is not supported by this factory.");
        }

	    /// <summary>
	    /// The values are set through an object initializer; none is range checked, so a zero still
	    /// gets through.
	    /// </summary>
	    public ISAPIItemRegister GetNewItem(int itemId, int year, int month)
	    {
	        return new ItemRegister { ItemId = itemId, Year = year, Month = month};
	    }
    }
}

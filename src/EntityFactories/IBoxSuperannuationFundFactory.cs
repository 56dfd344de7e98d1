/*
 * Creates and copies fund entities from the payroll entity namespace. New funds start active, and
 * copies come from the entity's own cloning interface rather than the base aggregate factory.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using SDL = VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class IBoxSuperannuationFundFactory : AggregateFactory<ISAPIIBoxSuperannuationFund, IBoxSuperannuationFund>, IIBoxSuperannuationFundFactory
    {
        static IBoxSuperannuationFundFactory()
        {
            // Registers the ISAPI interface with the fully qualified entity class once, before the
            // first instance is made.
            AggregateFactoryBase.RegisterType(typeof(ISAPIIBoxSuperannuationFund), typeof(BusinessLayer.Entities.IBoxSuperannuationFund));
        }

        #region Constructor

        public IBoxSuperannuationFundFactory(Huxley.API.Configuration.IProductProfile profile)
            : base(profile)
        {
        }

        #endregion // Constructor

        /// <summary>
        /// Sets IsActive to true in an object initializer, so every fund made this way starts
        /// active.
        /// </summary>
        public override ISAPIIBoxSuperannuationFund GetNewItem()
        {
            return new IBoxSuperannuationFund
                       {IsActive = true};
        }

        /// <summary>
        /// The cast throws InvalidCastException if original does not implement ICloneable of this
        /// interface. A null original passes the cast and then throws NullReferenceException on
        /// Clone.
        /// </summary>
        public override ISAPIIBoxSuperannuationFund DuplicateItem(ISAPIIBoxSuperannuationFund original)
        {
            return ((ICloneable<ISAPIIBoxSuperannuationFund>)original).Clone();
        }
    }
}

/*
 * Creates unit of measure entities using only inherited AggregateFactory behaviour, adding only a
 * registration of the public interface with UnitOfMeasure, done once for this type.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class UnitOfMeasureFactory : AggregateFactory<ISAPIUnitOfMeasure, UnitOfMeasure>, IUnitOfMeasureFactory
	{
		/// <summary>
		/// Runs before the first instance is constructed, so the pairing is in place before any
		/// factory method is called.
		/// </summary>
		static UnitOfMeasureFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IUnitOfMeasure), typeof(UnitOfMeasure));
		}

		#region Constructor

		public UnitOfMeasureFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor
	}
}

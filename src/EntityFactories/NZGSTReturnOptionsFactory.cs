/*
 * Supplies GST return option objects through the inherited generic factory; the static constructor
 * registers the options interface against its concrete class before the factory type is first
 * used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;

using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;



namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class NZGSTReturnOptionsFactory : AggregateFactory<ISAPINZGSTReturnOptions, NZGSTReturnOptions>,
		INZGSTReturnOptionsFactory
	{
		static NZGSTReturnOptionsFactory()
		{
			// The registration runs once for the type, ahead of any factory instance being built.
			RegisterType(typeof(INZGSTReturnOptions), typeof(NZGSTReturnOptions));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NZGSTReturnOptionsFactory"/> class.
		/// </summary>
		/// <param name="profile">The profile.</param>
		public NZGSTReturnOptionsFactory(IProductProfile profile)
			: base(profile)
		{
		}
	}
}

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;

using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;



namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	/// <summary>
	/// Factory for BAS link options; the concrete record's name differs in casing from the
	/// interface.
	/// </summary>
	internal class BASLinkOptionsFactory : AggregateFactory<ISAPIBASLinkOptions, BaslinkOptions>,
		IBASLinkOptionsFactory
	{
		static BASLinkOptionsFactory()
		{
			RegisterType(typeof(IBASLinkOptions), typeof(BaslinkOptions));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BASLinkOptionsFactory"/> class.
		/// </summary>
		/// <param name="profile">The profile.</param>
		public BASLinkOptionsFactory(IProductProfile profile)
			: base(profile)
		{
		}
	}
}

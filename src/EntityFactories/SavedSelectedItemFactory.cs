/*
 * Creates saved selected items through the inherited generic factory, overriding GetNewItem to
 * construct the concrete entity directly.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class SavedSelectedItemFactory : AggregateFactory<ISAPISavedSelectedItem, SavedSelectedItem>,
	ISavedSelectedItemFactory
	{
		#region Construction

		public SavedSelectedItemFactory(IProductProfile profile)
			: base(profile)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// The item is built with its parameterless constructor, giving each caller a separate new
		/// instance.
		/// </summary>
		public override ISAPISavedSelectedItem GetNewItem()
		{
			return new SavedSelectedItem();
		}

		#endregion 
	}
}

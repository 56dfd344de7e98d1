/*
 * Creates custom form entities. It registers the public custom form interface once and overrides
 * parameterless creation to return a new CustomForm directly.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CustomFormFactory : AggregateFactory<ISAPICustomForm, CustomForm>, ICustomFormFactory
	{
		static CustomFormFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.ICustomForm), typeof(CustomForm));
		}

		#region Constructor

		public CustomFormFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

	    /// <summary>
	    /// Calls the CustomForm constructor directly and does not call base.GetNewItem.
	    /// </summary>
	    public override ISAPICustomForm GetNewItem()
	    {
	        return new CustomForm();
	    }
	}
}

using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Context;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
 
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity for a scheduled action that prompts a user to create a sale order from a template. It
	/// differs from its base class only in the action type code and the template mapping.
	/// </summary>
	[Serializable]
	public class PromptUserToCreateSaleOrderFromTemplateAction : CreateSaleOrderFromTemplateAction, VALNEVIK.Huxley.Services.API.Entities.ISAPIPromptUserToCreateSaleOrderFromTemplateAction
	{
		public PromptUserToCreateSaleOrderFromTemplateAction() : base()
		{
			// This runs after the base constructor, so the prompt-specific code replaces any type
			// code the base set. Every other constructor chains here, so every instance carries
			// this code.
			_Type = (int)ActionType.PromptUserToCreateSaleOrderFromTemplateAction;
		}
	
		/// <summary>
		/// Creates a new instance of the PromptUserToCreateSaleOrderFromTemplateAction Class
		/// </summary>
		/// <param name="lazyLoader">A reference to the lazy loading enabler object.</param>
		/// <param name="loadInvoker">A reference to the load invoker object</param>		
		public PromptUserToCreateSaleOrderFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// The lazy-loading references are stored only after this() has set the type code.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

        /// <summary>
        /// The generic TemplateId reads and writes SaleOrderTemplateId, so both names refer to one
        /// stored value. Setting either one changes the other.
        /// </summary>
        public override int TemplateId
        {
            get { return SaleOrderTemplateId; }
            set { SaleOrderTemplateId = value; }
        }

        #region Clone Methods
        // Clone logic referenced by copy constructor
        /// <summary>
        /// Method which is called by the Clone() methods, to pass all values to the cloned object. If your object is abstract, be sure to make this method protected.
        /// </summary>
        /// <param name="source"></param>
        protected PromptUserToCreateSaleOrderFromTemplateAction(PromptUserToCreateSaleOrderFromTemplateAction source) : this()
        {
            // this() runs first and sets the type code, then CopyEntity copies the source's values
            // onto the new object.
            CopyEntity(source);
        }

		/// <summary>
		/// Clones the instance of this class
		/// </summary>
		/// <returns>Returns a new instance of this Entity (Type = PromptUserToCreateSaleOrderFromTemplateActionEntity)</returns>
		public ISAPIPromptUserToCreateSaleOrderFromTemplateAction Clone()
		{
			// The clone has the same concrete type as this entity, so the copy constructor above
			// applies.
			return new PromptUserToCreateSaleOrderFromTemplateAction(this);
		}

        #endregion

        [NonSerialized]
		public static int PromptUserToCreateSaleOrderFromTemplateAction_TypeId = 2;
	}
}

/*
 * Ties the purchase-quote-from-template action to the generic action manager and exposes it
 * through its manager interface. All behaviour comes from the base class.
 */
using System.Data.Common;
using System.Linq.Expressions;

using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class CreatePurchaseQuoteFromTemplateActionManager : Huxley.BusinessLayer.Entities.ActionManager<ISAPICreatePurchaseQuoteFromTemplateAction, CreatePurchaseQuoteFromTemplateAction>, VALNEVIK.Huxley.BusinessLayer.API.Managers.ICreatePurchaseQuoteFromTemplateActionManager
	{ 
        /// <summary>
        /// Adds no setup of its own. It only hands the unit of work to the base constructor.
        /// </summary>
        public CreatePurchaseQuoteFromTemplateActionManager(IUnitOfWork dc) : base(dc)
        {
        }
	}  
}

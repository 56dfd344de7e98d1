/*
 * Ties the sale-quote-from-template action to the generic action manager and exposes it through
 * its manager interface. All behaviour comes from the base class.
 */
using System.Data.Common;
using System.Linq.Expressions;

using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class CreateSaleQuoteFromTemplateActionManager : Huxley.BusinessLayer.Entities.ActionManager<ISAPICreateSaleQuoteFromTemplateAction, CreateSaleQuoteFromTemplateAction>, VALNEVIK.Huxley.BusinessLayer.API.Managers.ICreateSaleQuoteFromTemplateActionManager
	{ 
        /// <summary>
        /// Adds no setup of its own. It only hands the unit of work to the base constructor.
        /// </summary>
        public CreateSaleQuoteFromTemplateActionManager(IUnitOfWork dc) : base(dc)
        {
        }
	}  
}

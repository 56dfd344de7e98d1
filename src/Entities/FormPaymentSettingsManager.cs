using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// All behaviour comes from BusinessObjectManager, typed to the FormPaymentSettings entity and
    /// its ISAPIFormPaymentSettings interface.
    /// </summary>
    public class FormPaymentSettingsManager:BusinessObjectManager<ISAPIFormPaymentSettings,FormPaymentSettings>, IFormPaymentSettingsManager
    {
        /// <summary>
        /// Constructor that sets UOW for use in the business object manager.
        /// </summary>
        /// <param name="dataContext"></param>
        public FormPaymentSettingsManager(IUnitOfWork dataContext):base(dataContext)
        {
        }
    } 
}

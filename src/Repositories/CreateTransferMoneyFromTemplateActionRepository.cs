/*
 * Repository for ISAPICreateTransferMoneyFromTemplateAction items that adds nothing to
 * ActionRepository; its internal constructor passes the product profile to the base, so instances
 * are created inside this assembly.
 */
#region Using Directives

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class CreateTransferMoneyFromTemplateActionRepository : ActionRepository<ISAPICreateTransferMoneyFromTemplateAction>,
        ICreateTransferMoneyFromTemplateActionRepository
    {
        #region Constructors
        internal CreateTransferMoneyFromTemplateActionRepository(IProductProfile profile)
            : base(profile) { }
        #endregion
    }
}

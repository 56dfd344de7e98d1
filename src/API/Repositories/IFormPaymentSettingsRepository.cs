/*
 * Declares the repository for form payment settings. Its one extra member returns the
 * IFormPaymentSettings view through a unit of work.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Forms;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IFormPaymentSettingsRepository : IRepository<ISAPIFormPaymentSettings>, IRepositoryBase
	{
		IFormPaymentSettings GetFormPaymentSettings(IUnitOfWork uow);
	}
}

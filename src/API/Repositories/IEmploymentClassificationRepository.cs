/*
 * Declares the repository contract for employment classifications, adding a lookup of one
 * classification by name within a data session.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IEmploymentClassificationRepository : IRepository<ISAPIEmploymentClassification>, IRepositoryBase
	{
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEmploymentClassification GetEmploymentClassificationByName(IDataSession dataSession, string classificationName);
	}
}

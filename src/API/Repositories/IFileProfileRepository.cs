/*
 * Reads the company file profile and creates the company file key data, both through the unit of
 * work passed in.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IFileProfileRepository
	{
		ISAPIFileProfile GetCompanyFileProfile(IUnitOfWork dc);

		void CreateCompanyFileKeyData(IUnitOfWork dc);
	}
}

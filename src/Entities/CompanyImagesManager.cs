/*
 * Binds the CompanyImages entity to ICompanyImagesManager through BusinessObjectManager, keyed by
 * ISAPICompanyImages. It adds no members of its own: all behaviour comes from the base, which
 * receives the unit of work passed to the constructor.
 */
using System.Drawing.Imaging;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.VersionIndependent.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.BusinessLayer.Helpers;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CompanyImagesManager : BusinessObjectManager<ISAPICompanyImages, CompanyImages>, ICompanyImagesManager
    {
        public CompanyImagesManager(IUnitOfWork uow)
            : base(uow)
        {
        }
    }
}

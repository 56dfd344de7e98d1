/*
 * Extends the internal company file with access to repositories, authorization, aggregate
 * factories, accounting properties, file key data, the file profile and an IoC container. Units of
 * work come from GetNewUnitOfWork or GetSummaryDataSession, and both take a read-only flag. The
 * login session can be set either from a session object or from a guid and a user name.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using System;
using VALNEVIK.Huxley.API.Security.Authorisation;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Services.API.Core
{
    public interface ISAPICompanyFile : IIntCompanyFile
    {
        IRepositoryFactory RepositoryFactory { get; }

        IAuthorizationManager AuthorizationManager { get; }

        IAggregateFactoryFactory AggregateFactoryFactory { get; }

        IUnitOfWork GetNewUnitOfWork(bool getReadOnly);

        /// <summary>
        /// Marked obsolete. GetNewUnitOfWork covers this case, because IUnitOfWork itself extends
        /// IDataSession.
        /// </summary>
        [Obsolete("To Be Removed - Use GetNewUnitOfWork instead")]
        IDataSession GetNewDataSession(bool getReadOnly);

        IUnitOfWork GetSummaryDataSession(bool getReadOnly);

        ISAPIAccountingPropertiesService AccountingPropertiesService { get; }

        /// <summary>
        /// The last rollover date is nullable, so it may be passed as absent, while the other three
        /// arguments are required.
        /// </summary>
        void UpdateAccountingProperties(DateTime convertDate, int lastFiscalMonth, int currentFiscalYear, DateTime? lastRolloverDate);

        void SetLoginSession(ILoginSession session);

        void SetLoginSession(Guid session, string username);

        ISAPIFileKeyData FileKeyData { get; }

        ISAPIFileProfile FileProfile { get; }

        /// <summary>
        /// This value is nullable, so a file may have no cloud data guid.
        /// </summary>
        Guid? CloudDataFileGuid { get; }
        
        IIocContainer Container { get; }

        UIAccessFlag UIAccessFlags { get;}

        /// <summary>
        /// This value is also nullable, so no user authentication id may be present.
        /// </summary>
        Guid? UserAuthenticationId
        {
            get;
        }
    }
}

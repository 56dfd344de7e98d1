using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.ApplicationServices.Container;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Security.Authorisation;
using VALNEVIK.Huxley.API.Security.Licensing;
using VALNEVIK.Huxley.API.Services.Core;
using VALNEVIK.Huxley.API.Services.CompanyFile;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.BusinessLayer.Framework.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Security.Authorisation;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Core.Configuration;
using VALNEVIK.Huxley.Core.Security;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.IdentityModel;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.ServiceModel.TokenCache;
using VALNEVIK.Huxley.Utilities.ServiceContext;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.VersionIndependent.Utilities;
using VALNEVIK.Huxley.VersionIndependent.Utilities.Logging;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	/// <summary>
	/// Represents a handle to a 'working' company file and the functions that can be done with it.
	/// </summary>
	/// <remarks>
	/// The client should ALWAYS call the Close() method when finished with the CompanyFile, when testing this will happen through the DataRoutines.RestoreDefaultDataSet Object.
	/// </remarks>
	public class CompanyFile : ISAPICompanyFile, IIntCompanyFile
	{
		private readonly IServiceFactoryManager _serviceFactoryManager;

		private IRepositoryFactory _repositoryFactory;
		private IAggregateFactoryFactory _aggregateFactoryFactory;
		private ILoginSession _loginSession;
		private IEntitlement[] _entitlements;

		private bool _disposed;
		private bool _isInitialised;
		private IBRVPolicy _brvPolicy;
		private ICulture _culture;
		private ISAPIConnection _connection;
		private IDefaultAccountSettingsService _defaultAccountSettingsService;
		private ISAPIAccountingPropertiesService _accountingPropertiesService;

		private IBackupManager _backupManager;
		private readonly ISAPIFileProfile _fileProfile;
		private readonly UIAccessFlag _uIAccessFlags;
		private readonly Guid? _userAuthenticationId;

		private readonly Guid _id = Guid.Empty;

		private ICompanyFileLicence _licence;

		private IProductProfile _productProfile;
		private string _companyFileUsername;
		private string _companyFilePassword;
		private Guid? _lookupSession;
		private string _lookupUser;
		private readonly IAuthorizationManager _authorizationManager = new AuthorizationManager();
		private IAuthenticationCache _authenticationCache;

		public ISAPIFileKeyData FileKeyData
		{
			get
			{
				if (_fileProfile == null || _fileProfile.FileKeyData == null)
				{
					throw new InvalidOperationException("No FileKeyData is available in this CompanyFile");
				}
				return _fileProfile.FileKeyData;
			}
		}

		public ISAPIFileProfile FileProfile
		{
			get
			{
				if (_fileProfile == null)
				{
					throw new InvalidOperationException("No FileProfile is available in this CompanyFile");
				}
				return _fileProfile;
			}
		}

		public UIAccessFlag UIAccessFlags
		{
			get { return _uIAccessFlags; }
		}

		public Guid? UserAuthenticationId
		{
			get { return _userAuthenticationId; }
		}

		/// <summary>
		/// Use to determine what creation file Id will be used to reference the legacy file caches.
		/// </summary>
		/// <remarks>
		/// This method attempts to return the same Id that would be attained via the
		/// SimplexRepository.GetCreationFileId() method - ie. the best possible Id to reference a legacy
		/// file cache with.
		///
		/// This method can only return meaningful (non-empty) GUIDs for on-disk file caches (ie. when
		/// the CompanyFile Connection is NetWorkModeConnection, CachedCloudFileProxyConnection).
		/// Otherwise Empty will be returned.
		/// </remarks>
		public Guid GetCreationFileId(int serviceLocatorPortNumber)
		{
			// Network mode is checked first, and it does not need a file profile. SQL Azure and
			// cloud proxy connections, or a missing profile, give Guid.Empty. Any other connection
			// gives FileKeyData.FileKeyId, which throws if the profile has no FileKeyData.
			if (_connection is NetworkModeConnection)
			{
				return Application.GetCreationFileId(this, LibraryPath, serviceLocatorPortNumber);
			}
			if (_fileProfile == null ||
				Connection is SqlAzureConnection ||
				Connection is CloudFileProxyConnection)
			{
				return Guid.Empty;
			}
			return FileKeyData.FileKeyId;
		}

		public CompanyFile(IApplication application, IConnection connection, IServiceContext serviceContext,
			ICompanyFileLicence licence, ISAPIFileProfile fileProfile, IAuthenticationCache authenticationCache = null, IServiceFactoryManager serviceFactoryManager = null,
			UIAccessFlag uIAccessFlag = UIAccessFlag.RequiresAuthentication, Guid? userAuthenticationId = null)
		{
			if (authenticationCache == null) authenticationCache = AuthenticationCache.Instance;
			_authenticationCache = authenticationCache;
			// If Open throws, Dispose is called so that a connection passed in (and possibly
			// already set on _connection) is cleaned up before the exception is rethrown. Fields
			// assigned after Open stay at their defaults in that case.
			try
			{
				ServiceContext = serviceContext;
				Application = application;
				// Open runs before _licence and _fileProfile are assigned, so Initialise and
				// anything it calls cannot rely on those fields yet. A connection that is not an
				// ISAPIConnection becomes null here, and Open throws ArgumentNullException for it.
				_id = Open(connection as ISAPIConnection);
				_licence = licence;
				_fileProfile = fileProfile;
				_serviceFactoryManager = serviceFactoryManager;
				_uIAccessFlags = uIAccessFlag;
				_userAuthenticationId = userAuthenticationId;
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public Guid Id
		{
			get { return _id; }
		}

		public Guid? CloudDataFileGuid { get; private set; }

		public IIocContainer Container { get; private set; }

		public IServiceFactoryManager ServiceFactoryManager
		{
			get { return _serviceFactoryManager; }
		}

		public bool ProxyServiceRequired { get; set; }

		public bool IsOnlineFile
		{
			get { return !Connection.IsForInProcOrNetworkMode; }
		}

		public Guid? LoginSessionId
		{
			get { return _loginSession == null ? _lookupSession : _loginSession.SessionId; }
		}

		public ILoginSession LoginSession
		{
			get { return _loginSession; }
		}

		public IApplication Application { get; private set; }

		public IAuthorizationManager AuthorizationManager
		{
			get { return _authorizationManager; }
		}

		public IEnumerable<IValidationResult> ValidateLicence()
		{
			if (!ProxyServiceRequired)
			{
				return GetLicenceService().ValidateLicence();
			}
			return Enumerable.Empty<IValidationResult>();
		}

		/// <summary>
		/// <para>When licence information is first required, it will be requested from the application. If there is licence
		/// information held prior to this, this would be because:-</para>
		/// <para>1. RefreshLicence had been called</para>
		/// <para>2. Someone has derived from CompanyFile and supplied their own licence in the constructor</para>
		/// </summary>
		public ICompanyFileLicence Licence
		{
			get
			{
				// The licence is fetched lazily, and a null result throws a security exception
				// rather than leaving the property null. The product profile cache is filled from
				// the licence at the same time.
				if (_licence == null)
				{
					_licence = GetLicenceService().GetCompanyFileLicence();
					if (_licence == null)
					{
						throw new HuxleySecurityException(ExceptionCodes.ObjectNotSecured);
					}
					_productProfile = _licence.ProductProfile;
				}
				return _licence;
			}
		}

		private ILicenceService GetLicenceService()
		{
			return Application.CreateService<ILicenceService>(this);
		}

		public IBRVPolicy BRVPolicy
		{
			get
			{
				// The policy is cached only when the product profile has a compliance region. With
				// ComplianceRegion.None, a new policy is built on every read, so a profile loaded
				// later through the licence is still picked up.
				if (_brvPolicy != null) return _brvPolicy;
				var productProfile = ProductProfile;
				if (productProfile.ComplianceRegion == ComplianceRegion.None)
				{
					return new PolicyManager().GetBRVPolicy(productProfile);
				}
				return _brvPolicy = new PolicyManager().GetBRVPolicy(productProfile);
			}
		}

		public IProductProfile ProductProfile
		{
			get
			{
				// Lookup order is: the cached profile, then the licence, then the file profile,
				// then a default ProductProfile. Only the licence-derived value is stored. The
				// file-profile and default values are returned without being cached, so a later
				// licence load can replace them.
				if (_productProfile != null) return _productProfile;
				if (_licence != null) return _productProfile = _licence.ProductProfile;
				if ((_fileProfile != null) && (_fileProfile.ProductProfile != null)) return _fileProfile.ProductProfile;
				return new ProductProfile();
			}
		}

		public ICulture Culture
		{
			get
			{
				if (_culture == null)
				{
					SetupCompanyFileCulture();
				}
				return _culture;
			}
		}

		public IDefaultAccountSettingsService DefaultAccountSettingsService
		{
			get { return _defaultAccountSettingsService ?? (_defaultAccountSettingsService = Application.CreateService<IDefaultAccountSettingsService>(this)); }
		}

		private void Close()
		{
			_isInitialised = false;
			Logger.Debug("Closing CompanyFile Connection: {0}", _connection);
		}

		public bool Login(string userName, string password)
		{
			CheckIfUseable();
			// Only one login per CompanyFile is allowed, so the caller must Logout first. On any
			// failure the session is reset to null before the exception is rethrown.
			if (_loginSession != null)
			{
				throw new HuxleyApplicationException(ExceptionCodes.InvalidLogin);
			}
			try
			{
				_loginSession = AuthenticateLoginSession(userName, password);
				return _loginSession != null;
			}
			catch
			{
				_loginSession = null;
				throw;
			}
		}

		/// <summary>
		/// Invokes <see cref="Login(string, string)"/>, but also links the 'my.valnevik' username
		/// to the company file user on success.
		/// </summary>
		public bool LoginAndLinkMydot(string userName, string password, string mydotUsername)
		{
			var success = Login(userName, password);
			// Linking is skipped when the licence is read-only, and reading Licence here may fetch
			// it from the service. The linking runs only after a successful login.
			if (success && !Licence.ReadOnlyStatus.IsReadOnly())
			{
				Application
					.CreateService<IUserService>(this)
					.LinkMydotUser(userName, mydotUsername);
			}

			return success;
		}

		public bool Login(string myDotUserName)
		{
			CheckIfUseable();
			if (_loginSession != null)
			{
				throw new HuxleyApplicationException(ExceptionCodes.InvalidLogin);
			}
			try
			{
				_loginSession = AuthenticateLoginSession(myDotUserName);
				return _loginSession != null;
			}
			catch
			{
				_loginSession = null;
				throw;
			}

		}

		/// <summary>
		/// Login without providing a password.  The provided username must refer to a company file user marked as "System" user.
		/// </summary>
		public bool LoginSystemUser(string userName)
		{
			CheckIfUseable();
			if (_loginSession != null)
			{
				throw new HuxleyApplicationException(ExceptionCodes.InvalidLogin);
			}
			try
			{
				_loginSession = AuthenticateSystemLoginSession(userName);
				return _loginSession != null;
			}
			catch
			{
				_loginSession = null;
				throw;
			}
		}

		/// <summary>
		/// Third party application login.
		/// </summary>
		public bool LoginTpaUser(string userName, string password)
		{
			CheckIfUseable();
			if (_loginSession != null)
			{
				throw new HuxleyApplicationException(ExceptionCodes.InvalidLogin);
			}
			try
			{
				_loginSession = AuthenticateSystemLoginSession(userName, password);
				return _loginSession != null;
			}
			catch
			{
				_loginSession = null;
				throw;
			}
		}

		public void Logout()
		{
			// Logout does nothing when no full login session exists, so a session set only by id
			// is not cleared by this call.
			if (_loginSession == null) return;

			Application.CreateService<IUserService>(this).Logout(_loginSession.SessionId, _loginSession.User.UserName);
			_lookupSession = null;
			_loginSession = null;
			_entitlements = null;

			// For proxy (cloud) files, the cached tokens and authentication entries for this
			// company file are discarded after the session ends.
			if (ProxyServiceRequired)
			{
				SecurityTokenCacheFactory.RemoveTokenCacheByCompanyFileId(Id);
				_authenticationCache.ClearCompanyFileCache();
			}
		}

		public ICompany Company
		{
			// Each read calls the company service again for the company with id 1, and nothing is
			// cached.
			get { return Application.CreateService<ICompanyService>(this).GetCompanyById(1); }
		}

		public IUser CurrentUser
		{
			get
			{
				// A session set only by id through SetLoginSession(Guid, string) is resolved into
				// a full login session on first use. Entitlements are cleared so they get reloaded
				// for that user.
				if (_loginSession == null && _lookupSession != null)
				{
					var userService = Application.CreateService<IUserService>(this);
					_loginSession = userService.GetLoginSession(_lookupSession.Value, _lookupUser);
					_entitlements = null;
				}

				return _loginSession == null ? null : _loginSession.User;
			}
		}

		public IUserEntitlementContainer UserEntitlements
		{
			get
			{
				var user = CurrentUser;
				if (user == null) return null;
				// Entitlements are cached once per login session. The cache is cleared when a
				// lookup session is resolved in CurrentUser, on Logout and on
				// SetLoginSession(ILoginSession).
				if (_entitlements == null)
				{
					var roleService = Application.CreateService<IRoleService>(this);
					_entitlements = roleService.GetEntitlementsForRoles(user.RoleIds).ToArray();
				}
				return new UserEntitlementContainer { User = user, Entitlements = _entitlements };
			}
		}

		/// <summary>
		/// Gets an IDataSession, but uses the IDataSessionFactory directly instead of the IIocContainer.
		/// It does inject in the user.
		/// </summary>
		public IDataSession GetNewDataSession()
		{
			return GetNewDataSession(getReadOnly: false);
		}

		/// <summary>
		/// Gets an IDataSession, but uses the IDataSessionFactory directly instead of the IIocContainer.
		/// It does inject in the user.
		/// </summary>
		/// <param name="getReadOnly">Indicates if should use a read-only connection.</param>
		public IDataSession GetNewDataSession(bool getReadOnly)
		{
			return GetNewUnitOfWork(getReadOnly);
		}

		public ICompanyFileLicence RefreshLicence()
		{
			var licenceService = Application.CreateService<ILicenceService>(this);
			// After a refresh, the caches derived from the product profile are cleared so they are
			// rebuilt from the new licence. _brvPolicy and _culture are not cleared here. If the
			// service is null, the current licence is returned unchanged.
			if (licenceService != null)
			{
				_licence = licenceService.GetCompanyFileLicence();
				_productProfile = null;
				_repositoryFactory = null;
				_aggregateFactoryFactory = null;

			}
			return _licence;
		}

		public IAggregateFactoryFactory AggregateFactoryFactory
		{
			get
			{
				// The same caching rule applies here as for BRVPolicy: with no compliance region
				// the factory is rebuilt on every read and is not stored. RefreshLicence clears
				// this cache.
				if (_aggregateFactoryFactory != null) return _aggregateFactoryFactory;
				var productProfile = ProductProfile;
				if (productProfile.ComplianceRegion == ComplianceRegion.None)
				{
					return new AggregateFactoryFactory(productProfile);
				}
				return _aggregateFactoryFactory = new AggregateFactoryFactory(productProfile);
			}
		}

		public IRepositoryFactory RepositoryFactory
		{
			get
			{
				// The factory is cached only once a compliance region is known. Otherwise a new
				// RepositoryFactory is returned on each read. RefreshLicence clears this cache.
				if (_repositoryFactory != null) return _repositoryFactory;
				var productProfile = ProductProfile;
				if (productProfile.ComplianceRegion == ComplianceRegion.None)
				{
					return new RepositoryFactory(productProfile);
				}
				return _repositoryFactory = new RepositoryFactory(productProfile);
			}
		}

		public IConnection Connection
		{
			get { return _connection; }
		}

		/// <summary>
		/// Proxy for the IServiceContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public IServiceContext ServiceContext { get; private set; }

		/// <summary>
		/// Proxy for the IServiceContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public TierMode Mode { get { return ServiceContext.Mode; } }

		/// <summary>
		/// Proxy for the IServiceContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string HuxleyVersion { get { return ServiceContext.HuxleyVersion; } set { ServiceContext.HuxleyVersion = value; } }

		/// <summary>
		/// Proxy for the IServiceContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string ApplicationLicenceXml { get { return ServiceContext.ApplicationLicenceXml; } set { ServiceContext.ApplicationLicenceXml = value; } }

		/// <summary>
		/// Proxy for the IServiceContext method - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string GetCacheKey()
		{
			return ServiceContext.GetCacheKey();
		}




		#region ICloudContext Members

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string MyUsername { get { return CloudContext.MyUsername; } set { CloudContext.MyUsername = value; } }

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string MyPassword { get { return CloudContext.MyPassword; } set { CloudContext.MyPassword = value; } }

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public Guid? CompanyFileId { get { return CloudContext.CompanyFileId; } set { CloudContext.CompanyFileId = value; } }

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string CompanyFileUsername
		{
			// The username is read from the cloud context when a proxy is required, otherwise from
			// a local field. Changing ProxyServiceRequired switches which of the two stores is
			// used.
			get { return ProxyServiceRequired ? CloudContext.CompanyFileUsername : _companyFileUsername; }
			set
			{
				if (ProxyServiceRequired)
				{
					CloudContext.CompanyFileUsername = value;
				}
				else
				{
					_companyFileUsername = value;
				}
			}
		}

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in directing to the cloud credentials
		/// </summary>
		public string CompanyFilePassword
		{
			get { return ProxyServiceRequired ? CloudContext.CompanyFilePassword : _companyFilePassword; }
			set
			{
				if (ProxyServiceRequired)
				{
					CloudContext.CompanyFilePassword = value;
				}
				else
				{
					_companyFilePassword = value;
				}
			}
		}

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string LoggedInMyUsername { get { return CloudContext.LoggedInMyUsername; } set { CloudContext.LoggedInMyUsername = value; } }

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public Guid? MyUserId { get { return CloudContext.MyUserId; } set { CloudContext.MyUserId = value; } }

		/// <summary>
		/// Proxy for the ICloudContext method - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public void CloudSignOut()
		{
			CloudContext.CloudSignOut();
		}

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in TAL.
		/// </summary>
		public Guid[] MissingCompanyFiles { get { return CloudContext.MissingCompanyFiles; } set { CloudContext.MissingCompanyFiles = value; } }

		/// <summary>
		/// Proxy for the ICloudContext property - used to avoid compilation errors in TAL.
		/// </summary>
		public Guid[] UnavailableCompanyFiles { get { return CloudContext.UnavailableCompanyFiles; } set { CloudContext.UnavailableCompanyFiles = value; } }

        /// <summary>
        /// Proxy for the ICloudServiceContext property - used to avoid compilation errors in TAL.
        /// </summary>
        public string ServicesUrl { get { return CloudContext.ServicesUrl; } set { CloudContext.ServicesUrl = value; } }

		/// <summary>
		/// Proxy for the ICloudServiceContext property - used to avoid compilation errors in TAL.
		/// </summary>
		public string IdentityProviderUrl { get { return CloudContext.IdentityProviderUrl; } set { CloudContext.IdentityProviderUrl = value; } }

		/// <summary>
		/// Proxy for the IServiceContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		private ICloudContext CloudContext
		{
			get { return ServiceContext; }
		}

		#endregion

		#region INetworkContext Members

		/// <summary>
		/// Proxy for the INetworkContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string Host { get { return ((INetworkContext)ServiceContext).Host; } }

		/// <summary>
		/// Proxy for the INetworkContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public int Port { get { return ((INetworkContext)ServiceContext).Port; } }

		/// <summary>
		/// Proxy for the IConnection property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public string LibraryPath { get { return Connection.LibraryPath; } }

		/// <summary>
		/// Proxy for the INetworkContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public bool IsConnectionToLocalServer
		{
			get
			{
				var networkContext = ServiceContext as INetworkContext;
				return networkContext != null && networkContext.IsLocalServer;
			}
		}

		/// <summary>
		/// Proxy for the INetworkContext property - used to avoid compilation errors in VIU/TAL assemblies.
		/// </summary>
		public bool IsLocalServer { get { return ((INetworkContext)ServiceContext).IsLocalServer; } }

		#endregion

		private Guid Initialise()
		{
			if (ServiceContext.Mode == TierMode.TwoTier)
			{
				// In two-tier mode a read-only data context is created and disposed straight away,
				// which holds a reference to it. Removing this block can leave the on-disk
				// database locked open, as the comment inside it explains.
				using (DataContextFactory.GetDataContext(_connection, true, true))
				{
					// ensure a reference is gathered, otherwise the on-disk database
					// can get locked open because the DataContext is entirely a Finalizable
					// object whose last reference is held by the DataContextFactory
				}
			}
			_isInitialised = true;
			_loginSession = null;
			return _connection.GetCompanyFileId();
		}

		public IUnitOfWork GetNewUnitOfWork(bool getReadOnly)
		{
			// CheckIfUseable throws both before Initialise has completed and after Dispose. Each
			// new context gets a ValidationContext bound to this file. If the connection is null,
			// null is returned.
			CheckIfUseable();
			HuxleyDataContext result = null;
			if (_connection != null)
			{
				result = DataContextFactory.GetDataContext(_connection, getReadOnly, true);
				result.Memoizer.SetProperty<IValidationContext>(new ValidationContext(this));
			}
			return result;
		}

		public IUnitOfWork GetSummaryDataSession(bool getReadOnly)
		{
			CheckIfUseable();
			HuxleyDataContext result = null;
			if (_connection != null)
			{
				result = DataContextFactory.GetSummaryDataContext(_connection, getReadOnly, true);
				result.Memoizer.SetProperty<IValidationContext>(new ValidationContext(this));
			}
			return result;
		}

		public IBackupManager BackupManager
		{
			get
			{
				CheckIfUseable();
				// The backup manager is created lazily as a SqlCeBackupManager unless one was set
				// through the setter.
				return _backupManager ?? (_backupManager = new SqlCeBackupManager(this));
			}
			set
			{
				_backupManager = value;
			}
		}

		private void SetupCompanyFileCulture()
		{
			System.Globalization.CultureInfo culture;
			var complianceRegion = ComplianceRegion.None;
			// Licence throws when no licence can be obtained, so a first read of Culture can raise
			// a security exception instead of falling back to ComplianceRegion.None.
			if (Licence != null) if (Licence.ProductProfile != null) complianceRegion = Licence.ProductProfile.ComplianceRegion;
			switch (complianceRegion)
			{
				case ComplianceRegion.AU:
					culture = new System.Globalization.CultureInfo("en-AU", false);
					break;
				case ComplianceRegion.NZ:
					culture = new System.Globalization.CultureInfo("en-NZ", false);
					break;
				// Regions other than AU and NZ start from a copy of the current thread culture.
				// The copy keeps the thread culture untouched, and its negative sign and decimal
				// separator are forced to "-" and ".".
				default:
					culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
					culture.NumberFormat.NegativeSign = "-";
					culture.NumberFormat.NumberDecimalSeparator = ".";
					break;
			}
			_culture = new Culture(culture);
			// This also changes the process-wide resource culture, so creating a culture for one
			// company file affects localisation for all of them.
			LocalisationHelper.ResourceCulture = _culture.CultureInfo;
		}

		private Guid Open(ISAPIConnection connection)
		{
			if (connection == null) throw new ArgumentNullException("connection");
			ThrowIfDisposed();
			Logger.Debug("Opening CompanyFile Connection: {0}", connection);

			// A CompanyFile can be opened only once, and Close resets this flag. Open is called
			// only from the constructor.
			if (_isInitialised)
			{
				throw new HuxleyApplicationException(ExceptionCodes.InternalError,
					"CompanyFile already initialised.");
			}

			_connection = connection;
			var id = Initialise();

			return id;
		}

		protected void CheckIfUseable()
		{
			if (!_isInitialised)
			{
				throw new HuxleyApplicationException(ExceptionCodes.InternalError,
					"CompanyFile Not initialised.");
			}

			ThrowIfDisposed();
		}

		private ILoginSession AuthenticateLoginSession(string userName, string password)
		{
			ProxyServiceCheck();

			// The credentials are stored before the service is created. With a proxy they go to
			// the cloud context, otherwise to local fields, so the service can read them. They
			// stay set even if the login fails.
			CompanyFileUsername = userName;
			CompanyFilePassword = password;

			var loginService = Application.CreateService<ILoginService>(this);

			try
			{
				return ProxyServiceRequired ? loginService.Login(userName, password, null) : loginService.Login(userName, password);
			}
			catch (FaultException ex)
			{
				ProcessLoginFaultException(ex);
				throw;
			}
		}

		private ILoginSession AuthenticateLoginSession(string myDotUserName)
		{
			ProxyServiceCheck();

			var loginService = Application.CreateService<ILoginService>(this);

			try
			{
				return ProxyServiceRequired ? loginService.LoginWithMydot(myDotUserName, null) : loginService.LoginWithMydot(myDotUserName);
			}
			catch (FaultException ex)
			{
				ProcessLoginFaultException(ex);
				throw;
			}
		}

		/// <summary>
		/// Logs into company file with system or tpa credentials
		/// </summary>
		private ILoginSession AuthenticateSystemLoginSession(string userName, string password = "")
		{
			ProxyServiceCheck();

			CompanyFileUsername = userName;
			CompanyFilePassword = password;

			var loginService = Application.CreateService<ILoginService>(this);

			try
			{
				// An empty password selects a system login, while any non-empty password selects a
				// third-party login. LoginSystemUser relies on the default value being
				// string.Empty.
				if (string.Equals(password, string.Empty))
				{
					return ProxyServiceRequired ? loginService.SystemLogin(userName, null) : loginService.SystemLogin(userName);
				}

				return ProxyServiceRequired ? loginService.TpaLogin(userName, password, null) : loginService.TpaLogin(userName, password);
			}
			catch (FaultException ex)
			{
				ProcessLoginFaultException(ex);
				throw;
			}
		}

		private static void ProcessLoginFaultException(FaultException ex)
		{
			// Faults other than CompanyFileLoginFailed are ignored here, and the caller rethrows
			// the original fault. A login-failed fault is always turned into a
			// HuxleySecurityException. Its code comes from the sub-code name when that name parses
			// as ExceptionCodes, and is CompanyFileLicenceInvalid otherwise.
			if (ex.Code.Name != FaultCodes.CompanyFileLoginFailed) return;
			if (ex.Code.SubCode == null)
			{
				throw new HuxleySecurityException(
					ExceptionCodes.CompanyFileLicenceInvalid,
					string.Format("A FaultException was caught with a fault code of '{0}', but the sub-code was not set.",
					              FaultCodes.CompanyFileLoginFailed));
			}

			ExceptionCodes exceptionCode;
			if (Enum.TryParse(ex.Code.SubCode.Name, out exceptionCode))
			{
				throw new HuxleySecurityException(exceptionCode, ex);
			}
			throw new HuxleySecurityException(ExceptionCodes.CompanyFileLicenceInvalid,
				string.Format("A FaultException was caught with a fault code of '{0}', but the sub-code '{1}' was not recognised.",
				FaultCodes.CompanyFileLoginFailed, ex.Code.SubCode.Name));
		}

		private void ProxyServiceCheck()
		{
			if (!ProxyServiceRequired) return;

			// Cloud files need a prior my.valnevik sign-in. The company file id is then set on the
			// cloud context, and the per-file caches are cleared before the login attempt.
			if (CloudContext.LoggedInMyUsername == null)
			{
				throw new InvalidOperationException(
					"Cannot log into a Cloud company file without logging into my.VALNEVIK first.");
			}

			CloudContext.CompanyFileId = Id;
			// Make sure later when attempting to log in, the cache context doesn't return wrong
			// tokens (eg. could have been logged into a different company file before).
			SecurityTokenCacheFactory.RemoveTokenCacheByCompanyFileId(Id);
			_authenticationCache.ClearCompanyFileCache();
		}

		protected bool Disposed
		{
			get { return _disposed; }
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Cleanup()
		{
			Close();
			if (_connection is IDisposable)
			{
				((IDisposable)_connection).Dispose();
			}
		}

		/// <summary>
		/// Cleanup runs at most once, and only when disposing is true. _disposed is set after the
		/// if, so a call with disposing false still marks the object disposed without closing the
		/// connection.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					Cleanup();
				}
			}
			_disposed = true;
		}

		protected void ThrowIfDisposed()
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().ToString(),
					"Object already disposed");
			}
		}

		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		public object Clone()
		{
			throw new NotSupportedException();
		}

		public IAccountingProperties AccountingProperties
		{
			get { return Application.CreateService<IAccountingPropertiesService>(this).GetAccountingProperties(); }
		}

		public ISAPIAccountingPropertiesService AccountingPropertiesService
		{
			get { return _accountingPropertiesService ?? (_accountingPropertiesService = Application.CreateService<ISAPIAccountingPropertiesService>(this)); }
		}

		/// <summary>
		/// Update every single fields in the Accounting Properties fields. To be used when Convert Balances Process the 'Set Up Accounting' step.
		/// </summary>
		/// <param name="convertDate">The Convert Date selected by the tech</param>
		/// <param name="lastFiscalMonth">The Last Fiscal Month selected by the tech.</param>
		/// <param name="currentFiscalYear">Current Fiscal year selected by the tech.</param>
		/// <param name="lastRolloverDate">The convert date value will be use if empty passed.</param>
		public void UpdateAccountingProperties(DateTime convertDate, int lastFiscalMonth, int currentFiscalYear, DateTime? lastRolloverDate)
		{
			Application.CreateService<IAccountingPropertiesService>(this).UpdateAccountingProperties(convertDate,
																									 lastFiscalMonth,
																									 currentFiscalYear,
																									 lastRolloverDate);
		}

		public void SetLoginSession(ILoginSession session)
		{
			_loginSession = session;
			_entitlements = null;
		}

		public void SetLoginSession(Guid session, string userName)
		{
			// Lookup sessions are supported only for non-proxy files. The session is resolved into
			// a full login session lazily in CurrentUser.
			if (ProxyServiceRequired) throw new ArgumentException("Not supported by proxy.");
			_lookupSession = session;
			_lookupUser = userName;
		}
	}
}

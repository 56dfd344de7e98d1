/*
 * Represents one row of the Licence table as an entity whose column properties raise
 * PropertyChanging and PropertyChanged and then ask an injected change-detection service to run,
 * but only when the new value differs from the stored one. The lazy loader, load invoker and
 * change detector arrive through the constructor or SetServices and are dropped by ClearServices.
 * Until a change detector is present, setters only raise events. Business properties on top turn
 * the int columns into a product profile and a Version, caching each on first read, and expose
 * NextCheckDate as ExpiryDate. Clone builds a new instance through a protected copy constructor.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using System;
	
	/// <summary>
	/// Serializable, so instance state can be serialized; the events and injected services are kept
	/// out through NonSerialized.
	/// </summary>
	[global::System.ComponentModel.DataAnnotations.Schema.Table(@"Licence")]
	[global::System.SerializableAttribute()]
	public class Licence : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, global::VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Services.API.Entities.ISAPILicence
	{
		#region Primitive Properties
	    
        /// <summary>
        /// Primary key backing field. RealId reads it and ResetEntityId zeroes it directly, so
        /// neither goes through the setter's events.
        /// </summary>
        int _RecordID;
        [global::System.ComponentModel.DataAnnotations.KeyAttribute()]
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"RecordID")]
        [MappedAttribute()]
        public int RecordID 
        {
            get { return _RecordID; }
            set 
            {
                // Every column setter keeps this order: skip if unchanged, raise PropertyChanging,
                // store, raise PropertyChanged with the name, then request change detection.
                // Assigning an equal value produces no events and no detection request.
                if (_RecordID != value)
                {
	                SendPropertyChanging();
	                _RecordID = value;
	                SendPropertyChanged(nameof(RecordID));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Marked [Timestamp], so EF Core treats it as a database-generated row version used as a
        /// concurrency token.
        /// </summary>
        byte[] _ChangeCtr;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"ChangeCtr")]
        [MappedAttribute()]
        [global::System.ComponentModel.DataAnnotations.TimestampAttribute()]
        public byte[] ChangeCtr 
        {
            get { return _ChangeCtr; }
            set 
            {
                // For byte[] the != test compares references, so a new array holding identical
                // bytes still counts as a change and fires every notification.
                if (_ChangeCtr != value)
                {
	                SendPropertyChanging();
	                _ChangeCtr = value;
	                SendPropertyChanged(nameof(ChangeCtr));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// The 256 limit is attribute metadata; the setter itself accepts a string of any length.
        /// </summary>
        string _SerialNumber;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"SerialNumber")]
        [global::System.ComponentModel.DataAnnotations.StringLengthAttribute(256)]
        [MappedAttribute()]
        public string SerialNumber 
        {
            get { return _SerialNumber; }
            set 
            {
                if (_SerialNumber != value)
                {
	                SendPropertyChanging();
	                _SerialNumber = value;
	                SendPropertyChanged(nameof(SerialNumber));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Stored as a plain int and cast to the ProductCode enum only when ProductProfile is
        /// built, so any int is accepted here.
        /// </summary>
        int _ProductCode;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"ProductCode")]
        [MappedAttribute()]
        public int ProductCode 
        {
            get { return _ProductCode; }
            set 
            {
                if (_ProductCode != value)
                {
	                SendPropertyChanging();
	                _ProductCode = value;
	                SendPropertyChanged(nameof(ProductCode));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        int _ComplianceRegion;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"ComplianceRegion")]
        [MappedAttribute()]
        public int ComplianceRegion 
        {
            get { return _ComplianceRegion; }
            set 
            {
                if (_ComplianceRegion != value)
                {
	                SendPropertyChanging();
	                _ComplianceRegion = value;
	                SendPropertyChanged(nameof(ComplianceRegion));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Read together with VersionMinor only when ProductVersion is first built.
        /// </summary>
        int _VersionMajor;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"VersionMajor")]
        [MappedAttribute()]
        public int VersionMajor 
        {
            get { return _VersionMajor; }
            set 
            {
                if (_VersionMajor != value)
                {
	                SendPropertyChanging();
	                _VersionMajor = value;
	                SendPropertyChanged(nameof(VersionMajor));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        int _VersionMinor;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"VersionMinor")]
        [MappedAttribute()]
        public int VersionMinor 
        {
            get { return _VersionMinor; }
            set 
            {
                if (_VersionMinor != value)
                {
	                SendPropertyChanging();
	                _VersionMinor = value;
	                SendPropertyChanged(nameof(VersionMinor));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        int _DataFileId;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"DataFileId")]
        [MappedAttribute()]
        public int DataFileId 
        {
            get { return _DataFileId; }
            set 
            {
                if (_DataFileId != value)
                {
	                SendPropertyChanging();
	                _DataFileId = value;
	                SendPropertyChanged(nameof(DataFileId));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Also exposed as ExpiryDate, which reads and writes through this property.
        /// </summary>
        System.DateTime _NextCheckDate;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"NextCheckDate", TypeName = @"datetime")]
        [MappedAttribute()]
        public System.DateTime NextCheckDate 
        {
            get { return _NextCheckDate; }
            set 
            {
                // The range test sits inside the change test. Assigning default(DateTime) to a new
                // instance, whose field already holds default, is skipped without error, while
                // assigning it after another date throws.
                if (_NextCheckDate != value)
                {
	                // Rejects values outside SqlDateTime's range, which matches the datetime
	                // column type; DateTime.MinValue, for example, is below it. The throw comes
	                // before any event, so the field and listeners are left untouched.
	                if ((value < global::System.Data.SqlTypes.SqlDateTime.MinValue) || (value > global::System.Data.SqlTypes.SqlDateTime.MaxValue))
	                    throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.InvalidDate, "Invalid Date", value);
	                    
	                SendPropertyChanging();
	                _NextCheckDate = value;
	                SendPropertyChanged(nameof(NextCheckDate));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        int _MaxConcurrentUsers;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"MaxConcurrentUsers")]
        [MappedAttribute()]
        public int MaxConcurrentUsers 
        {
            get { return _MaxConcurrentUsers; }
            set 
            {
                if (_MaxConcurrentUsers != value)
                {
	                SendPropertyChanging();
	                _MaxConcurrentUsers = value;
	                SendPropertyChanged(nameof(MaxConcurrentUsers));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        bool _IsEducation;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"IsEducation")]
        [MappedAttribute()]
        public bool IsEducation 
        {
            get { return _IsEducation; }
            set 
            {
                if (_IsEducation != value)
                {
	                SendPropertyChanging();
	                _IsEducation = value;
	                SendPropertyChanged(nameof(IsEducation));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Lifted comparison: two nulls count as equal, and null against a Guid counts as a change.
        /// </summary>
        System.Nullable<global::System.Guid> _DataFileGuid;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"DataFileGuid")]
        [MappedAttribute()]
        public System.Nullable<System.Guid> DataFileGuid 
        {
            get { return _DataFileGuid; }
            set 
            {
                if (_DataFileGuid != value)
                {
	                SendPropertyChanging();
	                _DataFileGuid = value;
	                SendPropertyChanged(nameof(DataFileGuid));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        string _Loken;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"Loken")]
        [global::System.ComponentModel.DataAnnotations.StringLengthAttribute(4000)]
        [MappedAttribute()]
        public string Loken 
        {
            get { return _Loken; }
            set 
            {
                if (_Loken != value)
                {
	                SendPropertyChanging();
	                _Loken = value;
	                SendPropertyChanged(nameof(Loken));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        bool _UserActivatedReadOnly;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"UserActivatedReadOnly")]
        [MappedAttribute()]
        public bool UserActivatedReadOnly 
        {
            get { return _UserActivatedReadOnly; }
            set 
            {
                if (_UserActivatedReadOnly != value)
                {
	                SendPropertyChanging();
	                _UserActivatedReadOnly = value;
	                SendPropertyChanged(nameof(UserActivatedReadOnly));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        string _LastResponseId;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"LastResponseId")]
        [global::System.ComponentModel.DataAnnotations.StringLengthAttribute(256)]
        [MappedAttribute()]
        public string LastResponseId 
        {
            get { return _LastResponseId; }
            set 
            {
                if (_LastResponseId != value)
                {
	                SendPropertyChanging();
	                _LastResponseId = value;
	                SendPropertyChanged(nameof(LastResponseId));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        string _ConfirmationCode;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"ConfirmationCode")]
        [global::System.ComponentModel.DataAnnotations.StringLengthAttribute(256)]
        [MappedAttribute()]
        public string ConfirmationCode 
        {
            get { return _ConfirmationCode; }
            set 
            {
                if (_ConfirmationCode != value)
                {
	                SendPropertyChanging();
	                _ConfirmationCode = value;
	                SendPropertyChanged(nameof(ConfirmationCode));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        System.Nullable<System.DateTime> _LastCheckDate;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"LastCheckDate", TypeName = @"datetime")]
        [MappedAttribute()]
        public System.Nullable<System.DateTime> LastCheckDate 
        {
            get { return _LastCheckDate; }
            set 
            {
                if (_LastCheckDate != value)
                {
	                // Null skips the range test and is accepted; a non-null value gets the same
	                // SqlDateTime bounds check as NextCheckDate.
	                if (value.HasValue)
	                    if ((value.Value < global::System.Data.SqlTypes.SqlDateTime.MinValue) || (value.Value > global::System.Data.SqlTypes.SqlDateTime.MaxValue))
	                        throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.InvalidDate, "Invalid Date", value);
	                        
	                SendPropertyChanging();
	                _LastCheckDate = value;
	                SendPropertyChanged(nameof(LastCheckDate));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        bool _CheckedInOutReadOnly;
        [global::System.ComponentModel.DataAnnotations.Schema.Column(@"CheckedInOutReadOnly")]
        [MappedAttribute()]
        public bool CheckedInOutReadOnly 
        {
            get { return _CheckedInOutReadOnly; }
            set 
            {
                if (_CheckedInOutReadOnly != value)
                {
	                SendPropertyChanging();
	                _CheckedInOutReadOnly = value;
	                SendPropertyChanged(nameof(CheckedInOutReadOnly));
	                ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Explicit interface member that returns the backing field, reading the key without going
        /// through RecordID.
        /// </summary>
        int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId 
        {
            get { return _RecordID; }
        }
        
		#endregion
		#region Notify Property Changed
        
        /// <summary>
        /// The field: target puts NonSerialized on the generated delegate field, so subscribers are
        /// not serialized along with the entity.
        /// </summary>
        [field: global::System.NonSerializedAttribute()]
        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        [field: global::System.NonSerializedAttribute()]
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// A single shared args instance with an empty property name is sent for every
        /// PropertyChanging, so handlers cannot tell which property is about to change.
        /// PropertyChanged, by contrast, receives the name.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(string.Empty);
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

		#region Foreign Properties
		#endregion
		#region Constructors
        /// <summary>
        /// Subscribes OnPropertyChangedEvent to this instance's own PropertyChanged, so every
        /// column change that passes the equality test also reaches that handler.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += new global::System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
        }
        public Licence()
        {
            OnCreated();
        }
        /// <summary>
        /// Chaining to this() keeps the OnCreated subscription. The two services stored here are
        /// then kept by SetServices, which only fills null fields. No change detector is set here,
        /// so setters skip detection until SetServices runs.
        /// </summary>
        public Licence(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		#region Serialization
		#endregion
		#region Services
        [global::System.NonSerializedAttribute()]
        protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [global::System.NonSerializedAttribute()]
        protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
        [global::System.NonSerializedAttribute()]
        protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;
        
        /// <summary>
        /// Each factory is invoked only when its field is still null. Services already present are
        /// kept, and the factories for them are never called.
        /// </summary>
        void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if( _ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this call, setters still raise events, but ForceDetectChanges does nothing until
        /// SetServices runs again.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }
        
        /// <summary>
        /// The null-conditional call makes this a no-op whenever no detector has been supplied.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }        
        
        /// <summary>
        /// Writes the field directly, so no change events fire and no change detection is
        /// requested.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
        {
            // Primary key
            _RecordID = 0;
        }
        
		#endregion

        #region Business Logic

        /// <summary>
        /// Exposes the primary key as the base class's Id.
        /// </summary>
        public override int Id
        {
            get { return RecordID; }
        }

        public VALNEVIK.Huxley.API.Configuration.IProductProfile ProductProfile
        {
            get
            {
                // Built once from the three columns and cached. Later direct changes to
                // ProductCode, ComplianceRegion or IsEducation do not rebuild it, so the getter
                // keeps returning the earlier profile.
                if (_productProfile == null)
                {

                    _productProfile = new VALNEVIK.Huxley.BusinessLayer.Framework.Core.ProductProfile(
                        (VALNEVIK.Huxley.API.Configuration.ComplianceRegion)this.ComplianceRegion,
                        (VALNEVIK.Huxley.API.Configuration.ProductCode)this.ProductCode,
                        this.IsEducation);
                }
                return _productProfile;
            }
            set
            {
                // value must not be null, because its members are read right after it is stored.
                // Each column setter fires its own events only if its value differs.
                _productProfile = value;
                this.ProductCode = (int)_productProfile.ProductCode;
                this.ComplianceRegion = (int)_productProfile.ComplianceRegion;
                // IsEducation becomes true only for ProductLevel.Education; every other level
                // writes false.
                this.IsEducation = _productProfile.Level == VALNEVIK.Huxley.API.Configuration.ProductLevel.Education;
            }
        }

        private VALNEVIK.Huxley.API.Configuration.IProductProfile _productProfile;

        public global::System.Version ProductVersion
        {
            get
            {
                // Example: VersionMajor 3 and VersionMinor 2 give Version 3.2. System.Version
                // throws ArgumentOutOfRangeException if either column is negative. Like
                // ProductProfile, the result is cached, so later direct column changes are not
                // reflected.
                if (_productVersion == null)
                {
                    _productVersion = new System.Version(this.VersionMajor, this.VersionMinor);
                }
                return _productVersion;
            }
            set
            {
                // Only Major and Minor reach the columns; Build and Revision live only in the
                // cached object. Setting 3.2.1 stores 3 and 2, and this instance keeps returning
                // 3.2.1, while a new instance built from those columns reads 3.2.
                _productVersion = value;
                this.VersionMajor = _productVersion.Major;
                this.VersionMinor = _productVersion.Minor;
            }
        }

        /// <summary>
        /// Has no field of its own. Writes go through NextCheckDate's setter, including its range
        /// check, and the events raised there name NextCheckDate, not ExpiryDate.
        /// </summary>
        [VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom("NextCheckDate")]
        public DateTime ExpiryDate
        {
            get
            {
                return this.NextCheckDate;
            }
            set
            {
                this.NextCheckDate = value;
            }
        }

        private global::System.Version _productVersion;

        #endregion
        #region Clone

        /// <summary>
        /// Runs this() first so the copy gets its own OnCreated subscription, then fills itself
        /// from source through CopyEntity.
        /// </summary>
        protected Licence(Licence source) : this()
        {
            this.CopyEntity(source);
        }

        /// <summary>
        /// Returns the copy typed as the ISAPILicence interface.
        /// </summary>
        public VALNEVIK.Huxley.Services.API.Entities.ISAPILicence Clone()
        {
            return new VALNEVIK.Huxley.BusinessLayer.Entities.Licence(this);
        }

        #endregion
	}
}
#pragma warning restore 1591

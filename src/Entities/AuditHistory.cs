/*
 * Maps one row of the AuditHistory table to an object that reports its own property changes. A
 * mapped property setter acts only when the new value differs from the stored one. It then raises
 * PropertyChanging, stores the field, raises PropertyChanged with the property name and asks the
 * attached change-detection service to check the entity again. The lazy-loader, load-invoker and
 * change-detection services live in non-serialized fields. They are attached through
 * IEntityServices.SetServices and dropped by ClearServices, so a new or deserialized instance runs
 * without them until they are set. Clone builds an independent instance through the copy
 * constructor.
 */
using VALNEVIK.Huxley.API;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.Services.API.Entities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.Context;
using System.Diagnostics.CodeAnalysis;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>There are no comments for VALNEVIK.Huxley.Domain.LLBLGen.AuditHistoryEntity in the schema.</summary>
	[Serializable]
	[Table("AuditHistory")]
	public class AuditHistory : Core.BusinessObject, ISAPIAuditHistory, ICloneable<ISAPIAuditHistory>, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
	{
        #region class members
		/// <summary>
		/// Key field that backs RecordID, Id and IEntityServices.RealId; ResetEntityId writes it
		/// directly.
		/// </summary>
		private int _RecordID;
		/// <summary>
		/// Row-version bytes, mapped as the concurrency timestamp column.
		/// </summary>
		private byte[] _ChangeCtr;
		private int _ResourceId;
		private string _ResourceName;
		private System.Guid _CorrelationId;
		private string _EntityType;
		private string _ResourceType;
		private string _OldValue;
		private string _NewValue;
		private string _Operation;
		private DateTime _DateCreated;
		private string _Metadata;
		/// <summary>
		/// Nullable, so the column may hold no value; the setter's != treats two nulls as equal and
		/// null versus any Guid as different.
		/// </summary>
		private System.Nullable<System.Guid> _AuthenticationUserId;
		private string _LoggedInUserEmail;
		private System.Nullable<System.Guid> _SessionId;
		private string _FileLevelUserName;
		private string _ProductOrigin;
        /// <summary>
        /// These services are kept out of binary serialization, so a deserialized copy has them
        /// null until SetServices runs; every use below is null-checked or null-conditional.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
		#endregion

        /// <summary>
        /// Runs the parameterless constructor first, then hands the source to Copy.
        /// </summary>
        public AuditHistory(AuditHistory auditHistory) : this()
        {
            // Field copying is done by the base CopyEntity routine through Copy.
            Copy(auditHistory);
        }

        /// <summary>
        /// Returns a separate AuditHistory built from this one by the copy constructor, exposed
        /// through the ISAPIAuditHistory interface.
        /// </summary>
        public ISAPIAuditHistory Clone()
        {
            return new AuditHistory(this);
        }

        /// <summary>
        /// The base identity is the RecordID key, the same value that the explicit RealId reads
        /// from the field.
        /// </summary>
        public override int Id
        {
            get { return RecordID; }
        }

        /// <summary>
        /// Delegates all copying to the base class CopyEntity.
        /// </summary>
        private void Copy(AuditHistory auditHistory)
        {
            CopyEntity(auditHistory);
        }

        #region overriden objects
        // none
		#endregion

        #region descriptive statics
        // none
        #endregion

        #region class Constructor
        /// <summary>Initializes a new instance of the <see cref="AuditHistory"/> class.</summary>
        public AuditHistory()
		{
		}

        /// <summary>Initializes a new instance of the <see cref="AuditHistory"/> class.</summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">ServiceAPI load invoker</param>
        public AuditHistory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Only two of the three services are taken here; _ForceDetectChanges stays null until
            // SetServices supplies it, so setters called in between raise events but request no
            // change detection.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion

        #region table property (re)Mappings
        // <summary>Gets or sets the RecordID. </summary>
        [Key]
        [Column("RecordID")]
        [Mapped]
        public int RecordID
		{
			get { return _RecordID; }
            set
			{
				// Equal values return at once: no events fire and no change detection is
				// requested.
				if(_RecordID != value)
				{
                    // Changing is raised before the field is written so listeners still see the
                    // old value.
                    SendPropertyChanging();
                    _RecordID = value;
					// After the Changed event the explicit IEntityServices call asks the attached
					// detector to re-scan; it does nothing when no detector is attached.
					SendPropertyChanged("RecordID");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the ChangeCtr. </summary>
        [Timestamp]
        [Column("ChangeCtr")]
        [Mapped]
        public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
            set
			{
				// For a byte array, != compares references, so a new array holding the same bytes
				// still counts as a change and raises both events.
				if(_ChangeCtr != value)
				{
                    SendPropertyChanging();
                    _ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the ResourceId. </summary>
        [Column("ResourceId")]
        [Mapped]
        public int ResourceId
		{
			get { return _ResourceId; }
            set
			{
				if(_ResourceId != value)
				{
                    SendPropertyChanging();
                    _ResourceId = value;
					SendPropertyChanged("ResourceId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the ResourceName. </summary>
        [StringLength(255)]
        [Column("ResourceName")]
        [Mapped]
        public string ResourceName
		{
			// The StringLength limit is annotation metadata only; this setter accepts any length,
			// and null.
			get { return _ResourceName; }
            set
			{
				if(_ResourceName != value)
				{
                    SendPropertyChanging();
                    _ResourceName = value;
					SendPropertyChanged("ResourceName");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the CorrelationId. </summary>
        [Column("CorrelationId")]
        [Mapped]
        public System.Guid CorrelationId
		{
			get { return _CorrelationId; }
            set
			{
				if(_CorrelationId != value)
				{
                    SendPropertyChanging();
                    _CorrelationId = value;
					SendPropertyChanged("CorrelationId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the EntityType. </summary>
        [StringLength(255)]
        [Column("EntityType")]
        [Mapped]
        public string EntityType
		{
			get { return _EntityType; }
            set
			{
				if(_EntityType != value)
				{
                    SendPropertyChanging();
                    _EntityType = value;
					SendPropertyChanged("EntityType");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the ResourceType. </summary>
        [StringLength(255)]
        [Column("ResourceType")]
        [Mapped]
        public string ResourceType
		{
			get { return _ResourceType; }
            set
			{
				if(_ResourceType != value)
				{
                    SendPropertyChanging();
                    _ResourceType = value;
					SendPropertyChanged("ResourceType");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the OldValue. </summary>
        [StringLength(255)]
        [Column("OldValue")]
        [Mapped]
        public string OldValue
		{
			get { return _OldValue; }
            set
			{
				if(_OldValue != value)
				{
                    SendPropertyChanging();
                    _OldValue = value;
					SendPropertyChanged("OldValue");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the NewValue. </summary>
        [StringLength(255)]
        [Column("NewValue")]
        [Mapped]
        public string NewValue
		{
			get { return _NewValue; }
            set
			{
				if(_NewValue != value)
				{
                    SendPropertyChanging();
                    _NewValue = value;
					SendPropertyChanged("NewValue");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the Operation. </summary>
        [StringLength(255)]
        [Column("Operation")]
        [Mapped]
        public string Operation
		{
			get { return _Operation; }
            set
			{
				if(_Operation != value)
				{
                    SendPropertyChanging();
                    _Operation = value;
					SendPropertyChanged("Operation");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the DateCreated. </summary>
        [Column("DateCreated", TypeName="datetime")]
        [Mapped]
        public DateTime DateCreated
		{
			get { return _DateCreated; }
            set
			{
				if(_DateCreated != value)
				{
                    // Rejects dates outside the SQL Server datetime range, 1753-01-01 to
                    // 9999-12-31 23:59:59.997. The equality test runs first, so assigning
                    // DateTime.MinValue to a fresh instance, whose field already holds that
                    // default, does not throw. Assigning 1700-06-01 throws, leaves the field
                    // unchanged and raises no events.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ExceptionCalendarDateIsOutside, $"Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _DateCreated= value;
					SendPropertyChanged("DateCreated");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the Metadata. </summary>
        [StringLength(255)]
        [Column("Metadata")]
        [Mapped]
        public string Metadata
		{
			get { return _Metadata; }
            set
			{
				if(_Metadata != value)
				{
                    SendPropertyChanging();
                    _Metadata = value;
					SendPropertyChanged("Metadata");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the AuthenticationUserId. </summary>
        [Column("AuthenticationUserId")]
        [Mapped]
        public System.Nullable<System.Guid> AuthenticationUserId
		{
			get { return _AuthenticationUserId; }
            set
			{
				// Lifted Guid comparison: null to a Guid, or a Guid to null, counts as a change.
				if(_AuthenticationUserId != value)
				{
                    SendPropertyChanging();
                    _AuthenticationUserId = value;
					SendPropertyChanged("AuthenticationUserId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the LoggedInUserEmail. </summary>
        [StringLength(320)]
        [Column("LoggedInUserEmail")]
        [Mapped]
        public string LoggedInUserEmail
		{
			get { return _LoggedInUserEmail; }
            set
			{
				// The 320 limit is metadata as well; no length check happens in this setter.
				if(_LoggedInUserEmail != value)
				{
                    SendPropertyChanging();
                    _LoggedInUserEmail = value;
					SendPropertyChanged("LoggedInUserEmail");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the SessionId. </summary>
        [Column("SessionId")]
        [Mapped]
        public System.Nullable<System.Guid> SessionId
		{
			get { return _SessionId; }
            set
			{
				if(_SessionId != value)
				{
                    SendPropertyChanging();
                    _SessionId = value;
					SendPropertyChanged("SessionId");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the FileLevelUserName. </summary>
        [StringLength(255)]
        [Column("FileLevelUserName")]
        [Mapped]
        public string FileLevelUserName
		{
			get { return _FileLevelUserName; }
            set
			{
				if(_FileLevelUserName != value)
				{
                    SendPropertyChanging();
                    _FileLevelUserName = value;
					SendPropertyChanged("FileLevelUserName");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        // <summary>Gets or sets the ProductOrigin. </summary>
        [StringLength(255)]
        [Column("ProductOrigin")]
        [Mapped]
        public string ProductOrigin
		{
			get { return _ProductOrigin; }
            set
			{
				if(_ProductOrigin != value)
				{
                    SendPropertyChanging();
                    _ProductOrigin = value;
					SendPropertyChanged("ProductOrigin");
                    (this as IEntityServices).ForceDetectChanges();
                }
			}
		}
        #endregion

        #region our edits

        /// <summary>
        /// Explicit RealId reads the key field directly rather than through the RecordID property.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        #endregion

        #region Custom Property Change Notification
        #region Nested Custom EventArgs
        /// <summary>
        /// One shared static args instance with an empty property name serves every
        /// PropertyChanging call, so handlers cannot tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        #endregion

        #region Events
        /// <summary>
        /// The field: target keeps the event's delegate field out of serialization, so subscribers
        /// are not carried into a deserialized copy.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Protected Methods
        /// <summary>
        /// Raises PropertyChanging only when at least one handler is subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        { 
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Allocates new args for each call; every setter passes a literal that matches its own
        /// property name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Fills each service only where the field is still null, calling that factory only then.
        /// Services already present, such as the two given to the two-argument constructor, are
        /// kept, and their factories are not invoked.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader.Invoke();
            }
            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker.Invoke();
            }
            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges.Invoke();
            }
        }

        /// <summary>
        /// Drops all three services; setters then stop requesting change detection until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// No-op while no detector is attached.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }
        /// <summary>
        /// Zeroes the key field directly, bypassing the RecordID setter, so no change events or
        /// change detection follow.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
    }
}

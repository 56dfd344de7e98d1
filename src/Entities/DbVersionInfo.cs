//-------------------------------------------------------------------------------------------------------------------
// WARNING! This file is generated - manual changes will be lost if it is regenerated.
//-------------------------------------------------------------------------------------------------------------------
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Maps to the DbVersionInfo table and holds schema major and minor versions, a creation date,
    /// a product version string and an optional feature mask, alongside the key and concurrency
    /// counter. All setters share one notify-then-detect pattern.
    /// </summary>
    [Serializable]
    [Table("DbVersionInfo")]
    public class DbVersionInfo : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices
    {
        #region Fields

        /// <summary>
        /// Fields start at their defaults: zero for the ints, null for the arrays, the string and
        /// the nullable mask, and default(DateTime) for _DateCreated.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _SchemaMajorVersion;
        private int _SchemaMinorVersion;
        private DateTime _DateCreated;
        private string _ProductVersion;
        private int? _FeatureSetMask;

        /// <summary>
        /// Excluded from serialization, so these services must be supplied again through
        /// SetServices after an instance is deserialized.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

        public DbVersionInfo()
        {
        }

        /// <summary>
        /// Takes two of the three services; the change detector stays null here, so setters do not
        /// force detection until SetServices provides it.
        /// </summary>
        public DbVersionInfo(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        #endregion

        #region IEntity Members

        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                // Assigning the current key again is ignored, with no events and no detection
                // call.
                if (this._RecordID != value)
                {
                    // PropertyChanging fires before the store and PropertyChanged after it; the
                    // forced detection call then runs only if a detector was installed.
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The Timestamp attribute makes EF Core use this array as a row-version concurrency token
        /// supplied by the database.
        /// </summary>
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                // Comparison is by array reference, so a new array with the same bytes is treated
                // as a change.
                if (this._ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region IBusinessEntity Members

        [MappedAttribute]
        [Column("SchemaMajorVersion")]
        public int SchemaMajorVersion
        {
            get
            {
                return this._SchemaMajorVersion;
            }
            set
            {
                if (this._SchemaMajorVersion != value)
                {
                    this.SendPropertyChanging();
                    this._SchemaMajorVersion = value;
                    this.SendPropertyChanged("SchemaMajorVersion");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("SchemaMinorVersion")]
        public int SchemaMinorVersion
        {
            get
            {
                return this._SchemaMinorVersion;
            }
            set
            {
                if (this._SchemaMinorVersion != value)
                {
                    this.SendPropertyChanging();
                    this._SchemaMinorVersion = value;
                    this.SendPropertyChanged("SchemaMinorVersion");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("DateCreated", TypeName="datetime")]
        public DateTime DateCreated
        {
            get
            {
                return this._DateCreated;
            }
            set
            {
                // The range check runs only for a value that differs from the current one. A fresh
                // instance holds default(DateTime), so assigning default(DateTime) is a no-op, but
                // assigning it after any valid date throws because it lies below
                // SqlDateTime.MinValue.
                if (this._DateCreated != value)
                {
                    // The bounds come from SqlDateTime, matching the datetime column type, so
                    // values that type cannot hold are rejected before they reach the database.
                    if ((value < SqlDateTime.MinValue.Value) || (value > SqlDateTime.MaxValue.Value))
                    {
                        // Thrown before SendPropertyChanging, so a rejected date leaves the field
                        // untouched and raises no event.
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.InvalidDate, $"Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._DateCreated = value;
                    this.SendPropertyChanged("DateCreated");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// StringLength(255) is metadata for validators and the schema; this setter does not check
        /// length, so it stores longer strings without error.
        /// </summary>
        [MappedAttribute]
        [StringLength(255)]
        [Column("ProductVersion")]
        public string ProductVersion
        {
            get
            {
                return this._ProductVersion;
            }
            set
            {
                // Strings compare by value, so assigning an equal string held in a different
                // instance is ignored.
                if (this._ProductVersion != value)
                {
                    this.SendPropertyChanging();
                    this._ProductVersion = value;
                    this.SendPropertyChanged("ProductVersion");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("FeatureSetMask")]
        public int? FeatureSetMask
        {
            get
            {
                return this._FeatureSetMask;
            }
            set
            {
                // Lifted nullable comparison: switching between null and a number counts as a
                // change, while null to null does not.
                if (this._FeatureSetMask != value)
                {
                    this.SendPropertyChanging();
                    this._FeatureSetMask = value;
                    this.SendPropertyChanged("FeatureSetMask");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Returns the key straight from the backing field rather than through RecordID.
        /// </summary>
        int VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Performance & Property Notification
        /// <summary>
        /// A single static args object with an empty property name serves every PropertyChanging
        /// raise across instances, so listeners learn only that something is changing, not what.
        /// </summary>
        private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Builds new args on each call with the name the setter passed, so PropertyChanged
        /// listeners can tell which property changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IEntityServices Members

        /// <summary>
        /// Each slot is filled only when null, and its factory is called only then. Services given
        /// to the constructor survive, and repeated calls leave existing services in place.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
        {
            if (this._LazyLoader == null)
            {
                this._LazyLoader = lazyLoader();
            }
            if (this._LoadInvoker == null)
            {
                this._LoadInvoker = loadInvoker();
            }
            if (this._ForceDetectChanges == null)
            {
                this._ForceDetectChanges = forceDetectChanges();
            }
        }

        /// <summary>
        /// Drops all three services; the entity keeps raising property events but stops forcing
        /// detection until SetServices runs again.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }
        /// <summary>
        /// Does nothing while no detector is installed, so setters can call it without their own
        /// null check.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
        {
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }
        /// <summary>
        /// Sets the key to 0 without using the setter, so neither PropertyChanging nor
        /// PropertyChanged fires and change detection is not forced.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        #endregion

    }
}

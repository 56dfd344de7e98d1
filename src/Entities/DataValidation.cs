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
    /// Maps to the DataValidation table and holds one row's record ID, concurrency counter, table
    /// identifier and three hash byte arrays. Every mapped setter follows the same pattern: raise
    /// PropertyChanging, store the value, raise PropertyChanged, then ask the installed change
    /// detector to run.
    /// </summary>
    [Serializable]
    [Table("DataValidation")]
    public class DataValidation : VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices
    {
        #region Fields

        /// <summary>
        /// The setters write these backing fields, except that ResetEntityId writes _RecordID
        /// directly and RealId reads it without going through the property.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _TableIdentifier;
        private byte[] _SeedHash;
        private byte[] _FinalHash;
        private byte[] _Hash;

        /// <summary>
        /// The three service references are NonSerialized, so a deserialized instance has none of
        /// them until SetServices supplies them again.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

        public DataValidation()
        {
        }

        /// <summary>
        /// Takes two of the three services; the change-detection service is not passed here and
        /// arrives only through SetServices.
        /// </summary>
        public DataValidation(ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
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
                // The guard skips notification and change detection when the same value is
                // assigned, so writing back an unchanged key raises no events.
                if (this._RecordID != value)
                {
                    // Order matters for listeners: changing fires before the field is written and
                    // changed fires after it. The forced detection call that follows does nothing
                    // while _ForceDetectChanges is null.
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The Timestamp attribute makes EF Core treat this as a row-version concurrency token that
        /// the database generates.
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
                // Byte arrays compare by reference here, so assigning a new array with identical
                // contents still counts as a change and fires both events.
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
        [Column("TableIdentifier")]
        public int TableIdentifier
        {
            get
            {
                return this._TableIdentifier;
            }
            set
            {
                if (this._TableIdentifier != value)
                {
                    this.SendPropertyChanging();
                    this._TableIdentifier = value;
                    this.SendPropertyChanged("TableIdentifier");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("SeedHash")]
        public byte[] SeedHash
        {
            get
            {
                return this._SeedHash;
            }
            set
            {
                // The same reference comparison applies to SeedHash, FinalHash and Hash; changing
                // the current array in place bypasses the setter entirely and raises nothing.
                if (this._SeedHash != value)
                {
                    this.SendPropertyChanging();
                    this._SeedHash = value;
                    this.SendPropertyChanged("SeedHash");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("FinalHash")]
        public byte[] FinalHash
        {
            get
            {
                return this._FinalHash;
            }
            set
            {
                if (this._FinalHash != value)
                {
                    this.SendPropertyChanging();
                    this._FinalHash = value;
                    this.SendPropertyChanged("FinalHash");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("Hash")]
        public byte[] Hash
        {
            get
            {
                return this._Hash;
            }
            set
            {
                if (this._Hash != value)
                {
                    this.SendPropertyChanging();
                    this._Hash = value;
                    this.SendPropertyChanged("Hash");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Explicit interface member that returns the key from the backing field, skipping the
        /// public getter.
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
        /// One shared args instance with an empty property name is reused for every
        /// PropertyChanging raise, so handlers of that event cannot tell which property is about to
        /// change.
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
        /// Unlike the changing event, each call allocates fresh args that carry the property name
        /// passed by the setter.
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
        /// Fills only the slots that are still null and calls each factory only in that case. A
        /// lazy loader or load invoker given to the constructor is kept, and a second call changes
        /// nothing unless ClearServices ran first.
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
        /// After this, setters still raise both events but no longer trigger change detection until
        /// SetServices installs a detector again.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
        {
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }
        /// <summary>
        /// Writes the field directly, so no events fire and no detection runs; for example, a
        /// RecordID of 42 becomes 0 silently.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        #endregion

    }
}

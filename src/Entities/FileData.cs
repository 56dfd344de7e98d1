/*
 * Maps a row of the FileData table to an entity that reports its own edits. Each property setter
 * ignores an assignment of an equal value; otherwise it raises PropertyChanging and
 * PropertyChanged around the write, then asks the injected change detector to run. The lazy
 * loader, load invoker and change detector live in non-serialized fields, are filled by the
 * constructor or SetServices, and are dropped by ClearServices. While the detector is missing,
 * setters still raise events but trigger no detection. RealId and ResetEntityId read and zero the
 * key field directly.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Utilities.Context;
    using Microsoft.EntityFrameworkCore;
    using System.ComponentModel.DataAnnotations.Schema;

    [Serializable]
    [Table("FileData")]
    public class FileData : IBusinessEntity
    {
        public FileData()
        {
        }
        /// <summary>
        /// Chains to the empty constructor, then keeps the given services; SetServices later leaves
        /// these slots alone because they are no longer null.
        /// </summary>
        public FileData(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        private int _RecordID;
        private byte[] _ChangeCtr;
        private System.Guid _FileId;
        private byte[] _FileNumber;

        /// <summary>
        /// Non-serialized, so a deserialized instance comes back with these service slots null.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// One instance is shared by every object and every Changing event, so PropertyChanging
        /// never names the property, while PropertyChanged does.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set 
            {
                // Reached only for a new value; the order is Changing, write, Changed, then change
                // detection.
                if (_RecordID != value) 
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Timestamp]
        [System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set 
            {
                // Arrays compare by reference here, so assigning a new array with the same bytes
                // still raises both events.
                if (_ChangeCtr != value) 
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("FileId")]
        public System.Guid FileId
        {
            get { return _FileId; }
            set 
            {
                if (_FileId != value) 
                {
                    SendPropertyChanging();
                    _FileId = value;
                    SendPropertyChanged("FileId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("FileNumber")]
        public byte[] FileNumber
        {
            get { return _FileNumber; }
            set 
            {
                if (_FileNumber != value) 
                {
                    SendPropertyChanging();
                    _FileNumber = value;
                    SendPropertyChanged("FileNumber");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each factory is called only when its slot is null, so services set earlier, by the
        /// constructor or a prior call, are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader();
            }
            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker();
            }
            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges();
            }
        }

        /// <summary>
        /// After this, ForceDetectChanges does nothing until SetServices fills the slots again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field rather than RecordID, so no change events fire and no detection is
            // requested.
            _RecordID = 0;
        }
    }
}

/*
 * Stores one named saved selection as a mapped entity with a record key, a timestamp concurrency
 * token, a name and a selected item id. Each mapped setter ignores unchanged values, raises
 * PropertyChanging and PropertyChanged around the store, and then asks the injected
 * change-detection service to detect changes. The lazy loader, load invoker and change-detection
 * service come from the constructor or SetServices and are dropped by ClearServices. While the
 * services are absent, forced detection does nothing. Clone copies the persisted fields into a new
 * instance.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("SavedSelectedItem")]
    public class SavedSelectedItem : BusinessObject, IBusinessEntity, ISAPISavedSelectedItem
    {
        private int _RecordID;
        /// <summary>
        /// Row version used as an optimistic concurrency token; the Timestamp attribute makes the
        /// database supply it.
        /// </summary>
        private byte[] _ChangeCtr;
        private string _Name;
        private int _SelectedItemId;
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        public SavedSelectedItem()
        {

        }

        public SavedSelectedItem(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;

        }

        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                if (_RecordID != value)
                {
                    this.SendPropertyChanging();
                    _RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // byte[] compares by reference, so a new array with the same bytes still counts as
                // a change and raises events.
                if (_ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    _ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [StringLength(255)]
        [Column("Name")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    this.SendPropertyChanging();
                    _Name = value;
                    this.SendPropertyChanged("Name");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("SelectedItemId")]
        public int SelectedItemId
        {
            get
            {
                return _SelectedItemId;
            }
            set
            {
                if (_SelectedItemId != value)
                {
                    this.SendPropertyChanging();
                    _SelectedItemId = value;
                    this.SendPropertyChanged("SelectedItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Exposes the raw key field, the same value Id returns through RecordID.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return this._RecordID; }
        }

        /// <summary>
        /// A single shared instance with an empty property name, so PropertyChanging names no
        /// specific property and allocates nothing per call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        #region Services

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each service is taken from its factory only when it is not already set. Services
            // passed to the constructor or set by an earlier call are kept, and their factories
            // are never invoked.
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

        void IEntityServices.ClearServices()
        {
            // After this, ForceDetectChanges calls made by setters do nothing until SetServices
            // runs again.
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
            // Clears the key field directly and bypasses the RecordID setter, so no events fire
            // and no change detection is forced.
            _RecordID = 0;
        }

        #endregion

        public override Int32 Id
        {
            get { return RecordID; }
        }

        #region Cloneable

        public virtual ISAPISavedSelectedItem Clone()
        {
            // The key is copied into the field, while Name, SelectedItemId and ChangeCtr go
            // through their setters. The new instance has no subscribers and no services yet, so
            // those setters' events and forced detection have no effect.
            return new SavedSelectedItem { Name = this.Name, SelectedItemId = this.SelectedItemId, _RecordID = this.Id, ChangeCtr = this.ChangeCtr };
        }

        #endregion
    }
}

/*
 * Maps one row of the ItemImage table to an entity that holds an image as a byte array, a format
 * string and the owning item's id. Every public setter follows the same steps: it returns early
 * when the value is unchanged, raises PropertyChanging, stores the value, raises PropertyChanged
 * with the property name, then asks the injected change detector to rescan. The lazy loader, load
 * invoker and change detector come from the two-argument constructor or from
 * IEntityServices.SetServices, and ClearServices drops them. The IItemImage.ItemImage property
 * converts between System.Drawing images and the stored bytes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using BusinessObject = VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    [Serializable, Table("ItemImage")]
    public class ItemImage : BusinessObject, IBusinessEntity, ISAPIItemImage, IItemImage
    {
        #region Private Properties
        private int _RecordID;
        private byte[] _ChangeCtr;
        private byte[] _ImageBinary;
        private string _ImageFormat;
        private int _ItemId;
        /// <summary>
        /// Backing field of the private Item navigation; it is not serialized, so a deserialized
        /// entity has no loaded item until the lazy loader fills it.
        /// </summary>
        [NonSerialized] private Item _Item;
        /// <summary>
        /// The service fields are not serialized; after deserialization they stay null and every
        /// call through them is skipped by the null-conditional operators until SetServices runs
        /// again.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
#endregion

        #region Constructors
        public ItemImage()
        {
            _Item = null;
        }
        
        /// <summary>
        /// Supplies only the loader and invoker; the change detector can be set only through
        /// SetServices, and until then setters raise events but trigger no detection.
        /// </summary>
        public ItemImage(ILazyLoader lazyLoader, ILoadInvoker loadInvoker):this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Primary key, also exposed through Id and RealId; ResetEntityId writes the field
        /// directly, so that path raises no events and no detection.
        /// </summary>
        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Row version that Entity Framework uses as a concurrency token; arrays compare by
        /// reference here, so assigning a new array with equal bytes still counts as a change.
        /// </summary>
        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Raw image bytes; null means no image, which the IItemImage getter returns as a null
        /// Image.
        /// </summary>
        [Mapped]
        [Column("ImageBinary")]
        public byte[] ImageBinary
        {
            get { return _ImageBinary; }
            set
            {
                if (_ImageBinary != value)
                {
                    SendPropertyChanging();
                    _ImageBinary = value;
                    SendPropertyChanged("ImageBinary");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [StringLength(255)]
        [Column("ImageFormat")]
        public string ImageFormat
        {
            get { return _ImageFormat; }
            set
            {
                if (_ImageFormat != value)
                {
                    SendPropertyChanging();
                    _ImageFormat = value;
                    SendPropertyChanged("ImageFormat");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ItemId")]
        public int ItemId
        {
            get { return _ItemId; }
            set
            {
                if (_ItemId != value)
                {
                    SendPropertyChanging();
                    _ItemId = value;
                    SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// Private navigation to the owning item; each read asks the lazy loader to load the "Item"
        /// reference and then hands the current field to the load invoker before returning it.
        /// </summary>
        [Mapped]
        private Item Item
        {
            get
            {
                    _LazyLoader?.Load(this, "Item");
                _LoadInvoker?.Invoke(_Item);
                return _Item;
            }
            set
            {
                // _ItemId is written directly from the new item's RealId rather than through the
                // ItemId setter, so no ItemId notification is raised; a null item sets the id to
                // 0.
                if (!ReferenceEquals(_Item,value))
                {
                    SendPropertyChanging();
                    _Item = value;
                    SendPropertyChanged("Item");
                    if (value!=null)
                    {
                        _ItemId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ItemId = default(int);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        #region IPOCO Event Wireups
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One shared instance with an empty property name is passed to every PropertyChanging
        /// event, so listeners cannot tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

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

        #region IEntityServices Members
        /// <summary>
        /// Each factory is invoked only for a service that is still null, so a second call keeps
        /// services already assigned; ClearServices must run first to replace them.
        /// </summary>
        void IEntityServices.SetServices(
            Func<ILazyLoader> lazyLoader,
            Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
        {
            // Set _LazyLoader on the first call
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            // Set _LoadInvoker on the first call
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            // Set _ForceDetectChanges on the first call
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // If _ForceDetectChanges is defined, call it
            _ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// Zeroes the key field without notifications or change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        int IEntityServices.RealId => RecordID;
        #endregion

        #endregion

        #region Constructor Addition
        /// <summary>
        /// Sets ItemId and an empty ImageFormat through the setters; no change detector is attached
        /// yet, so the detection calls inside them do nothing.
        /// </summary>
        internal ItemImage(int itemId) : this()
        {
            ItemId = itemId;
            ImageFormat = string.Empty;
        }
        #endregion

        #region IDomainObject Members
         public override int Id
        {
            get { return RecordID; }
        }
        #endregion

        private byte[] ImageToBytes(Image img)
        {
            return EntityExtensions.ImageToBytes(img);
        }

        private Image BytesToImage(byte[] bytes)
        {
            return EntityExtensions.BytesToImage(bytes);
        }

        #region IItemImage Members

        /// <summary>
        /// The getter decodes a copy of the bytes made by ToArray; the setter encodes through the
        /// ImageBinary setter, and because the encoded array is a new reference, a non-null image
        /// always counts as a change.
        /// </summary>
        Image IItemImage.ItemImage
        {
            get
            {
                if ( ImageBinary == null )
                {
                    return null;
                }
                return BytesToImage( ImageBinary.ToArray() );
            }
            set
            {
                if ( value != null )
                {
                    ImageBinary = ImageToBytes( value );
                }
                else
                {
                    ImageBinary = null;
                }
            }
        }
        #endregion        
    }
}

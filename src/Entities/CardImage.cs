/*
 * A database entity for the CardImage table that stores one image as raw bytes, with a format
 * string and the key of its owning Card. Every mapped setter does the same thing: if the value
 * really changed, it raises PropertyChanging, stores the value, raises PropertyChanged with the
 * property name, then asks the injected change detector to run. The lazy loader, load invoker and
 * change detector come from the constructor or SetServices and are removed by ClearServices.
 * Because they are NonSerialized, a deserialized instance has none of them until SetServices is
 * called again. The Image property converts between a System.Drawing Image and ImageBinary through
 * EntityExtensions.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using VALNEVIK.Huxley.API.Entities;
using System.Drawing;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("CardImage")]
    public class CardImage : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, Services.API.Entities.ISAPICardImage
    {
        /// <summary>
        /// One instance is shared by every setter, so no new args object is made on each set. Its
        /// empty name does not say which property is changing, unlike the named args
        /// SendPropertyChanged builds.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        private int _RecordID;
        private byte[] _ChangeCtr;
        private byte[] _ImageBinary;
        private string _ImageFormat;
        private int _CardId;
        [NonSerialized]
        private Card _Card;
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        
        public CardImage()
        {
            this._Card = null;
        }

        /// <summary>
        /// The change detector is not set here, so until SetServices supplies one,
        /// ForceDetectChanges does nothing.
        /// </summary>
        public CardImage(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        [Mapped]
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
                if (this._RecordID != value)
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void SendPropertyChanging()
        {
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                // Arrays are compared by reference, so assigning a new array with identical bytes
                // still counts as a change and raises both events.
                if (this._ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("ImageBinary")]
        public byte[] ImageBinary
        {
            get
            {
                return this._ImageBinary;
            }
            set
            {
                if (this._ImageBinary != value)
                {
                    this.SendPropertyChanging();
                    this._ImageBinary = value;
                    this.SendPropertyChanged("ImageBinary");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("ImageFormat")]
        public string ImageFormat
        {
            get
            {
                return this._ImageFormat;
            }
            set
            {
                if (this._ImageFormat != value)
                {
                    this.SendPropertyChanging();
                    this._ImageFormat = value;
                    this.SendPropertyChanged("ImageFormat");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("CardId")]
        public int CardId
        {
            get
            {
                return this._CardId;
            }
            set
            {
                if (this._CardId != value)
                {
                    this.SendPropertyChanging();
                    this._CardId = value;
                    this.SendPropertyChanged("CardId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The getter first asks the lazy loader to fill the "Card" navigation, then passes the
        /// result to the load invoker. Both calls are null-conditional, so with no services it just
        /// returns the field. The setter copies the card's RealId into _CardId, for example 42 for
        /// a card whose RealId is 42, or 0 for null. It writes the field directly, so only "Card"
        /// is reported as changed, not "CardId".
        /// </summary>
        [MappedAttribute]
        private Card Card
        {
            get
            {
                this._LazyLoader?.Load(this, "Card");
                this._LoadInvoker?.Invoke(this._Card);


                return this._Card;
            }
            set
            {
                if (this._Card != value)
                {
                    this.SendPropertyChanging();
                    this._Card = value;
                    this.SendPropertyChanged("Card");

                    if (value != null)
                    {
                        this._CardId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._CardId = default;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Reads the backing field without any loading or notification.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return this._RecordID; }
        }

        /// <summary>
        /// Each factory is invoked only when its slot is empty. Services already given through the
        /// constructor are kept, and a repeated call creates nothing new.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (this._LazyLoader == null)
            {
                this._LazyLoader = lazyLoader.Invoke();
            }
            if (this._LoadInvoker == null)
            {
                this._LoadInvoker = loadInvoker.Invoke();
            }
            if (this._ForceDetectChanges == null)
            {
                this._ForceDetectChanges = forceDetectChanges.Invoke();
            }
            
        }

        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
            
        }

        /// <summary>
        /// Writes the field directly, so no change events fire and no change detection is
        /// requested.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        /// <summary>
        /// Assigns through the properties, but no handler can be attached yet and no detector is
        /// set, so this amounts to plain assignment. A cardId of 0 equals the default and raises
        /// nothing. ImageFormat starts as an empty string rather than null.
        /// </summary>
        internal CardImage(int cardId) : 
                this()
        {
            this.CardId = cardId;
            this.ImageFormat = string.Empty;
        }

		/// <summary>
		/// Exposes the key under the Id property of the base class.
		/// </summary>
		public override int Id {
			get {
				return this.RecordID;
			}
		}
        private byte[] ImageToBytes(Image img)
        {
            return EntityExtensions.ImageToBytes(img);
        }

        private Image BytesToImage(byte[] bytes)
        {
            return EntityExtensions.BytesToImage(bytes);
        }

        /// <summary>
        /// Each get decodes a new Image from a copy of the stored bytes, and returns null when no
        /// bytes are stored. Each set encodes a new array, so under the reference comparison in
        /// ImageBinary every assignment counts as a change. Assigning null clears the bytes.
        /// </summary>
        public Image Image
        {
            get
            {
                if (this.ImageBinary == null) return null;
                return this.BytesToImage(this.ImageBinary.ToArray());
            }
            set
            {
                if (value != null)
                {
                    this.ImageBinary = this.ImageToBytes(value);
                }
                else
                {
                    this.ImageBinary = null;
                }
            }
        }
    }
}

/*
 * Represents one row of the CardCustomFieldValue table: a string value of up to 4000 characters
 * held at a field index for one card. Every mapped setter ignores an unchanged value; otherwise it
 * raises PropertyChanging, stores the value, raises PropertyChanged and asks the injected change
 * detector to run. The Card navigation loads itself through the injected lazy loader. When Card is
 * set, the setter moves this entity between the cards' CardCustomFieldValue collections and copies
 * the card's id. Services come from the constructor or SetServices and are dropped by
 * ClearServices, and copies come from Clone or from a dynamic row through CreateFromDynamic.
 */
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Core;

using VALNEVIK.Huxley.Utilities.Context;
#region class - CardCustomFieldValue
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{

    ///<summary>
    ///This is a Custom Field for a Card (Customer). 
    ///</summary>
    [Serializable]
    [Table("CardCustomFieldValue")]
    public class CardCustomFieldValue : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
, VALNEVIK.Huxley.Services.API.Entities.ISAPICardCustomFieldValue
    {

        #region Local variables
        /// <summary>
        /// Backing fields for the mapped properties. ResetEntityId, the Card setter and
        /// CreateFromDynamic write some of these fields directly instead of through the property
        /// setters, so those writes raise no events.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _CardRecordId;
        private int _FieldIndex;
        private string _Value;
        private Card _Card;
        #endregion Local variables


        // Lazy Loading
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        // Tracking
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        // Tracking Changes
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;


        #region Constructors
        /// <summary>
        /// Subscribes the instance's own OnPropertyChangedEvent handler to PropertyChanged. Every
        /// constructor reaches this through the default constructor, including the lazy-loading and
        /// copy constructors.
        /// </summary>
        void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        ///<summary>
        /// Default Constructor
        ///</summary>
        public CardCustomFieldValue()
        {
            this._Card = null;
            OnCreated();
        }

        /// <summary>
        /// Used when the loader and invoker are known at creation. A later SetServices keeps both
        /// and fills only the change detector, because it replaces only null slots.
        /// </summary>
        public CardCustomFieldValue(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        #endregion Constructors


        #region Mapped Properties

        /// <summary>
        /// Primary key. Changing it raises both events and forces change detection, whereas
        /// ResetEntityId zeroes the field silently.
        /// </summary>
        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public  int RecordID 
        {
            get { return this._RecordID; }
            set
            {
                if ((this._RecordID != value))
                {
					SendPropertyChanging();
                    this._RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Concurrency token. The != test compares array references, so assigning a new array with
        /// the same bytes still counts as a change and raises the events.
        /// </summary>
        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public  byte[] ChangeCtr 
        {
            get { return this._ChangeCtr; }
            set
            {
                if ((this._ChangeCtr != value))
                {
					SendPropertyChanging();
                    this._ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Foreign key to the card. Setting it directly touches neither the Card navigation nor any
        /// card's collection, so the id and the navigation can name different cards.
        /// </summary>
        [MappedAttribute]
        [Column("CardRecordId")]
        public  int CardRecordId 
        {
            get { return this._CardRecordId; }
            set
            {
                if ((this._CardRecordId != value))
                {
					SendPropertyChanging();
                    this._CardRecordId = value;
                    SendPropertyChanged("CardRecordId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("FieldIndex")]
        public  int FieldIndex 
        {
            get { return this._FieldIndex; }
            set
            {
                if ((this._FieldIndex != value))
                {
					SendPropertyChanging();
                    this._FieldIndex = value;
                    SendPropertyChanged("FieldIndex");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Strings are compared by content, so assigning an equal string raises no events.
        /// StringLength caps the value at 4000 characters.
        /// </summary>
        [MappedAttribute]
        [StringLength(4000)]
        [Column("Value")]
        public  string Value 
        {
            get { return this._Value; }
            set
            {
                if ((this._Value != value))
                {
					SendPropertyChanging();
                    this._Value = value;
                    SendPropertyChanged("Value");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public Card Card
        {
            // Loads the navigation first and then hands the loaded card to the load invoker, so
            // the invoker sees the same reference the getter returns. With no services attached,
            // both calls are skipped and the field is returned as it is.
            get
            {
				this._LazyLoader?.Load(this, "Card");

                _LoadInvoker?.Invoke(_Card);

                return this._Card;
            }
            set
            {
                // newValue holds the card being replaced, not the incoming one. For example,
                // moving from card A to card B removes this entity from A's collection, adds it to
                // B's collection and sets _CardRecordId to B's RealId. Setting null instead leaves
                // _CardRecordId at 0.
                var newValue = _Card;
                if (this._Card != value)
                {
                    SendPropertyChanging();
                    if (newValue != null)
                    {
                        // The field is cleared before Remove, so any code reached from Remove that
                        // reads _Card sees null rather than the card being left.
                        this._Card = null;
                        newValue.CardCustomFieldValue.Remove(this);
                    }
                    this._Card = value;
                    if (value != null)
                    {
                        value.CardCustomFieldValue.Add(this);
                        // The id is copied once, when the card is assigned, and this class does
                        // not update it if the card's id changes later.
                        this._CardRecordId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._CardRecordId = 0;
                    }
                    SendPropertyChanged("Card");
                    ((IEntityServices)this).ForceDetectChanges();
                }

            }
        }


        /// <summary>
        /// Returns the key field directly, bypassing the RecordID property.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }


        #endregion Mapped Properties


  

        #region INotifyPropertyChanging Members

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// A single shared args instance with an empty property name is reused for every change, so
        /// PropertyChanging handlers cannot tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        protected virtual void SendPropertyChanging()
        { 
		    if ((this.PropertyChanging != null))
		    {
    			this.PropertyChanging.Invoke(this, emptyChangingEventArgs);
    		} 
        } 
        #endregion INotifyPropertyChanging Members

        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Unlike PropertyChanging, a new args object is built on each call and carries the name of
        /// the property that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        { 
		    if ((this.PropertyChanged != null))
		    {
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
    		} 
        } 
        #endregion INotifyPropertyChanged Members

     
        #region Service Methods

        /// <summary>
        /// Each service is set only if its slot is still null, and its factory is invoked only in
        /// that case. Services passed to the constructor therefore survive, and repeated calls
        /// replace nothing.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (this._LazyLoader == null)
            {
                this._LazyLoader = lazyLoader.Invoke();
            }
     

            if (this._LoadInvoker == null) {
                this._LoadInvoker = loadInvoker.Invoke();
            }

            if (this._ForceDetectChanges == null)
            {
                this._ForceDetectChanges = forceDetectChanges.Invoke();
            }

        }

        /// <summary>
        /// After this call the Card getter returns the field without loading, and setters stop
        /// forcing change detection, until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        /// <summary>
        /// Every mapped setter calls this after raising PropertyChanged. It does nothing while no
        /// change detector is attached.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Zeroes the key field directly, raising no events and forcing no change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        /// <summary>
        ///  Get the DB generated Id
        /// </summary>
        public override int Id 
        {
          get { return RecordID; }
        }

        #endregion Service Methods



        #region Clone

        /// <summary>
        /// Runs the default constructor first, so the copy has the PropertyChanged subscription and
        /// no services, and then lets CopyEntity fill it from the source.
        /// </summary>
        protected CardCustomFieldValue(CardCustomFieldValue source) : this()
		{
            CopyEntity(source);
		}
        
        /// <summary>
        /// Alias for FieldIndex that goes through the FieldIndex setter, so writes through Index
        /// raise the same events.
        /// </summary>
        public int Index { get { return this.FieldIndex; } set { this.FieldIndex = value; } }

        /// <summary>
        /// Both Clone entry points build the copy through the protected copy constructor, so the
        /// copy starts with no lazy-loading or change-detection services.
        /// </summary>
        Huxley.Services.API.Entities.ISAPICardCustomFieldValue Huxley.API.Core.ICloneable<Huxley.Services.API.Entities.ISAPICardCustomFieldValue>.Clone()
        {
            return new CardCustomFieldValue(this);
        }

        public Huxley.Services.API.Entities.ISAPICardCustomFieldValue Clone()
        {
            return new CardCustomFieldValue(this);
        }

		#endregion Clone
        
        /// <summary>
        /// Builds an entity straight from a dynamic row whose member names carry the
        /// CustomFieldValue prefix. Fields are written directly, so no events fire, no services are
        /// attached and the entity is not added to the card's CardCustomFieldValue collection.
        /// _CardRecordId is taken from the row, not from card. Member names bind at runtime, so a
        /// missing member fails only when this method runs.
        /// </summary>
        internal static CardCustomFieldValue CreateFromDynamic(dynamic dynObj, Card card)
        {
            var newCardCFV = new CardCustomFieldValue();

            newCardCFV._RecordID = dynObj.CustomFieldValueRecordID;
            newCardCFV._ChangeCtr = dynObj.CustomFieldValueChangeCtr;
            newCardCFV._CardRecordId = dynObj.CustomFieldValueCardRecordId;
            newCardCFV._FieldIndex = dynObj.CustomFieldValueFieldIndex;
            newCardCFV._Value = dynObj.CustomFieldValueValue;
            newCardCFV._Card = card;

            return newCardCFV;
        }
    }
}
#endregion class - CardCustomFieldValue

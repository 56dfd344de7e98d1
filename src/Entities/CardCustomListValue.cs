/*
 * Represents one row of the CardCustomListValue table, linking a card to a custom list value
 * through their two ids. Every mapped setter ignores an unchanged value; otherwise it raises
 * PropertyChanging, stores the value, raises PropertyChanged and asks the injected change detector
 * to run. The Card and CustomListValue navigations load through the injected lazy loader. When
 * either is set, the setter moves this link between the matching CardCustomListValue collections
 * and copies the target's id into the foreign key. Services come from the constructor or
 * SetServices and are dropped by ClearServices, and Clone builds copies.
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
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{

    /// <summary>
    /// This table links cards to the actual values within custom lists.
    /// </summary>
    [Serializable]
    [Table("CardCustomListValue")]
    public class CardCustomListValue : DatabaseEntityBase, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
, Huxley.API.Core.ICloneable<CardCustomListValue>
    {

        #region Local variables
        /// <summary>
        /// Backing fields for the mapped properties. The navigation setters write the two
        /// foreign-key fields directly, and ResetEntityId writes _RecordID directly, so those
        /// writes raise no events of their own.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _CardRecordId;
        private int _CustomListValueId;
        private Card _Card;
        private CustomListValue _CustomListValue;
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

        ///<summary>
        /// Default Constructor
        ///</summary>
        public CardCustomListValue()
        {
            // Starts both navigations empty. Unlike CardCustomFieldValue, this constructor
            // subscribes no handler of its own.
            this._Card = null;
            this._CustomListValue = null;
        }

        /// <summary>
        /// Used when the loader and invoker are known at creation. A later SetServices keeps both
        /// and fills only the change detector, because it replaces only null slots.
        /// </summary>
        public CardCustomListValue(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
        /// Concurrency token. The != test compares array references, so a new array with identical
        /// bytes still counts as a change.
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
        /// Foreign key to the card. Setting it directly leaves the Card navigation and the card
        /// collections untouched, so the id and the navigation can disagree.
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

        /// <summary>
        /// Foreign key to the list value. As with CardRecordId, setting it does not update the
        /// CustomListValue navigation.
        /// </summary>
        [MappedAttribute]
        [Column("CustomListValueId")]
        public  int CustomListValueId 
        {
            get { return this._CustomListValueId; }
            set
            {
                if ((this._CustomListValueId != value))
                {
					SendPropertyChanging();
                    this._CustomListValueId = value;
                    SendPropertyChanged("CustomListValueId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public Card Card
        {
            // Loads the navigation first and then passes the loaded card to the load invoker. With
            // no services attached, both steps are skipped and the field is returned unchanged.
            get
            {
				this._LazyLoader?.Load(this, "Card");

                _LoadInvoker?.Invoke(_Card);

                return this._Card;
            }
            set
            {
                // newValue holds the card being replaced. For example, moving from card A to card
                // B removes this link from A's CardCustomListValue collection, adds it to B's
                // collection and copies B's RealId. Setting null leaves _CardRecordId at 0.
                var newValue = _Card;
                if (this._Card != value)
                {
                    SendPropertyChanging();
                    if (newValue != null)
                    {
                        // The field is cleared before Remove, so any code reached from Remove that
                        // reads _Card sees null rather than the card being left.
                        this._Card = null;
                        newValue.CardCustomListValue.Remove(this);
                    }
                    this._Card = value;
                    if (value != null)
                    {
                        value.CardCustomListValue.Add(this);
                        // The id is copied once, when the card is assigned, and is not updated
                        // here if the card's id changes later.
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

        [MappedAttribute]
        public CustomListValue CustomListValue
        {
            // Loads the list value first and then passes it to the load invoker, so the invoker
            // sees the reference this getter returns.
            get
            {
				this._LazyLoader?.Load(this, "CustomListValue");

                _LoadInvoker?.Invoke(_CustomListValue);

                return this._CustomListValue;
            }
            set
            {
                // Same pattern as Card: the link is detached from the old list value's
                // CardCustomListValue collection, attached to the new one, and _CustomListValueId
                // follows the new value's RealId, or 0 for null.
                var newValue = _CustomListValue;
                if (this._CustomListValue != value)
                {
                    SendPropertyChanging();
                    if (newValue != null)
                    {
                        this._CustomListValue = null;
                        newValue.CardCustomListValue.Remove(this);
                    }
                    this._CustomListValue = value;
                    if (value != null)
                    {
                        value.CardCustomListValue.Add(this);
                        this._CustomListValueId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._CustomListValueId = 0;
                    }
                    SendPropertyChanged("CustomListValue");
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
        /// A new args object is built on each call and carries the changed property's name.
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
        /// that case, so constructor-supplied services survive repeated calls.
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
        /// After this call both navigation getters return their fields without loading, and setters
        /// stop forcing change detection, until SetServices runs again.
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

        #endregion Service Methods



        #region Clone

        /// <summary>
        /// Runs the default constructor first, so the copy starts with empty navigations and no
        /// services, and then lets CopyEntity fill it from the source.
        /// </summary>
        protected CardCustomListValue(CardCustomListValue source) : this()
		{
            CopyEntity(source);
		}
        
        /// <summary>
        /// Returns a new instance built through the copy constructor, so the clone starts with no
        /// lazy-loading or change-detection services.
        /// </summary>
        public CardCustomListValue Clone() { return new CardCustomListValue(this); }
		#endregion Clone
        
    }
}

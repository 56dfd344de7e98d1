using System;
using System.Data;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the target table <b>CardTagMapping</b>.<br/><br/>
	/// Informal description of the target table:<br/>
	/// A card tag mapping table through which a card can be mapped to a tag..<br/>
	/// </summary>
	[Serializable()]
	[System.ComponentModel.DataAnnotations.Schema.Table("CardTagMapping")]
	public class CardTagMapping : BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, ISAPICardTagMapping
	{
		#region ' private fields and constructors '
		#region ' primary key backing fields '
		private Int32 _RecordID;
		#endregion
		
		#region ' non-primary key backing fields '
		private Byte[] _ChangeCtr;
		private Int32 _CardId;
		private Int32 _TagId;
		private Card _Card;
		[NonSerialized] private Tag _Tag;
		#endregion
		
		#region ' constructors '
		/// <summary>
		/// One shared instance with an empty property name is reused for every changing notice, so
		/// handlers of PropertyChanging cannot tell which property is about to change.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private void OnCreated()
        {
            // Subscribes the entity to its own change notices. This runs in every constructor, so
            // copies and objects built from query rows are wired up too.
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
        }

		/// <summary>
		/// Constructor.
		/// </summary>
		public CardTagMapping()
		{
			_Card = null;
			_Tag = null;
			OnCreated();
		}

		/// <summary>
		/// Constructor with injected loading services.
		/// </summary>
		public CardTagMapping(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
			: this()
		{
			// These fields are NonSerialized, so after deserialization they are null until
			// SetServices injects them again.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion
		#endregion
		
		#region ' public properties and methods '
		#region ' primary key public properties '
		/// <summary>
		/// Target Database Table Column: <b>RecordID</b><br/>
		/// Database Type: <b>Int</b><br/>
		/// Database Check Constraint: <b>None</b><br/>
		/// Database Default: <b>None</b>.<br/>
		/// <br/>
		/// RecordID is the primary key; it is a corporate identifier. Generated Entity Property.<br/>
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public Int32 RecordID
		{
			get { return _RecordID; }
			set
			{
				// Setting the current value raises no notices and does not force change detection.
				if (_RecordID != value)
				{
					this.SendPropertyChanging();
					_RecordID = value;
					this.SendPropertyChanged("RecordID");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion
		
		#region ' non-primary key public properties '
		/// <summary>
		/// Target Database Table Column: <b>ChangeCtr</b><br/>
		/// Database Type: <b>Timestamp</b><br/>
		/// Database Check Constraint: <b>None</b><br/>
		/// Database Default: <b>None</b>.<br/>
		/// <br/>
		/// RowVersion is the default concurrency column; it is a physical implementation column. Generated Entity Property.<br/>
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Compares array references, not contents, so a new array with the same bytes
				// still counts as a change.
				if (_ChangeCtr != value)
				{
					this.SendPropertyChanging();
					_ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Target Database Table Column: <b>CardId</b><br/>
		/// Database Type: <b>Int</b><br/>
		/// Database Check Constraint: <b>None</b><br/>
		/// Database Default: <b>None</b>.<br/>
		/// <br/>
		/// Generated Entity Property, it models the foreign key relationship between CardTagMapping and Card.<br/>
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("CardId")]
		public Int32 CardId
		{
			get { return _CardId; }
			set
			{
				if (_CardId != value)
				{
					this.SendPropertyChanging();
					_CardId = value;
					this.SendPropertyChanged("CardId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Target Database Table Column: <b>TagId</b><br/>
		/// Database Type: <b>Int</b><br/>
		/// Database Check Constraint: <b>None</b><br/>
		/// Database Default: <b>None</b>.<br/>
		/// <br/>
		/// Generated Entity Property, it models the foreign key relationship between CardTagMapping and Tag.<br/>
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("TagId")]
		public Int32 TagId
		{
			get { return _TagId; }
			set
			{
				if (_TagId != value)
				{
					this.SendPropertyChanging();
					_TagId = value;
					this.SendPropertyChanged("TagId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        /// <summary>
        /// Target Database Table Column: <b>Card</b><br/>
        /// Generated Entity Property, it models the the Many To One relationship cardTagMap:card
        /// </summary>
        [MappedAttribute]
        public Card Card
        {
            get
            {
                // Asks the injected lazy loader to fill the Card navigation before the field is
                // read; when no loader is injected, the getter returns whatever _Card already
                // holds, which may be null.
                _LazyLoader?.Load(this, "Card");
                _LoadInvoker?.Invoke(_Card);
                return _Card;
            }
            set
            {
                // Keeps both sides of the link in step: the mapping leaves the old card's
                // CardTagMapping collection and joins the new card's, and CardId follows the
                // card's RealId.
                var previousCard = _Card;
                if (previousCard != value)
                {
                    this.SendPropertyChanging();
                    
                    if (previousCard != null)
                    {
                        // Clears the field before removing from the old card's collection, so any
                        // code run by that removal already sees this mapping as detached.
                        _Card = null;
                        previousCard.CardTagMapping.Remove(this);
                    }

                    _Card = value;

                    if (value != null)
                    {
                        value.CardTagMapping.Add(this);
                        // CardId is written straight to the backing field, so no CardId change
                        // notice is raised; only "Card" is reported. A card that has not been
                        // saved yet can give a RealId of 0 here.
                        _CardId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the card resets the key to 0 rather than keeping a dangling id.
                        _CardId = 0;
                    }

                    this.SendPropertyChanged("Card");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		/// <summary>
		/// Target Database Table Column: <b>Tag</b><br/>
		/// Generated Entity Property, it models the the Many To One relationship cardTag:cardTagMap
		/// </summary>
		[MappedAttribute]
		private Tag Tag
		{
			get 
			{ 
                _LazyLoader?.Load(this, "Tag");
                _LoadInvoker?.Invoke(_Tag);
				return _Tag; 
			}
			set
			{ 
				// Unlike Card, setting Tag does not update any collection on the tag; only the
				// TagId key is kept in step.
				if (_Tag != value) 
				{ 
					this.SendPropertyChanging();
					_Tag = value; 
					this.SendPropertyChanged("Tag");
					if (value != null) 
					{
                        // TagId is set after the "Tag" change notice has been raised, so listeners
                        // handling that notice still read the old TagId.
                        _TagId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    } 
                    else 
                    {
                        _TagId = 0;
                    }
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				} 
            }
        }

        #endregion

        #endregion
        
		#region ' IEntity Implementation '

        int VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }


        #region ' INotifyPropertyChanging Implementation '
		[field: NonSerialized] 
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		protected virtual void SendPropertyChanging()
		{
			var eh = this.PropertyChanging;
			if (eh != null)
			{
				eh.Invoke(this, emptyChangingEventArgs);
			}
		}
		#endregion

		#region ' INotifyPropertyChanged Implementation '

		[field: NonSerialized] 
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanged(string propertyName)
		{
			var eh = this.PropertyChanged;
			if (eh != null)
			{
				eh.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

        #region ' Inject Services '
                                                                            
        /// <summary>
        /// Fills only services that are still null and never replaces ones already injected; each
        /// factory is invoked only when its service is missing.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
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

        /// <summary>
        /// After clearing, the navigation getters stop lazy loading and ForceDetectChanges does
        /// nothing until services are injected again.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [NonSerialized]
        protected VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Does nothing when no change-detection service is injected, so setters on a detached
        /// entity only raise notices.
        /// </summary>
        void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
        {
            if (this._ForceDetectChanges != null) 
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }

		void VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no notices are raised and no change detection is
			// forced.
			_RecordID = 0; 
		}

        #endregion

		#endregion

        #region ISAPICardTagMapping Members

        public override int Id
        {
            get
            {
                return this.RecordID;
            }
        }

        #endregion

        #region API

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="source"> Source to clone from.</param>
        protected CardTagMapping(CardTagMapping source)
            : this()
        {
            // The copy is made after this() has run, so the copy already listens to its own change
            // notices; loading services are not passed in by this constructor.
            CopyEntity(source);
        }

        /// <summary>
        /// Clone Function.
        /// </summary>
        public ISAPICardTagMapping Clone()
        {
            return new CardTagMapping(this);
        }

        /// <summary>
        /// Create From Dynamic.
        /// </summary>
        /// <param name="dynObj"> Dynamic object to create from.</param>
        /// <param name="card">Parent Card entity.</param>
        internal static CardTagMapping CreateFromDynamic(dynamic dynObj, Card card)
        {
            var obj = new CardTagMapping();
            // Row columns are read under the CardTagMapping prefix, for example
            // CardTagMappingRecordID. Fields are set directly, so no notices are raised.
            obj._RecordID = dynObj.CardTagMappingRecordID;
            obj._ChangeCtr = dynObj.CardTagMappingChangeCtr;
            obj._CardId = dynObj.CardTagMappingCardId;
            obj._TagId = dynObj.CardTagMappingTagId;
            // Only this mapping's _Card field is set; it is not added to the card's CardTagMapping
            // collection, so the caller has to keep that collection in step itself.
            obj._Card = card;
           
            return obj;
        }

        #endregion
    }
}

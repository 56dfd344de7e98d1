/*
 * Maps a purchase quote template to a database row: header fields, links to card, category,
 * currency, shipping method and terms, and a set of line templates. Each setter that changes a
 * value raises changing and changed events, then asks the injected change-detection service to
 * rescan; setters for linked entities also refresh the matching foreign-key field. Line totals are
 * worked out on demand through lazily built amount objects. Before insert or update, the cached
 * terms value object is written back into the Term entity, the line facet prepares the lines, and
 * the stored Amount is overwritten with the total of the lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {

	using System;
	using System.Data.SqlTypes;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using Convert = System.Convert;
	using System.Collections.Generic;
	using System.Linq;

	using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API.Templates;
    using VALNEVIK.Huxley.Services.API.Validation;

    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Enums;


    /// <summary>
    /// Mapped to the PurchaseQuoteTemplate table. The generic and non-generic line-collection views
    /// both return the same facet's Lines, so either one sees the same tracked lines.
    /// </summary>
    [System.Serializable()]
	[System.ComponentModel.DataAnnotations.Schema.TableAttribute("PurchaseQuoteTemplate")]
	public class PurchaseQuoteTemplate : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject , VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Services.API.Templates.ISAPIPurchaseQuoteTemplate, VALNEVIK.Huxley.Services.API.Validation.ISalePurchaseRoot, VALNEVIK.Huxley.Services.API.Validation.IShipping, VALNEVIK.Huxley.Services.API.Validation.IEventRoot, VALNEVIK.Huxley.Services.API.Validation.ITransferEvent, VALNEVIK.Huxley.Services.API.Validation.ITemplateRoot, VALNEVIK.Huxley.BusinessLayer.API.ILineCollection<IPurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteLineTemplateBase, PurchaseQuoteLineTemplateBase>, VALNEVIK.Huxley.BusinessLayer.API.ILineCollection
	{

		#region "Private variables"

		/// <summary>
		/// Primary key. IEntityServices.RealId and Id both return this field, so any entity that
		/// links to this template reads its key from here.
		/// </summary>
		private int _RecordID;
		/// <summary>
		/// Concurrency token marked with Timestamp; the setter's != compares array references, so
		/// assigning a new array with the same bytes still raises events.
		/// </summary>
		private byte[] _ChangeCtr;
		private System.DateTime _DateCreated;
		private string _Description;
		private string _Memo;
		private System.Nullable<int> _CategoryId;
		private decimal _Amount;
		private decimal _AmountForeign;
		private System.Nullable<int> _CardId;
		private string _Address;
		private System.Nullable<int> _SessionId;
		private System.Nullable<int> _ForeignCurrencyId;
		private string _ForeignCurrencyCode;
		private string _Comment;
		private System.Nullable<int> _ShippingMethodId;
		private System.Nullable<int> _TermsId;
		private System.Nullable<int> _DeliveryIntention;
		private bool _TaxInclusiveAmounts;
		private System.Nullable<bool> _SaveChanges;
		/// <summary>
		/// Navigation fields marked NonSerialized are null after deserialization; only _Term below
		/// is serialized along with the template.
		/// </summary>
		[field: NonSerialized]
		private Card _Card;
		[field: NonSerialized]
		private Category _Category;
		[field: NonSerialized]
		private Currency _Currency;
		[field: NonSerialized]
		private ShippingMethod _ShippingMethod;
		private Term _Term;
		/// <summary>
		/// Backing set for the lines; the constructor creates it as a NotifyingHashSet whose attach
		/// and detach callbacks keep each line's back-reference in step.
		/// </summary>
		private ICollection<PurchaseQuoteLineTemplateBase> _PurchaseQuoteLineTemplate;
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		/// <summary>
		/// Holds the line-handling logic; it reads the lines and DirtyPropertyNames through
		/// delegates, which OnDeserialized rebinds and Copy replaces.
		/// </summary>
		private LineCollectionFacet<IPurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteLineTemplateBase, PurchaseQuoteLineTemplateBase> _lineCollectionFacet;
		/// <summary>
		/// Computed amount wrappers are not serialized; the interface getters build them on first
		/// read and OnDeserialized rebuilds them.
		/// </summary>
		[NonSerialized]
		private IAmount _amount;
		[NonSerialized]
		private IAmount _effectiveTaxAmount;
        /// <summary>
        /// Cached terms value object, created from Term on first read of CreditTermsInternal and
        /// written back into Term before insert or update.
        /// </summary>
        private TermVO _termVO;
        #endregion
        
		#region "Extensibility Method Definitions"

		/// <summary>
		/// Runs only from the parameterless constructor, after the line set exists. The facet goes
		/// first, and the PropertyChanged handler is attached before the default values below are
		/// assigned, so those assignments already reach OnPropertyChangedEvent.
		/// </summary>
		private void OnCreated() {
			_lineCollectionFacet = new LineCollectionFacet<IPurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteLineTemplateBase, PurchaseQuoteLineTemplateBase, PurchaseQuoteSubTotalLineTemplate>(this, () => PurchaseQuoteLineTemplate, ()=>DirtyPropertyNames);
			PropertyChanged += OnPropertyChangedEvent;
			
			// Goes through the DateCreated setter, so the value is checked against the SqlDateTime
			// range.
			DateCreated = DateUtility.NowForServices();
			
			Description = string.Empty;

            // Uses the Term setter rather than the field, so the new Term's PurchaseQuoteTemplate
            // collection gains this template and _TermsId takes the term's RealId.
            Term = new Term();
        }
		#endregion
		
		/// <summary>
		/// Sets the navigation fields to null first, then builds the line set with attach and
		/// detach callbacks; the copy and service constructors both chain here.
		/// </summary>
		public PurchaseQuoteTemplate()
		{
			_Card = null;
			_Category = null;
			_Currency = null;
			_ShippingMethod = null;
			_Term = null;
			_PurchaseQuoteLineTemplate = new NotifyingHashSet<PurchaseQuoteLineTemplateBase>(this, attach_PurchaseQuoteLineTemplate, detach_PurchaseQuoteLineTemplate);
			OnCreated();
		}

		/// <summary>
		/// Services given here stay in place, because SetServices only fills slots that are still
		/// null; _ForceDetectChanges stays null until SetServices supplies it.
		/// </summary>
		public PurchaseQuoteTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
        #region MappedProperties

		[Mapped]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get
			{ 
				return _RecordID;
			}
			set
			{
				// An assignment of the current value raises nothing. Otherwise the setter runs the
				// steps every scalar setter uses: changing event, store, changed event with the
				// property name, then ForceDetectChanges, which does nothing when no service is
				// set.
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{ 
				return _ChangeCtr;
			}
			set
			{
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DateCreated", TypeName = "datetime")]
		public System.DateTime DateCreated
		{
			get
			{ 
				return _DateCreated;
			}
			set
			{
				if(_DateCreated != value)
				{
					// Rejects dates that SQL datetime cannot hold; for example default(DateTime)
					// is below SqlDateTime.MinValue and throws HuxleyDataException, leaving the
					// field and events untouched.
					if(value < (System.DateTime)SqlDateTime.MinValue || value > (System.DateTime)SqlDateTime.MaxValue)
					{
						throw new HuxleyDataException(ExceptionCodes.ValidationInvalidParameter, "Invalid Date", value);
					}
					SendPropertyChanging();
					_DateCreated = value;
					SendPropertyChanged("DateCreated");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.StringLength(255)]
		[System.ComponentModel.DataAnnotations.Schema.Column("Description")]
		public string Description
		{
			get
			{ 
				return _Description;
			}
			set
			{
				if(_Description != value)
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.StringLength(255)]
		[System.ComponentModel.DataAnnotations.Schema.Column("Memo")]
		public string Memo
		{
			get
			{ 
				return _Memo;
			}
			set
			{
				if(_Memo != value)
				{
					SendPropertyChanging();
					_Memo = value;
					SendPropertyChanged("Memo");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CategoryId")]
		public System.Nullable<int> CategoryId
		{
			get
			{ 
				return _CategoryId;
			}
			set
			{
				if(_CategoryId != value)
				{
					SendPropertyChanging();
					_CategoryId = value;
					SendPropertyChanged("CategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("Amount")]
		public decimal Amount
		{
			get
			{ 
				return _Amount;
			}
			set
			{
				if(_Amount != value)
				{
					try
					{
						// The converted result is discarded; the call only rejects values that do
						// not fit decimal(19,6). That leaves 13 integer digits, so 12345678901234m
						// throws and is wrapped in HuxleyDataException before any event is raised.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.ValidationInvalidParameter, ex);
					}
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("AmountForeign")]
		public decimal AmountForeign
		{
			get
			{ 
				return _AmountForeign;
			}
			set
			{
				if(_AmountForeign != value)
				{
					try
					{
						// Same decimal(19,6) limit as Amount, checked before the field changes.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception ex)
					{
						throw new HuxleyDataException(ExceptionCodes.ValidationInvalidParameter, ex);
					}
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged("AmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CardId")]
		public System.Nullable<int> CardId
		{
			get
			{ 
				return _CardId;
			}
			set
			{
				if(_CardId != value)
				{
					SendPropertyChanging();
					_CardId = value;
					SendPropertyChanged("CardId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.StringLength(4000)]
		[System.ComponentModel.DataAnnotations.Schema.Column("Address")]
		public string Address
		{
			get
			{ 
				return _Address;
			}
			set
			{
				if(_Address != value)
				{
					SendPropertyChanging();
					_Address = value;
					SendPropertyChanged("Address");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("SessionId")]
		public System.Nullable<int> SessionId
		{
			get
			{ 
				return _SessionId;
			}
			set
			{
				if(_SessionId != value)
				{
					SendPropertyChanging();
					_SessionId = value;
					SendPropertyChanged("SessionId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("ForeignCurrencyId")]
		public System.Nullable<int> ForeignCurrencyId
		{
			get
			{ 
				return _ForeignCurrencyId;
			}
			set
			{
				if(_ForeignCurrencyId != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyId = value;
					SendPropertyChanged("ForeignCurrencyId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.StringLength(3)]
		[System.ComponentModel.DataAnnotations.Schema.Column("ForeignCurrencyCode")]
		public string ForeignCurrencyCode
		{
			get
			{ 
				return _ForeignCurrencyCode;
			}
			set
			{
				if(_ForeignCurrencyCode != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyCode = value;
					SendPropertyChanged("ForeignCurrencyCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.StringLength(2000)]
		[System.ComponentModel.DataAnnotations.Schema.Column("Comment")]
		public string Comment
		{
			get
			{ 
				return _Comment;
			}
			set
			{
				if(_Comment != value)
				{
					SendPropertyChanging();
					_Comment = value;
					SendPropertyChanged("Comment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("ShippingMethodId")]
		public System.Nullable<int> ShippingMethodId
		{
			get
			{ 
				return _ShippingMethodId;
			}
			set
			{
				if(_ShippingMethodId != value)
				{
					SendPropertyChanging();
					_ShippingMethodId = value;
					SendPropertyChanged("ShippingMethodId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("TermsId")]
		public System.Nullable<int> TermsId
		{
			get
			{ 
				return _TermsId;
			}
			set
			{
				if(_TermsId != value)
				{
					SendPropertyChanging();
					_TermsId = value;
					SendPropertyChanged("TermsId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DeliveryIntention")]
		public System.Nullable<int> DeliveryIntention
		{
			get
			{ 
				return _DeliveryIntention;
			}
			set
			{
				if(_DeliveryIntention != value)
				{
					SendPropertyChanging();
					_DeliveryIntention = value;
					SendPropertyChanged("DeliveryIntention");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("TaxInclusiveAmounts")]
		public bool TaxInclusiveAmounts
		{
			get
			{ 
				return _TaxInclusiveAmounts;
			}
			set
			{
				if(_TaxInclusiveAmounts != value)
				{
					SendPropertyChanging();
					_TaxInclusiveAmounts = value;
					SendPropertyChanged("TaxInclusiveAmounts");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("SaveChanges")]
		public System.Nullable<bool> SaveChanges
		{
			get
			{ 
				return _SaveChanges;
			}
			set
			{
				if(_SaveChanges != value)
				{
					SendPropertyChanging();
					_SaveChanges = value;
					SendPropertyChanged("SaveChanges");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Card Card
		{
			get
			{
				// Asks the lazy loader to fill the reference, then hands the current field value
				// to the load invoker; with neither service set it simply returns the field.
				_LazyLoader?.Load(this, "Card");
                _LoadInvoker?.Invoke(_Card);
				return _Card;
			}
			set
			{
				if(_Card != value)
				{
					SendPropertyChanging();
		            _Card = value;
					SendPropertyChanged("Card");
					if(value != null)
					{
						// Writes the key field directly, so CardId raises no changed event of its
						// own; a null card clears the key to null.
						_CardId = ((IEntityServices)value).RealId;
					}
					else
					{
						_CardId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Category Category
		{
			get
			{
				_LazyLoader?.Load(this, "Category");
                _LoadInvoker?.Invoke(_Category);
				return _Category;
			}
			set
			{
				if(_Category != value)
				{
					SendPropertyChanging();
		            _Category = value;
					SendPropertyChanged("Category");
					if(value != null)
					{
						_CategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
						_CategoryId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Currency Currency
		{
			get
			{
				_LazyLoader?.Load(this, "Currency");
                _LoadInvoker?.Invoke(_Currency);
				return _Currency;
			}
			set
			{
				if(_Currency != value)
				{
					SendPropertyChanging();
		            _Currency = value;
					SendPropertyChanged("Currency");
					if(value != null)
					{
						_ForeignCurrencyId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ForeignCurrencyId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private ShippingMethod ShippingMethod
		{
			get
			{
				_LazyLoader?.Load(this, "ShippingMethod");
                _LoadInvoker?.Invoke(_ShippingMethod);
				return _ShippingMethod;
			}
			set
			{
				if(_ShippingMethod != value)
				{
					SendPropertyChanging();
		            _ShippingMethod = value;
					SendPropertyChanged("ShippingMethod");
					if(value != null)
					{
						_ShippingMethodId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ShippingMethodId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public Term Term
		{
			get
			{
				_LazyLoader?.Load(this, "Term");
                _LoadInvoker?.Invoke(_Term);
				return _Term;
			}
			set
			{
				if(_Term != value)
				{
					SendPropertyChanging();
					// The old term is removed from its PurchaseQuoteTemplate collection only after
					// _Term is set to null, so during Remove this template no longer points at it.
					Term previousValue = _Term;
					if(previousValue != null)
					{
		                _Term = null;
						previousValue.PurchaseQuoteTemplate.Remove(this);
					}

					_Term = value;
					if(value != null)
					{
						// Adds this template to the new term's collection, keeping both sides of
						// the link in step before _TermsId is refreshed.
						value.PurchaseQuoteTemplate.Add(this);
						_TermsId = ((IEntityServices)value).RealId;
					}
					else
					{
						_TermsId = default(int?);
					}
					// Unlike the other navigation setters, the changed event fires only after both
					// the old and the new term and the key field have been updated.
					SendPropertyChanged("Term");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public ICollection<PurchaseQuoteLineTemplateBase> PurchaseQuoteLineTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseQuoteLineTemplate");
                _LoadInvoker?.Invoke(_PurchaseQuoteLineTemplate);
                return _PurchaseQuoteLineTemplate;
			}
			set
			{
                // The assigned collection replaces the set built in the constructor; entity
                // services are injected only when it is a NotifyingHashSet, and change detection
                // runs on every assignment, even of the same instance.
                _PurchaseQuoteLineTemplate = value;
				if ((value as NotifyingHashSet<PurchaseQuoteLineTemplateBase>) != null)
				{
					(value as NotifyingHashSet<PurchaseQuoteLineTemplateBase>).InjectEntityServices(this);
				}
                ((IEntityServices)this).ForceDetectChanges();
			}
		}

        /// <summary>
        /// Key that other entities copy into their foreign-key fields when this template is linked
        /// to them.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }
        #endregion
        
        #region EventsAndMethods
		/// <summary>
		/// One shared instance with an empty name, so PropertyChanging listeners are never told
		/// which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Takes no property name; every caller, including the line attach and detach callbacks,
        /// sends the same empty-name args.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called by the NotifyingHashSet when a line is added; it raises PropertyChanging on the
        /// template, then points the line back at this template.
        /// </summary>
        private void attach_PurchaseQuoteLineTemplate(PurchaseQuoteLineTemplateBase entity)
		{
			SendPropertyChanging();
			entity.PurchaseQuoteTemplate = this;
		}

		/// <summary>
		/// Called when a line leaves the set; it clears the line's back-reference after raising
		/// PropertyChanging.
		/// </summary>
		private void detach_PurchaseQuoteLineTemplate(PurchaseQuoteLineTemplateBase entity)
		{
			SendPropertyChanging();
			entity.PurchaseQuoteTemplate = null;
		}

        /// <summary>
        /// Calls each factory only for a service slot that is still null, so services already set
        /// by the constructor are neither replaced nor created again.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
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
        /// After this, the lazy getters return their fields unchanged and ForceDetectChanges does
        /// nothing until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }

		/// <summary>
		/// Writes the field directly, so resetting the key to 0 raises no events and does not
		/// trigger change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
        #endregion

	    #region Line handling

	    EntityTrackingCollection<IPurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteLineTemplateBase, PurchaseQuoteLineTemplateBase> ILineCollection<IPurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteLineTemplateBase, PurchaseQuoteLineTemplateBase>.Lines => _lineCollectionFacet.Lines;

        /// <summary>
        /// The non-generic view casts to the generic interface, so both return the facet's single
        /// Lines instance.
        /// </summary>
        IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IPurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteLineTemplateBase, PurchaseQuoteLineTemplateBase>) this).Lines;

	    #endregion
        
        #region Copy() and Clone() for WCF Data Services

        /// <summary>
        /// Chains to the parameterless constructor first, so OnCreated builds a facet and a new
        /// Term, which Copy then replaces with copies of the source's.
        /// </summary>
        protected PurchaseQuoteTemplate(PurchaseQuoteTemplate source)
            :this()
        {
            Copy(source);
        }

        public ISAPIPurchaseQuoteTemplate Clone()
        {
            // Copies through the protected copy constructor; the copy gets its own facet, terms
            // value object and Term clone.
            return new PurchaseQuoteTemplate(this);
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Rebinds the facet's delegates to this instance and rebuilds the two amount wrappers,
            // which were not serialized.
            _lineCollectionFacet.InjectFuncDelegates(() => PurchaseQuoteLineTemplate, ()=>DirtyPropertyNames);
			InitializeAmount();
			InitializeEffectiveTaxAmount();
        }

        protected void Copy(PurchaseQuoteTemplate other)
        {
            // Entity-level copy comes first; the facet, terms value object and Term are then
            // replaced separately below.
            this.CopyEntity(other);
            
			// The new facet is built from the source's facet but reads lines and dirty names from
			// this instance.
			_lineCollectionFacet = new LineCollectionFacet<IPurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteLineTemplateBase, PurchaseQuoteLineTemplateBase>(other._lineCollectionFacet, this, () => PurchaseQuoteLineTemplate, ()=>DirtyPropertyNames);

            // Copy value objects
            this.CreditTermsInternal = other.CreditTermsInternal.Clone();
            // Assigned through the Term setter, so the cloned term gains this template in its
            // collection and _TermsId follows the clone's RealId.
            this.Term = other.Term.Clone();
        }

        /// <summary>
        /// Returns RecordID, so the id is 0 until a key is assigned and again after ResetEntityId.
        /// </summary>
        public override int Id
        {
            get
            {
                return this.RecordID;
            }
        }

		/// <summary>
		/// Both transfer-event members forward to the IPurchaseQuoteTemplate implementations below.
		/// </summary>
		IAmount ITransferEvent.Amount => ((IPurchaseQuoteTemplate) this).Amount;
		decimal? ITransferEvent.AmountForeign => ((IPurchaseQuoteTemplate) this).AmountForeign;

		/// <summary>
		/// Sums the local-currency value of each line's amount; lines of 100 and 50.5 give 150.5,
		/// and no lines give 0.
		/// </summary>
		private static decimal GetExclusiveAmountTotal(IEnumerable<IFinanceLine> financeLines)
		{
			return financeLines.Sum(l => l.Amount.ValueInLocalCurrency);
		}
       
        private static decimal GetExclusiveAmountTotalForeign(IEnumerable<IFinanceLine> financeLines)
        {
            // A line with no foreign amount counts as 0.
            return financeLines.Sum(l => (l.AmountForeign ?? 0));
        }

        #endregion

        #region Line handling

		/// <summary>
		/// The same facet collection serves as a plain list here and as the tracking collection in
		/// TrackingLines.
		/// </summary>
		public IList<IPurchaseQuoteLineTemplateBase> Lines => _lineCollectionFacet.Lines;

        public EntityTrackingCollection<IPurchaseQuoteLineTemplateBase, ISAPIPurchaseQuoteLineTemplateBase, PurchaseQuoteLineTemplateBase> TrackingLines => _lineCollectionFacet.Lines;

		#endregion

		public DocumentAction DocumentActionIntended
		{
			get
			{
				// A null DeliveryIntention reads as DocumentAction.Email; any stored number is
				// cast to the enum without a range check.
				var deliveryIntention = (DeliveryIntention != null ? (DocumentAction)DeliveryIntention : DocumentAction.Email);
			    return deliveryIntention;
			}
			set
			{
			    // Stores the enum's numeric value through the DeliveryIntention setter, so the
			    // usual change events and detection follow.
			    DeliveryIntention = Convert.ToInt16(value);
			}
		}

		DocumentAction IShipping.DocumentActionIntended { get => DocumentActionIntended; set => DocumentActionIntended = value; }

		private TermVO CreditTermsInternal
		{
			get
			{
				 // Built from Term on first read and cached; PrepareForInsert and PrepareForUpdate
				 // write this cached object back into the Term entity.
				 this._termVO = this._termVO ?? this.Term.CreateValueObject();
                
                return this._termVO;
			}
			set
			{
				this._termVO = value;
			}
		}

		/// <summary>
		/// Public read-only view of the cached terms value object; reading it creates the cache if
		/// needed.
		/// </summary>
		public ITerm CreditTerms => CreditTermsInternal;

		IAmount IPurchaseQuoteTemplate.Amount
		{
			get
			{
				// Built once on first read; the wrapper holds a delegate that reads Lines when it
				// computes the total, not a stored sum.
				if (_amount == null)
				{
					InitializeAmount();
				}

				return _amount;
			}
		}

		decimal? IPurchaseQuoteTemplate.AmountForeign => GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());

		private void InitializeAmount()
		{
			// Only lines that implement IFinanceLine count towards the total; other line types,
			// such as subtotal lines, count only if they implement it.
			_amount = new Amount(() => GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>()));
		}

		IAmount IPurchaseQuoteTemplate.EffectiveTaxAmount
		{
			get
			{
				if (_effectiveTaxAmount == null)
				{
					InitializeEffectiveTaxAmount();
				}

				return _effectiveTaxAmount;
			}
		}

		private void InitializeEffectiveTaxAmount()
		{
			// Sums only lines that implement ITaxableLine, using the local-currency side of each
			// effective tax amount.
			_effectiveTaxAmount = new Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>()));
		}

		protected static decimal GetEffectiveTaxAmountTotal(IEnumerable<ITaxableLine> financeLines)
		{
			// Lines with no TaxTransaction are skipped; taxes of 10 and 2.5 plus one line without
			// a transaction give 12.5.
			return financeLines.Where(l => l.TaxTransaction != null).Sum(l => l.TaxTransaction.EffectiveTaxAmount.ValueInLocalCurrency);
		}
		protected static decimal GetEffectiveTaxAmountForeignTotal(IEnumerable<ITaxableLine> financeLines)
		{
			return financeLines.Where(l => l.TaxTransaction != null).Sum(l => l.TaxTransaction.EffectiveTaxAmount.Value);
		}

		/// <summary>
		/// The order matters: base preparation, then the terms value object is written into Term,
		/// then the lines are prepared, and only then is the line total stored in Amount.
		/// </summary>
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();

			Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

			_lineCollectionFacet.PrepareForInsert();
			
			// Stores the computed line total in the mapped Amount column; the setter's
			// decimal(19,6) check applies, so a total that is too large throws here.
			Amount = ((IPurchaseQuoteTemplate) this).Amount.Value;
		}
		
		public override IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetListForAttach()
		{
			// The attach list holds the base entries followed by the facet's entries, which are
			// built with the current Term.
			return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(Term));
		}

		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			// Same steps as PrepareForInsert, so edited terms and a fresh line total are saved on
			// update too.
			Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

			_lineCollectionFacet.PrepareForUpdate();
			
			Amount = ((IPurchaseQuoteTemplate) this).Amount.Value;
		}

		public override IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
		{
			// Line changes from the facet are merged with the header changes from the base class
			// into one change list.
			return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
		}

		public override IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
		{
			// Delete works the same way: line deletions from the facet are merged with the base
			// class's delete list.
			return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
		}
     }
}

/*
 * Maps a purchase order template to its database table and keeps change tracking, related entities
 * and line totals in step. Each column setter skips equal values. Otherwise it raises
 * PropertyChanging and PropertyChanged and then asks the injected change detector to rescan.
 * Private navigation properties lazy-load on read, and their setters copy the related entity's id
 * into the matching foreign-key field. A line-collection facet owns the order lines, and the
 * IAmount totals are computed from those lines. PrepareForInsert and PrepareForUpdate write the
 * credit-terms value object back into Term and store the computed total in the Amount column.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Entities;

using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.BusinessLayer.Validation;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
#pragma warning disable 1591

	[Serializable]
	[Table("PurchaseOrderTemplate")]
	public class PurchaseOrderTemplate : BusinessObject, IBusinessEntity, ISAPIPurchaseOrderTemplate, ILineCollection<IPurchaseOrderLineTemplateBase, ISAPIPurchaseOrderLineTemplateBase, PurchaseOrderLineTemplateBase>
	{
		// Primitive properties
    
		[MappedAttribute]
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
				// Every column setter follows this pattern: compare, raise PropertyChanging,
				// assign, raise PropertyChanged with the property name, then force change
				// detection. Assigning an equal value raises no events and triggers no detection.
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int _RecordID;
    
		[MappedAttribute]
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
				// Arrays compare by reference here, so a new array with the same bytes still
				// counts as a change.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private byte[] _ChangeCtr;
    
		[MappedAttribute]
		[Column("DateCreated", TypeName = "datetime")]
		public DateTime DateCreated
		{
			get
			{
				return _DateCreated;
			}
			set
			{
				if (_DateCreated != value)
				{
				    // The range is checked before any event fires, so a rejected date leaves the
				    // field and listeners untouched. SqlDateTime supports years 1753 to 9999, and
				    // DateTime.MinValue falls outside that range.
				    if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ValidationDBDateOutsideSupportRange, "Invalid Date", value);
                    }
					SendPropertyChanging();
					_DateCreated = value;
					SendPropertyChanged("DateCreated");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private DateTime _DateCreated;
    
		[MappedAttribute]
		[StringLength(255)]
		[Column("Description")]
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				// String != compares contents, so switching between null and an empty string
				// counts as a change.
				if (_Description != value)
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private string _Description;
    
		[MappedAttribute]
		[StringLength(255)]
		[Column("Memo")]
		public string Memo
		{
			get
			{
				return _Memo;
			}
			set
			{
				if (_Memo != value)
				{
					SendPropertyChanging();
					_Memo = value;
					SendPropertyChanged("Memo");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private string _Memo;
    
		[MappedAttribute]
		[Column("CategoryId")]
		public int? CategoryId
		{
			get
			{
				return _CategoryId;
			}
			set
			{
				if (_CategoryId != value)
				{
					SendPropertyChanging();
					_CategoryId = value;
					SendPropertyChanged("CategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _CategoryId;
    
		[MappedAttribute]
		[Column("Amount")]
		public decimal Amount
		{
			get
			{
				return _Amount;
			}
			set
			{
				if (_Amount != value)
				{
					try
					{
					    // This is only a range probe and its result is discarded, so the stored
					    // value is not rounded. Precision 19 with scale 6 leaves 13 integer
					    // digits: 1234567890123 passes and 12345678901234 fails.
					    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception ex)
	                {
										// Any failure from the probe is wrapped with the original
										// exception as its cause. Because this throws before
										// SendPropertyChanging, the old value stays in place.
										throw new HuxleyDataException(ExceptionCodes.ValidationDBDateOutsideSupportRange, ex);
	                }
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private decimal _Amount;
    
		[MappedAttribute]
		[Column("AmountForeign")]
		public decimal AmountForeign
		{
			get
			{
				return _AmountForeign;
			}
			set
			{
				if (_AmountForeign != value)
				{
					try
					{
					    // This runs the same precision 19, scale 6 probe as Amount, for the
					    // foreign-currency value.
					    SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch(Exception ex)
	                {
										throw new HuxleyDataException(ExceptionCodes.ValidationDBDateOutsideSupportRange, ex);
	                }
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged("AmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private decimal _AmountForeign;
    
		[MappedAttribute]
		[Column("CardId")]
		public int? CardId
		{
			get
			{
				return _CardId;
			}
			set
			{
				if (_CardId != value)
				{
					SendPropertyChanging();
					_CardId = value;
					SendPropertyChanged("CardId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _CardId;
    
		[MappedAttribute]
		[StringLength(4000)]
		[Column("Address")]
		public string Address
		{
			get
			{
				return _Address;
			}
			set
			{
				if (_Address != value)
				{
					SendPropertyChanging();
					_Address = value;
					SendPropertyChanged("Address");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private string _Address;
    
		[MappedAttribute]
		[Column("SessionId")]
		public int? SessionId
		{
			get
			{
				return _SessionId;
			}
			set
			{
				if (_SessionId != value)
				{
					SendPropertyChanging();
					_SessionId = value;
					SendPropertyChanged("SessionId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _SessionId;
    
		[MappedAttribute]
		[Column("ForeignCurrencyId")]
		public int? ForeignCurrencyId
		{
			get
			{
				return _ForeignCurrencyId;
			}
			set
			{
				if (_ForeignCurrencyId != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyId = value;
					SendPropertyChanged("ForeignCurrencyId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _ForeignCurrencyId;
    
		[MappedAttribute]
		[StringLength(3)]
		[Column("ForeignCurrencyCode")]
		public string ForeignCurrencyCode
		{
			get
			{
				return _ForeignCurrencyCode;
			}
			set
			{
				if (_ForeignCurrencyCode != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyCode = value;
					SendPropertyChanged("ForeignCurrencyCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private string _ForeignCurrencyCode;
    
		[MappedAttribute]
		[StringLength(2000)]
		[Column("Comment")]
		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				if (_Comment != value)
				{
					SendPropertyChanging();
					_Comment = value;
					SendPropertyChanged("Comment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private string _Comment;
    
		[MappedAttribute]
		[Column("ShippingMethodId")]
		public int? ShippingMethodId
		{
			get
			{
				return _ShippingMethodId;
			}
			set
			{
				if (_ShippingMethodId != value)
				{
					SendPropertyChanging();
					_ShippingMethodId = value;
					SendPropertyChanged("ShippingMethodId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _ShippingMethodId;
    
		[MappedAttribute]
		[Column("TermsId")]
		public int? TermsId
		{
			get
			{
				return _TermsId;
			}
			set
			{
				if (_TermsId != value)
				{
					SendPropertyChanging();
					_TermsId = value;
					SendPropertyChanged("TermsId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int? _TermsId;
    
		/// <summary>
		/// Holds the numeric form of DocumentActionIntended, which casts it back to the enum.
		/// </summary>
		[MappedAttribute]
		[Column("DeliveryIntention")]
		public int DeliveryIntention
		{
			get
			{
				return _DeliveryIntention;
			}
			set
			{
				if (_DeliveryIntention != value)
				{
					SendPropertyChanging();
					_DeliveryIntention = value;
					SendPropertyChanged("DeliveryIntention");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private int _DeliveryIntention;
    
		[MappedAttribute]
		[Column("TaxInclusiveAmounts")]
		public bool TaxInclusiveAmounts
		{
			get
			{
				return _TaxInclusiveAmounts;
			}
			set
			{
				if (_TaxInclusiveAmounts != value)
				{
					SendPropertyChanging();
					_TaxInclusiveAmounts = value;
					SendPropertyChanged("TaxInclusiveAmounts");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private bool _TaxInclusiveAmounts;
    
		[MappedAttribute]
		[Column("SaveChanges")]
		public bool? SaveChanges
		{
			get
			{
				return _SaveChanges;
			}
			set
			{
				if (_SaveChanges != value)
				{
					SendPropertyChanging();
					_SaveChanges = value;
					SendPropertyChanged("SaveChanges");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private bool? _SaveChanges;
    
		[MappedAttribute]
		[Column("TaxablePaymentsReporting")]
		public bool? TaxablePaymentsReporting
		{
			get
			{
				return _TaxablePaymentsReporting;
			}
			set
			{
				if (_TaxablePaymentsReporting != value)
				{
					SendPropertyChanging();
					_TaxablePaymentsReporting = value;
					SendPropertyChanged("TaxablePaymentsReporting");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private bool? _TaxablePaymentsReporting;


		// Navigation properties
    	
		[NonSerialized]
		private Card _Card;
    		
		/// <summary>
		/// Reading loads the "Card" relation by name through the lazy loader, if one is injected,
		/// and then passes the loaded value to the load invoker. Both steps are skipped when the
		/// services are null.
		/// </summary>
		[MappedAttribute]
		private Card Card
		{
			get
			{
				_LazyLoader?.Load(this, "Card");

				_LoadInvoker?.Invoke(_Card);
				return _Card;
			}
			set
			{
				if (!ReferenceEquals(_Card, value))
				{
					SendPropertyChanging();
					_Card = value;
					SendPropertyChanged("Card");
					// The id is written to the field directly, so no CardId events fire. Assigning
					// null gives a null id through the ?. operator.
					_CardId = ((IEntityServices)value)?.RealId;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    		
		[NonSerialized]
		private Category _Category;
    		
		[MappedAttribute]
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
				if (!ReferenceEquals(_Category, value))
				{
					SendPropertyChanging();
					_Category = value;
					SendPropertyChanged("Category");
					// As with Card, the foreign key follows the entity's RealId, and a null
					// Category clears CategoryId.
					_CategoryId = ((IEntityServices)value)?.RealId;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    		
		[NonSerialized]
		private Currency _Currency;
    		
		[MappedAttribute]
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
				if (!ReferenceEquals(_Currency, value))
				{
					SendPropertyChanging();
					_Currency = value;
					SendPropertyChanged("Currency");
					// The Currency relation drives ForeignCurrencyId, not a field named after
					// Currency. ForeignCurrencyCode is not touched here.
					_ForeignCurrencyId = ((IEntityServices)value)?.RealId;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    		
		[NonSerialized]
		private ShippingMethod _ShippingMethod;
    		
		[MappedAttribute]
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
				if (!ReferenceEquals(_ShippingMethod, value))
				{
					SendPropertyChanging();
					_ShippingMethod = value;
					SendPropertyChanged("ShippingMethod");
					// ShippingMethodId follows the assigned entity and is null when the entity is
					// null.
					_ShippingMethodId = ((IEntityServices)value)?.RealId;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    		
		private Term _Term;
    		
		[MappedAttribute]
		public Term Term
		{
			get
			{
				_LazyLoader?.Load(this, "Term");

				_LoadInvoker?.Invoke(_Term);
				return _Term;
			}
			// Keeps both sides of the relation consistent: this template leaves the old Term's
			// collection and joins the new one.
			set
			{
				Term previousValue = _Term;
				if (!ReferenceEquals(previousValue, value))
				{
					SendPropertyChanging();
					if (previousValue != null)
					{
						// The field is cleared before Remove. If removal calls back into this
						// setter with null, the reference check then sees no change and stops the
						// recursion.
						_Term = null;
						previousValue.PurchaseOrderTemplate.Remove(this);
					}
					
					_Term = value;
					if (value != null)
					{
						value.PurchaseOrderTemplate.Add(this);
						_TermsId = ((IEntityServices)value).RealId;
					}
					else{ _TermsId = null; }
					SendPropertyChanged("Term");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    		
		private ICollection<PurchaseOrderLineTemplateBase> _PurchaseOrderLineTemplate;
    
		[MappedAttribute]
		public ICollection<PurchaseOrderLineTemplateBase> PurchaseOrderLineTemplate
		{
			get
			{
				_LazyLoader?.Load(this, "PurchaseOrderLineTemplate");

				_LoadInvoker?.Invoke(_PurchaseOrderLineTemplate);
				return _PurchaseOrderLineTemplate;
			}
			// Replacing the collection raises no property events. Only a NotifyingHashSet gets
			// this entity's services injected, and any other collection type is stored as given.
			set
			{
			    _PurchaseOrderLineTemplate = value;
                (value as NotifyingHashSet<PurchaseOrderLineTemplateBase>)?.InjectEntityServices(this);

				((IEntityServices)this).ForceDetectChanges();
			}
		}
    
		/// <summary>
		/// The three service fields are not serialized, so they are null after deserialization
		/// until SetServices runs. While they are null, lazy loading and forced detection do
		/// nothing.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
    
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
    
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// One shared instance with an empty name is enough because SendPropertyChanging never
		/// names the property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		/// <summary>
		/// Other entities' navigation setters read this value to fill their foreign key. For a new
		/// template it is 0 until RecordID is assigned.
		/// </summary>
		int IEntityServices.RealId
		{
			get
			{
				return this.RecordID;
			}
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
		/// The hash set created in the constructor calls this when a line is added, which points
		/// the line's back-reference at this template.
		/// </summary>
		private void attach_PurchaseOrderLineTemplate(PurchaseOrderLineTemplateBase entity)
		{
			SendPropertyChanging();
			entity.PurchaseOrderTemplate = this;
		}
		/// <summary>
		/// Called when a line is removed, so the line no longer points at this template.
		/// </summary>
		private void detach_PurchaseOrderLineTemplate(PurchaseOrderLineTemplateBase entity)
		{
			SendPropertyChanging();
			entity.PurchaseOrderTemplate = null;
		}
		
		/// <summary>
		/// Fills only the slots that are still null, so services passed to the two-argument
		/// constructor are kept and their factories are never called.
		/// </summary>
		void IEntityServices.SetServices(
		Func<ILazyLoader> lazyLoader,
		Func<ILoadInvoker> loadInvoker,
		Func<IForceDetectChanges> forceDetectChanges)
		{
    		if(_LazyLoader == null)
    			_LazyLoader = lazyLoader();
		
    		if(_LoadInvoker == null)
    			_LoadInvoker = loadInvoker();

    		if(_ForceDetectChanges == null)
    			_ForceDetectChanges = forceDetectChanges();
		}	
		
		/// <summary>
		/// After this, navigation getters stop lazy-loading and ForceDetectChanges becomes a no-op
		/// until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}	
		void IEntityServices.ForceDetectChanges()
		{
    		if(_ForceDetectChanges != null)
        		_ForceDetectChanges.ForceDetectChanges();
		}
		/// <summary>
		/// Writes the field directly, so no change events fire and no change detection is forced.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		#region ILineCollection Implementation

        /// <summary>
        /// Created in OnCreated or Copy. The line accessors and the prepare and change-list methods
        /// all dereference it without a null check.
        /// </summary>
        private LineCollectionFacet<IPurchaseOrderLineTemplateBase, ISAPIPurchaseOrderLineTemplateBase, PurchaseOrderLineTemplateBase> _lineCollectionFacet;

        EntityTrackingCollection<IPurchaseOrderLineTemplateBase, ISAPIPurchaseOrderLineTemplateBase, PurchaseOrderLineTemplateBase> ILineCollection<IPurchaseOrderLineTemplateBase, ISAPIPurchaseOrderLineTemplateBase, PurchaseOrderLineTemplateBase>.Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        IEntityTrackingCollection ILineCollection.Lines
        {
            // The non-generic interface forwards to the generic Lines, so both return the same
            // facet collection.
            get { return ((ILineCollection<IPurchaseOrderLineTemplateBase, ISAPIPurchaseOrderLineTemplateBase, PurchaseOrderLineTemplateBase>)this).Lines; }
        }
		#endregion ILineCollection Implementation

        /// <summary>
        /// The cached total wrappers are not serialized. OnDeserialized rebuilds them, and the
        /// interface getters create them lazily otherwise.
        /// </summary>
        [NonSerialized]
        private IAmount _amount;

        [NonSerialized]
        private IAmount _effectiveTaxAmount;

        /// <summary>
        /// Caches the credit-terms value object. It is serialized, so edits made through it survive
        /// a round trip until PrepareForInsert or PrepareForUpdate writes them into Term.
        /// </summary>
        private TermVO _termVO;

        /// <summary>
        /// Order matters. The facet is built first with delegates that read the live line set and
        /// DirtyPropertyNames. The handler is then subscribed, so the default assignments below
        /// raise events it sees.
        /// </summary>
        private void OnCreated()
        {
            _lineCollectionFacet = new LineCollectionFacet<IPurchaseOrderLineTemplateBase, ISAPIPurchaseOrderLineTemplateBase,  PurchaseOrderLineTemplateBase, PurchaseOrderSubTotalLineTemplate>(
                                        this,
                                        () => this.PurchaseOrderLineTemplate,
                                        () => DirtyPropertyNames
                                        );
            PropertyChanged += OnPropertyChangedEvent;
			// The enum is converted to a short and then widened to int for the column.
			DeliveryIntention = Convert.ToInt16(DocumentAction.Create);
			DateCreated = DateUtility.NowForServices();
			// null differs from string.Empty, so this assignment raises change events.
			Description = string.Empty;
			// Goes through the Term setter, so this template joins the new Term's collection and
			// TermsId becomes that Term's RealId.
			Term = new BusinessLayer.Entities.Term();
			// Amount already defaults to 0, so the equality check makes this assignment a no-op
			// with no events.
			Amount = 0;
		}

		#region BusinessObject Overrides
		/// <summary>
		/// The line set must exist before OnCreated, because the facet's delegates read
		/// PurchaseOrderLineTemplate. Services are still null at this point, so the default
		/// assignments do no lazy loading or detection.
		/// </summary>
		public PurchaseOrderTemplate() : base()
		{
			_Card = null;
			_Category = null;
			_Currency = null;
			_ShippingMethod = null;
			_Term = null;
			_PurchaseOrderLineTemplate = new NotifyingHashSet<PurchaseOrderLineTemplateBase>(this, attach_PurchaseOrderLineTemplate, detach_PurchaseOrderLineTemplate);
			
			OnCreated();
		}
		
		/// <summary>
		/// this() runs first, so OnCreated has already applied the defaults before the loader and
		/// invoker are stored. The change detector remains null until SetServices.
		/// </summary>
		public PurchaseOrderTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Clone Constructor
		/// </summary>
		protected PurchaseOrderTemplate(PurchaseOrderTemplate source) : this()
		{
		    // Runs after this(), so the defaults from OnCreated, including its fresh Term and
		    // facet, are overwritten by the source's values.
		    Copy(source);
		}
		
        public ISAPIPurchaseOrderTemplate Clone()
        {
            // Returns a new template built by the copy constructor from this instance.
            return new PurchaseOrderTemplate(this);
        }

        /// <summary>
        /// Copies the base entity data, then replaces the facet with one seeded from the source's
        /// facet but bound to this instance's line set and dirty names.
        /// </summary>
        protected void Copy(PurchaseOrderTemplate other)
        {
            CopyEntity(other);
            _lineCollectionFacet = new LineCollectionFacet<IPurchaseOrderLineTemplateBase, ISAPIPurchaseOrderLineTemplateBase,  PurchaseOrderLineTemplateBase>(
                                        other._lineCollectionFacet,
                                        this,
                                        () => this.PurchaseOrderLineTemplate,
                                        () => DirtyPropertyNames
                                        );
            // If the source has no cached value object yet, reading it first builds one from the
            // source's Term.
            CreditTermsInternal = other.CreditTermsInternal.Clone();

			// The Term setter moves this template out of the default Term created in OnCreated and
			// into the cloned Term's collection.
			Term = other.Term.Clone();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // The facet itself is serialized, but its delegates are pointed back at this
            // instance's collection and dirty names, and the non-serialized totals are rebuilt.
            _lineCollectionFacet.InjectFuncDelegates(() => this.PurchaseOrderLineTemplate, () => DirtyPropertyNames);
            InitializeAmount();
            InitializeEffectiveTaxAmount();
        }
		#endregion BusinessObject Overrides

		#region LineCollectionFacet Convenience Apis
		public EntityTrackingCollection<IPurchaseOrderLineTemplateBase, ISAPIPurchaseOrderLineTemplateBase,PurchaseOrderLineTemplateBase> TrackingLines
		{
            get 
			{
                return _lineCollectionFacet.Lines;
			}
		}

        public IList<IPurchaseOrderLineTemplateBase> Lines
		{
            get 
			{
                return _lineCollectionFacet.Lines;
			}
		}

		#endregion LineCollectionFacet Convenience Apis

        public DocumentAction DocumentActionIntended
        {
            // Casts the stored int directly, so a number with no matching enum member comes back
            // as an unnamed DocumentAction value.
            get { return (DocumentAction) DeliveryIntention; }
            set {DeliveryIntention = Convert.ToInt16(value);}
        }
        
        /// <summary>
        /// The explicit IShipping member forwards to the public property in both directions.
        /// </summary>
        DocumentAction IShipping.DocumentActionIntended
        {
            get
            {
                return this.DocumentActionIntended;
            }
            set
            {
                this.DocumentActionIntended = value;
            }
        }

        private TermVO CreditTermsInternal
        {
            // Built from Term on first read and cached, so later Term changes are not reflected
            // until this is set again.
            get { return _termVO ?? (_termVO = Term.CreateValueObject()); }
            set { _termVO = value; }
        }

        /// <summary>
        /// The credit terms governing the payment for this purchase order template
        /// </summary>
        public ITerm CreditTerms
        {
            get { return CreditTermsInternal; }
        }

        /// <summary>
        /// Exposes RecordID as the base Id.
        /// </summary>
        public override int Id => RecordID;

        /// <summary>
        /// The amount exclusive of GST/Tax, expressed in the Local Currency.
        /// </summary>
        IAmount IPurchaseOrderTemplate.Amount => _amount ?? (_amount = new Amount(() => 
                                                                        GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>())
                                                                        ));

        /// <summary>
        /// The amount exclusive of GST/Tax, expressed in the Foreign Currency, if any.
        /// </summary>
        decimal? IPurchaseOrderTemplate.AmountForeign => GetExclusiveAmountForeignTotal(Lines.OfType<IFinanceLine>());

        /// <summary>
        /// Used after deserialization. The Amount wraps a delegate over Lines, not a fixed sum.
        /// </summary>
        private void InitializeAmount()
        {
            _amount = new Amount(() => GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>()));
        }

        IAmount IPurchaseOrderTemplate.EffectiveTaxAmount => _effectiveTaxAmount ?? (_effectiveTaxAmount = 
            new Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>())
            ));

        /// <summary>
        /// Rebuilds the tax total wrapper over the taxable lines after deserialization.
        /// </summary>
        private void InitializeEffectiveTaxAmount()
        {
            _effectiveTaxAmount = new Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>()));
        }

        /// <summary>
        /// Lines without a TaxTransaction are skipped. For local amounts 10, 2.5 and a line with no
        /// transaction, the result is 12.5. An empty sequence gives 0.
        /// </summary>
        protected static decimal GetEffectiveTaxAmountTotal(IEnumerable<ITaxableLine> financeLines)
        {
            return financeLines
                .Where(l => l.TaxTransaction != null)
                .Sum(l => l.TaxTransaction.EffectiveTaxAmount.ValueInLocalCurrency);
        }

        /// <summary>
        /// Same filter as the local total, but it sums EffectiveTaxAmount.Value instead of
        /// ValueInLocalCurrency.
        /// </summary>
        protected static decimal GetEffectiveTaxAmountForeignTotal(IEnumerable<ITaxableLine> financeLines)
        {
            return financeLines
                .Where(l => l.TaxTransaction != null)
                .Sum(l => l.TaxTransaction.EffectiveTaxAmount.Value);
        }

        /// <summary>
        /// The amount exclusive of GST/Tax, expressed in the Local Currency.
        /// </summary>
        IAmount ITransferEvent.Amount => ((IPurchaseOrderTemplate)this).Amount;

        /// <summary>
        /// The amount exclusive of GST/Tax, expressed in the Foreign Currency, if any.
        /// </summary>
        decimal? ITransferEvent.AmountForeign => ((IPurchaseOrderTemplate)this).AmountForeign;

        /// <summary>
        /// Sums each finance line's local-currency value. Lines that are not IFinanceLine are
        /// excluded by the OfType calls in the callers.
        /// </summary>
        private decimal GetExclusiveAmountTotal(IEnumerable<IFinanceLine> financeLines)
        {
            return financeLines.Sum(l => l.Amount.ValueInLocalCurrency);
        }

        private decimal GetExclusiveAmountForeignTotal(IEnumerable<IFinanceLine> financeLines)
        {
            // A missing foreign amount counts as 0, so 5, null and 7 give 12. The result is never
            // null, even though the interface property is decimal?.
            return financeLines.Sum(l => l.AmountForeign ?? 0);
        }
        
		#region IPrepareable Methods
		/// <summary>
		/// The order matters. Credit terms are written into Term, the lines are prepared, and only
		/// then is the line total copied into the Amount column. The Amount setter's precision
		/// check can throw at this point.
		/// </summary>
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();

			BusinessLayer.Entities.Term.ConvertValueObjectToDataEntity(this.Term, CreditTermsInternal);
			
			_lineCollectionFacet.PrepareForInsert();

			Amount = ((IPurchaseOrderTemplate)this).Amount.Value;
		}
		
		/// <summary>
		/// Appends the facet's line entities, chosen with reference to Term, to the base attach
		/// list.
		/// </summary>
		public override IEnumerable<IPersistable> GetListForAttach()
		    => base.GetListForAttach()
		        .Concat(_lineCollectionFacet.GetListForAttach(this.Term));

		/// <summary>
		/// Follows the same sequence as PrepareForInsert, so the stored Amount reflects the lines
		/// after their own update preparation.
		/// </summary>
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			BusinessLayer.Entities.Term.ConvertValueObjectToDataEntity(this.Term, CreditTermsInternal);
			
			_lineCollectionFacet.PrepareForUpdate();

			Amount = ((IPurchaseOrderTemplate)this).Amount.Value;
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			// The facet's line changes are gathered before the base changes and then merged with
			// them.
			var lineCollectionChanges = _lineCollectionFacet.GetChangeListForUpdate();
			var updateChanges = base.GetChangeListForUpdate();

			return lineCollectionChanges.MergeWith(updateChanges);
		}

		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			// Gathers the line deletions from the facet first, then merges them with the
			// template's own delete list.
			var lineCollectionChanges = _lineCollectionFacet.GetChangeListForDelete();
			var deleteChanges = base.GetChangeListForDelete();

			return lineCollectionChanges.MergeWith(deleteChanges);
		}
		#endregion IPrepareable Methods


    }

#pragma warning restore 1591
}

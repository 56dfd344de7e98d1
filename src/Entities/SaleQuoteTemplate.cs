/*
 * Holds a sale quote template as an Entity Framework Core entity on the SaleQuoteTemplate table:
 * scalar columns, lazily loaded reference entities, a Term, and a set of line templates. Most
 * mapped setters skip equal values, raise PropertyChanging, store the value, raise PropertyChanged
 * and then ask the injected change-detection service to rescan. The lazy loader, load invoker and
 * change-detection service come from the constructor or from IEntityServices.SetServices. Until
 * they arrive, getters return only what is already in the fields. Lines are reached through a
 * LineCollectionFacet built in OnCreated, rebuilt in Copy and rewired after deserialization. The
 * Amount column is filled in PrepareForInsert and PrepareForUpdate from a delegate that sums the
 * financial lines, after the cached credit terms are written back into Term.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlTypes;
    using System.Linq;
    using System.Runtime.Serialization;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.Services.API.Templates;
    using VALNEVIK.Huxley.Services.API.Validation;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    
    
    [Serializable()]
    [System.ComponentModel.DataAnnotations.Schema.TableAttribute("SaleQuoteTemplate")]
    public class SaleQuoteTemplate : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPISaleQuoteTemplate, ISale, IEventRoot, ITransferEvent, ITemplateRoot, ILineCollection<ISaleQuoteLineTemplateBase, ISAPISaleQuoteLineTemplateBase, SaleQuoteLineTemplateBase>
    {
        
        private int _RecordID;
        
        private byte[] _ChangeCtr;
        
        private System.DateTime _DateCreated;
        
        private string _Description;
        
        private string _Memo;
        
        private System.Nullable<int> _CategoryId;
        
        private decimal _Amount;
        
        private decimal _AmountForeign;
        
        private System.Nullable<int> _CardId;
        
        private string _Address;
        
        private System.Nullable<int> _DeliveryIntention;
        
        private System.Nullable<int> _ForeignCurrencyId;
        
        private string _ForeignCurrencyCode;
        
        private System.Nullable<int> _SalesPersonId;
        
        private string _Comment;
        
        private System.Nullable<int> _ShippingMethodId;
        
        private System.Nullable<int> _ReferralSourceId;
        
        private System.Nullable<int> _TermsId;
        
        private bool _TaxInclusiveAmounts;
        
        private System.Nullable<bool> _SaveChanges;
        
        /// <summary>
        /// The reference-entity fields from here on are NonSerialized, so a serialized copy carries
        /// only their id fields; _Term, the line set and _termVO are not marked and travel with the
        /// object.
        /// </summary>
        [NonSerialized()]
        private Card _Card;
        
        [NonSerialized()]
        private Category _Category;
        
        [NonSerialized()]
        private Currency _Currency;
        
        [NonSerialized()]
        private ReferralSource _ReferralSource;
        
        [NonSerialized()]
        private Card _SalesPerson;
        
        [NonSerialized()]
        private ShippingMethod _ShippingMethod;
        
        private Term _Term;
        
        /// <summary>
        /// Created in the constructor as a NotifyingHashSet that keeps each line's back-reference
        /// in step; the SaleQuoteLineTemplate setter can replace it with another collection.
        /// </summary>
        private ICollection<SaleQuoteLineTemplateBase> _SaleQuoteLineTemplate;
        
        /// <summary>
        /// The three service fields are NonSerialized and may be null, so every use below goes
        /// through a null check and the entity still works when detached.
        /// </summary>
        [NonSerialized()]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        
        [NonSerialized()]
        protected ILoadInvoker _LoadInvoker;
        
        [NonSerialized()]
        protected IForceDetectChanges _ForceDetectChanges;
        
        /// <summary>
        /// Reads lines through delegates rather than holding the collection, so it always sees
        /// whatever collection SaleQuoteLineTemplate currently holds; it is rebuilt in Copy and its
        /// delegates are re-supplied in OnDeserialized.
        /// </summary>
        private LineCollectionFacet<ISaleQuoteLineTemplateBase, ISAPISaleQuoteLineTemplateBase, SaleQuoteLineTemplateBase> _lineCollectionFacet;

        /// <summary>
        /// NonSerialized and therefore null after deserialization; OnDeserialized rebuilds it, and
        /// ISaleQuoteTemplate.Amount recreates it on demand if it is still missing.
        /// </summary>
        [NonSerialized()]
        private IAmount _amount;

        /// <summary>
        /// Cache created on the first read of CreditTermsInternal from the Term at that moment;
        /// setting Term later does not clear it, so it keeps the earlier terms until something
        /// assigns CreditTermsInternal.
        /// </summary>
        private TermVO _termVO;
        
        #region Extensibility Method Definitions
        /// <summary>
        /// Called at the end of the parameterless constructor, which every other constructor chains
        /// to, so each instance gets a facet, a handler subscription, a creation date, a Term and
        /// an amount before anything else runs.
        /// </summary>
        private void OnCreated() 
        {
            _lineCollectionFacet = new LineCollectionFacet<ISaleQuoteLineTemplateBase, ISAPISaleQuoteLineTemplateBase, SaleQuoteLineTemplateBase, SaleQuoteSubTotalLineTemplate>(
                this, () => SaleQuoteLineTemplate, () => DirtyPropertyNames);
            
            // Subscribing before DateCreated and Term are set means the object's own handler also
            // receives the PropertyChanged events those two assignments raise.
            PropertyChanged += OnPropertyChangedEvent;
            
          
            // Goes through the DateCreated setter, so the value passes the SqlDateTime range
            // check; no services exist yet, so its ForceDetectChanges call does nothing.
            DateCreated = DateUtility.NowForServices();
            // The constructor has just nulled _Term, so the Term setter sees a real change: it
            // registers this template in the new Term's SaleQuoteTemplate collection and copies
            // that Term's RealId into TermsId.
            Term = new Term();

            InitialiseAmount();
        }
        #endregion

        
        /// <summary>
        /// Nulls every reference field and creates the line set before OnCreated runs, because
        /// OnCreated's Term assignment and the facet's delegates rely on both.
        /// </summary>
        public SaleQuoteTemplate() : 
                base()
        {
            this._Card = null;
            this._Category = null;
            this._Currency = null;
            this._ReferralSource = null;
            this._SalesPerson = null;
            this._ShippingMethod = null;
            this._Term = null;
            // Adding or removing a line in this set goes through attach_SaleQuoteLineTemplate or
            // detach_SaleQuoteLineTemplate, which set or clear the line's SaleQuoteTemplate
            // reference.
            this._SaleQuoteLineTemplate = new NotifyingHashSet<SaleQuoteLineTemplateBase>(this, this.attach_SaleQuoteLineTemplate, this.detach_SaleQuoteLineTemplate);
            OnCreated();
        }
        
        /// <summary>
        /// Because this() runs first, OnCreated has already finished without services; the lazy
        /// loader and load invoker are stored afterwards, and _ForceDetectChanges stays null until
        /// SetServices supplies it.
        /// </summary>
        public SaleQuoteTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
                this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.KeyAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("RecordID")]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                // Each scalar setter below follows this shape: an equal value returns without
                // events, otherwise PropertyChanging is raised before the store and
                // PropertyChanged with the column name after it, then ForceDetectChanges, which
                // does nothing while no service is injected.
                if ((this._RecordID != value))
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.TimestampAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                // Byte arrays compare by reference here, so assigning a different array with
                // identical bytes still counts as a change and raises both events.
                if ((this._ChangeCtr != value))
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("DateCreated", TypeName="datetime")]
        public System.DateTime DateCreated
        {
            get
            {
                return this._DateCreated;
            }
            set
            {
                if ((this._DateCreated != value))
                {
                    // The value is checked before any event is raised, so an out-of-range date is
                    // never stored and listeners see nothing; default(DateTime) lies below the
                    // SqlDateTime range and is rejected.
                    if ((value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value))
                    {
                        throw new HuxleyDataException(ExceptionCodes.DataValidation,
                                                      "Invalid Date",
                                                      value);
                    }
                    
                    this.SendPropertyChanging();
                    this._DateCreated = value;
                    this.SendPropertyChanged("DateCreated");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(255)]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(255)]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("Memo")]
        public string Memo
        {
            get
            {
                return this._Memo;
            }
            set
            {
                if ((this._Memo != value))
                {
                    this.SendPropertyChanging();
                    this._Memo = value;
                    this.SendPropertyChanged("Memo");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("CategoryId")]
        public System.Nullable<int> CategoryId
        {
            get
            {
                return this._CategoryId;
            }
            set
            {
                if ((this._CategoryId != value))
                {
                    this.SendPropertyChanging();
                    this._CategoryId = value;
                    this.SendPropertyChanged("CategoryId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("Amount")]
        public decimal Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                if ((this._Amount != value))
                {
                    try
                    {
                        // Only a check: the converted result is discarded and the original value
                        // is stored. Precision 19 with scale 6 leaves 13 integer digits, so
                        // 1000000000000 (13 digits) passes while 10000000000000 (14 digits)
                        // throws.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        // Any failure from the conversion, including overflow, is rethrown as a
                        // data-validation HuxleyDataException; the field and the events are left
                        // untouched.
                        throw new HuxleyDataException(ExceptionCodes.DataValidation,
                                              ex);
                    }
                    this.SendPropertyChanging();
                    this._Amount = value;
                    this.SendPropertyChanged("Amount");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("AmountForeign")]
        public decimal AmountForeign
        {
            get
            {
                return this._AmountForeign;
            }
            set
            {
                if ((this._AmountForeign != value))
                {
                    try
                    {
                        // Same precision and scale check as Amount: at most 13 integer digits, or
                        // a data-validation HuxleyDataException is thrown before anything changes.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DataValidation,
                                              ex);
                    }
                    this.SendPropertyChanging();
                    this._AmountForeign = value;
                    this.SendPropertyChanged("AmountForeign");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("CardId")]
        public System.Nullable<int> CardId
        {
            get
            {
                return this._CardId;
            }
            set
            {
                if ((this._CardId != value))
                {
                    this.SendPropertyChanging();
                    this._CardId = value;
                    this.SendPropertyChanged("CardId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(4000)]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("Address")]
        public string Address
        {
            get
            {
                return this._Address;
            }
            set
            {
                if ((this._Address != value))
                {
                    this.SendPropertyChanging();
                    this._Address = value;
                    this.SendPropertyChanged("Address");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("DeliveryIntention")]
        public System.Nullable<int> DeliveryIntention
        {
            get
            {
                return this._DeliveryIntention;
            }
            set
            {
                if ((this._DeliveryIntention != value))
                {
                    this.SendPropertyChanging();
                    this._DeliveryIntention = value;
                    this.SendPropertyChanged("DeliveryIntention");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("ForeignCurrencyId")]
        public System.Nullable<int> ForeignCurrencyId
        {
            get
            {
                return this._ForeignCurrencyId;
            }
            set
            {
                if ((this._ForeignCurrencyId != value))
                {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyId = value;
                    this.SendPropertyChanged("ForeignCurrencyId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(3)]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("ForeignCurrencyCode")]
        public string ForeignCurrencyCode
        {
            get
            {
                return this._ForeignCurrencyCode;
            }
            set
            {
                // The setter does not enforce the length of 3; only the StringLength attribute
                // carries that limit.
                if ((this._ForeignCurrencyCode != value))
                {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyCode = value;
                    this.SendPropertyChanged("ForeignCurrencyCode");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("SalesPersonId")]
        public System.Nullable<int> SalesPersonId
        {
            get
            {
                return this._SalesPersonId;
            }
            set
            {
                if ((this._SalesPersonId != value))
                {
                    this.SendPropertyChanging();
                    this._SalesPersonId = value;
                    this.SendPropertyChanged("SalesPersonId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(2000)]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("Comment")]
        public string Comment
        {
            get
            {
                return this._Comment;
            }
            set
            {
                if ((this._Comment != value))
                {
                    this.SendPropertyChanging();
                    this._Comment = value;
                    this.SendPropertyChanged("Comment");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("ShippingMethodId")]
        public System.Nullable<int> ShippingMethodId
        {
            get
            {
                return this._ShippingMethodId;
            }
            set
            {
                if ((this._ShippingMethodId != value))
                {
                    this.SendPropertyChanging();
                    this._ShippingMethodId = value;
                    this.SendPropertyChanged("ShippingMethodId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("ReferralSourceId")]
        public System.Nullable<int> ReferralSourceId
        {
            get
            {
                return this._ReferralSourceId;
            }
            set
            {
                if ((this._ReferralSourceId != value))
                {
                    this.SendPropertyChanging();
                    this._ReferralSourceId = value;
                    this.SendPropertyChanged("ReferralSourceId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("TermsId")]
        public System.Nullable<int> TermsId
        {
            get
            {
                return this._TermsId;
            }
            set
            {
                if ((this._TermsId != value))
                {
                    this.SendPropertyChanging();
                    this._TermsId = value;
                    this.SendPropertyChanged("TermsId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("TaxInclusiveAmounts")]
        public bool TaxInclusiveAmounts
        {
            get
            {
                return this._TaxInclusiveAmounts;
            }
            set
            {
                if ((this._TaxInclusiveAmounts != value))
                {
                    this.SendPropertyChanging();
                    this._TaxInclusiveAmounts = value;
                    this.SendPropertyChanged("TaxInclusiveAmounts");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("SaveChanges")]
        public System.Nullable<bool> SaveChanges
        {
            get
            {
                return this._SaveChanges;
            }
            set
            {
                if ((this._SaveChanges != value))
                {
                    this.SendPropertyChanging();
                    this._SaveChanges = value;
                    this.SendPropertyChanged("SaveChanges");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private Card Card
        {
            get
            {
                // The getter asks the Entity Framework lazy loader to load the navigation named
                // "Card", then hands the field to the load invoker; with no services injected, it
                // returns the field unchanged, possibly null.
                if ((this._LazyLoader != null))
                    this._LazyLoader.Load((object)this, "Card");
                this._LoadInvoker?.Invoke(this._Card);
                return this._Card;
            }
            set
            {
                if ((this._Card != value))
                {
                    this.SendPropertyChanging();
                    this._Card = value;
                    this.SendPropertyChanged("Card");
                    // Keeps CardId in step by writing the backing field directly, so only a "Card"
                    // change event is raised, not "CardId"; clearing the card sets CardId to null.
                    if ((value != null))
                    {
                        this._CardId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        this._CardId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private Category Category
        {
            get
            {
                if ((this._LazyLoader != null))
                    this._LazyLoader.Load((object)this, "Category");
                this._LoadInvoker?.Invoke(this._Category);
                return this._Category;
            }
            set
            {
                if ((this._Category != value))
                {
                    this.SendPropertyChanging();
                    this._Category = value;
                    this.SendPropertyChanged("Category");
                    // The same id sync applies to CategoryId; it is written to the field directly
                    // with no event of its own.
                    if ((value != null))
                    {
                        this._CategoryId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        this._CategoryId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private Currency Currency
        {
            get
            {
                if ((this._LazyLoader != null))
                    this._LazyLoader.Load((object)this, "Currency");
                this._LoadInvoker?.Invoke(this._Currency);
                return this._Currency;
            }
            set
            {
                if ((this._Currency != value))
                {
                    this.SendPropertyChanging();
                    this._Currency = value;
                    this.SendPropertyChanged("Currency");
                    if ((value != null))
                    {
                        // Currency is kept in step with ForeignCurrencyId, the only currency id
                        // column, using the referenced entity's RealId.
                        this._ForeignCurrencyId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        this._ForeignCurrencyId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private ReferralSource ReferralSource
        {
            get
            {
                if ((this._LazyLoader != null))
                    this._LazyLoader.Load((object)this, "ReferralSource");
                this._LoadInvoker?.Invoke(this._ReferralSource);
                return this._ReferralSource;
            }
            set
            {
                if ((this._ReferralSource != value))
                {
                    this.SendPropertyChanging();
                    this._ReferralSource = value;
                    this.SendPropertyChanged("ReferralSource");
                    if ((value != null))
                    {
                        // ReferralSourceId follows the navigation the same way; null clears it.
                        this._ReferralSourceId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        this._ReferralSourceId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private Card SalesPerson
        {
            get
            {
                if ((this._LazyLoader != null))
                    this._LazyLoader.Load((object)this, "SalesPerson");
                this._LoadInvoker?.Invoke(this._SalesPerson);
                return this._SalesPerson;
            }
            set
            {
                if ((this._SalesPerson != value))
                {
                    this.SendPropertyChanging();
                    this._SalesPerson = value;
                    this.SendPropertyChanged("SalesPerson");
                    if ((value != null))
                    {
                        // SalesPerson is a Card like Card itself but is stored in SalesPersonId,
                        // so the two references stay independent.
                        this._SalesPersonId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        this._SalesPersonId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        private ShippingMethod ShippingMethod
        {
            get
            {
                if ((this._LazyLoader != null))
                    this._LazyLoader.Load((object)this, "ShippingMethod");
                this._LoadInvoker?.Invoke(this._ShippingMethod);
                return this._ShippingMethod;
            }
            set
            {
                if ((this._ShippingMethod != value))
                {
                    this.SendPropertyChanging();
                    this._ShippingMethod = value;
                    this.SendPropertyChanged("ShippingMethod");
                    if ((value != null))
                    {
                        // ShippingMethodId is updated from the navigation directly, bypassing its
                        // own setter and its event.
                        this._ShippingMethodId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        this._ShippingMethodId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        public Term Term
        {
            get
            {
                if ((this._LazyLoader != null))
                    this._LazyLoader.Load((object)this, "Term");
                this._LoadInvoker?.Invoke(this._Term);
                return this._Term;
            }
            set
            {
                Term previousValue = this._Term;
                // Unlike the other references, Term keeps both sides in step: the old Term's
                // SaleQuoteTemplate collection loses this template and the new one gains it.
                if ((previousValue != value))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // _Term is cleared before the removal, so if the removal calls back into
                        // this setter with null, that call finds nothing to change and returns.
                        this._Term = null;
                        previousValue.SaleQuoteTemplate.Remove(this);
                    }
                    this._Term = value;
                    if ((value != null))
                    {
                        // The template is added to the new Term's collection before TermsId is
                        // copied, and PropertyChanged is raised only once both sides and the id
                        // are updated.
                        value.SaleQuoteTemplate.Add(this);
                        this._TermsId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        this._TermsId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Term");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        public ICollection<SaleQuoteLineTemplateBase> SaleQuoteLineTemplate
        {
            get
            {
                if ((this._LazyLoader != null))
                    this._LazyLoader.Load((object)this, "SaleQuoteLineTemplate");
                this._LoadInvoker?.Invoke(this._SaleQuoteLineTemplate);
                return this._SaleQuoteLineTemplate;
            }
            // This setter does not compare values or raise change events; only a NotifyingHashSet
            // is handed this entity through InjectEntityServices, and any other collection type is
            // used as given.
            set
            {
                this._SaleQuoteLineTemplate = value;
                if ((value is NotifyingHashSet<SaleQuoteLineTemplateBase>))
                {
                    ((NotifyingHashSet<SaleQuoteLineTemplateBase>)value).InjectEntityServices(this);
                }
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }
        
        /// <summary>
        /// Returns the raw key field, which the reference setters of related entities read to fill
        /// their id columns.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }
        
        [field: NonSerialized()]
        public event PropertyChangingEventHandler PropertyChanging;
        
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Every PropertyChanging event uses the shared empty-name args, so listeners cannot tell
        /// which property is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Raises PropertyChanging on the parent first, then points the added line at this
        /// template.
        /// </summary>
        private void attach_SaleQuoteLineTemplate(SaleQuoteLineTemplateBase entity)
        {
            this.SendPropertyChanging();
            entity.SaleQuoteTemplate = this;
        }
        
        /// <summary>
        /// Raises PropertyChanging on the parent, then clears the removed line's reference to this
        /// template.
        /// </summary>
        private void detach_SaleQuoteLineTemplate(SaleQuoteLineTemplateBase entity)
        {
            this.SendPropertyChanging();
            entity.SaleQuoteTemplate = null;
        }

        /// <summary>
        /// Fills only the services that are still missing and calls each factory only in that case,
        /// so a loader or invoker passed to the constructor is kept.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (this._LazyLoader == null)
                this._LazyLoader = lazyLoader();
            if (this._LoadInvoker == null)
                this._LoadInvoker = loadInvoker();
            if (this._ForceDetectChanges == null)
                this._ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this, getters return their fields without loading and setters no longer trigger
        /// change detection, until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            this._ForceDetectChanges?.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the key field directly: no events are raised and no change detection is
            // forced, and Id reads 0 afterwards.
            this._RecordID = default;
        }

        #region L2E Customisations

        /// <summary>
        /// One shared instance serves every PropertyChanging event raised by SendPropertyChanging.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        #region Implementation of ILineCollection

        /// <summary>
        /// The generic and non-generic Lines views both return the facet's tracking collection; the
        /// non-generic one goes through the generic one.
        /// </summary>
        EntityTrackingCollection<ISaleQuoteLineTemplateBase, ISAPISaleQuoteLineTemplateBase, SaleQuoteLineTemplateBase> ILineCollection<ISaleQuoteLineTemplateBase, ISAPISaleQuoteLineTemplateBase, SaleQuoteLineTemplateBase>.Lines => _lineCollectionFacet.Lines;

        IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<ISaleQuoteLineTemplateBase, ISAPISaleQuoteLineTemplateBase, SaleQuoteLineTemplateBase>)this).Lines;

        #endregion

        #endregion


        #region Proxy Protected Methods

        /// <summary>
        /// this() runs first, so the copy starts with its own line set, facet, Term and amount, and
        /// Copy then replaces them with state taken from source.
        /// </summary>
        protected SaleQuoteTemplate(SaleQuoteTemplate source)
            : this()
        {
            this.Copy(source);
        }
        
        public ISAPISaleQuoteTemplate Clone()
        {
            // Returns a new instance filled through the copy constructor, so Copy's line facet,
            // credit terms and Term clone all apply.
            return new SaleQuoteTemplate(this);
        }
        
        protected void Copy(SaleQuoteTemplate other)
        {
            // CopyEntity runs before the facet is rebuilt; the new facet is built from the
            // source's facet but reads lines and dirty names from this instance.
            this.CopyEntity(other);
            this._lineCollectionFacet = new LineCollectionFacet<ISaleQuoteLineTemplateBase, ISAPISaleQuoteLineTemplateBase, SaleQuoteLineTemplateBase>(other._lineCollectionFacet, this,
                                                       () => SaleQuoteLineTemplate, () => DirtyPropertyNames);
            // Reading other.CreditTermsInternal builds the source's cache from its Term if it is
            // still empty; the clone receives its own cloned TermVO.
            this.CreditTermsInternal = other.CreditTermsInternal.Clone();
            // Goes through the Term setter, so the clone is removed from the fresh Term made in
            // OnCreated and registered in the cloned Term instead.
            this.Term = other.Term.Clone();
        }
        
        #endregion
        
        #region Proxy Private Methods

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // The facet is serialized along with the entity, but it must be given delegates bound
            // to this deserialized instance.
            _lineCollectionFacet.InjectFuncDelegates(() => SaleQuoteLineTemplate, () => DirtyPropertyNames);
            // Uses the unconditional InitializeAmount, because _amount is NonSerialized and the
            // amount delegate must read this instance's lines.
            InitializeAmount();
        }
        #endregion

        #region Proxy Properties
        /// <summary>
        /// Id is the database key, RecordID.
        /// </summary>
        public override int Id { get { return RecordID; } }

        /// <summary>
        /// ITransferEvent's amounts forward to the ISaleQuoteTemplate implementations, which are
        /// computed from lines rather than read from the Amount and AmountForeign columns.
        /// </summary>
        IAmount ITransferEvent.Amount => ((ISaleQuoteTemplate)this).Amount;

        decimal? ITransferEvent.AmountForeign => ((ISaleQuoteTemplate)this).AmountForeign;

        private static decimal GetExclusiveAmountTotal(IEnumerable<ISaleQuoteFinancialLineTemplate> financeLines)
        {
            // Sums the local-currency value of each financial line; lines of 100.00 and 50.00 give
            // 150.00, and no lines give 0.
            return financeLines.Sum(l => l.Amount.ValueInLocalCurrency);
        }

        private static decimal GetExclusiveAmountForeignTotal(IEnumerable<ISaleQuoteFinancialLineTemplate> financeLines)
        {
            // Missing foreign amounts count as zero: lines of 10.00, null and 5.50 give 15.50.
            return financeLines.Sum(l => l.AmountForeign ?? 0.00M);
        }

        #region Implementation of ISale, ITransferEvent

        IAmount ISaleQuoteTemplate.Amount
        {
            get
            {
                // Recreates the amount only when it is missing, so the same IAmount instance is
                // returned on later reads.
                InitialiseAmount();
                return _amount;
            }
        }

        /// <summary>
        /// Recomputed from the current financial lines on every read and never null, even when
        /// there are no lines.
        /// </summary>
        decimal? ISaleQuoteTemplate.AmountForeign => GetExclusiveAmountForeignTotal(Lines.OfType<ISaleQuoteFinancialLineTemplate>());

        /// <summary>
        /// Creates the amount only when none exists; used by OnCreated and the Amount getter.
        /// </summary>
        private void InitialiseAmount()
        {
            if (_amount == null)
                InitializeAmount();
        }

        /// <summary>
        /// Always replaces the amount; used after deserialization, where the old one is gone.
        /// </summary>
        private void InitializeAmount()
        {
            // The amount holds a delegate rather than a number, and the delegate reads Lines each
            // time it is called, so it reflects the lines present at that moment.
            _amount = new Amount(() =>
            {
                var exclusiveAmount = GetExclusiveAmountTotal(Lines.OfType<ISaleQuoteFinancialLineTemplate>());
                return exclusiveAmount;
            });
        }

        public DocumentAction DocumentActionIntended
        {
            get
            {
                // A null DeliveryIntention reads as DocumentAction.Item; a stored integer is cast
                // to the enum without a range check.
                return this.DeliveryIntention.HasValue
                           ? (DocumentAction)(this.DeliveryIntention.Value)
                           : DocumentAction.Item;
            }
            set
            {
                // The enum is converted to its integer value and stored through the
                // DeliveryIntention setter, which raises its events.
                DeliveryIntention = Convert.ToInt16(value);
            }
        }

        DocumentAction IShipping.DocumentActionIntended
        {
            // Both accessors forward to the public DocumentActionIntended.
            get { return ((ISaleQuoteTemplate) this).DocumentActionIntended; }
            set { ((ISaleQuoteTemplate) this).DocumentActionIntended = value; }
        }

        // NOTE: Utility property to ease mapping of source to target while descriptions aren't used in the sale entities.
        public string EventId
        {
            // Reading or writing EventId goes through Description, so changes are reported under
            // the name "Description" and share its column.
            get { return this.Description; }
            set { this.Description = value; }
        }
        #endregion

        #region Implementation of ISalePurchaseRoot

        private TermVO CreditTermsInternal
        {
            // The first read builds the value object from Term and caches it, so later reads
            // return the same instance.
            get { return _termVO ?? (_termVO = this.Term.CreateValueObject()); }
            set { _termVO = value; }
        }

        /// <summary>
        /// Exposes the cached value object, so edits made through CreditTerms reach Term only when
        /// PrepareForInsert or PrepareForUpdate copies them back.
        /// </summary>
        public ITerm CreditTerms => CreditTermsInternal;

        #endregion

        #region Implementation of ITemplateRoot

        /// <summary>
        /// TrackingLines and Lines return the same facet collection, one typed as the tracking
        /// collection and one as a list.
        /// </summary>
        public EntityTrackingCollection<ISaleQuoteLineTemplateBase, ISAPISaleQuoteLineTemplateBase, SaleQuoteLineTemplateBase> TrackingLines =>
            _lineCollectionFacet.Lines;

        public IList<ISaleQuoteLineTemplateBase> Lines => _lineCollectionFacet.Lines;

        #endregion


        /// <summary>
        /// The order matters: the base preparation runs first, cached credit terms are copied into
        /// Term, the lines are prepared, and only then is the line total written to the Amount
        /// column.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
            _lineCollectionFacet.PrepareForInsert();
            // Goes through the Amount setter, so a total with more than 13 integer digits throws a
            // HuxleyDataException here; financial lines totalling 100.00 and 50.00 store 150.00.
            Amount = ((ISaleQuoteTemplate) this).Amount.Value;
        }

        #region Overrides of BusinessObject

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Attaches the base objects followed by the facet's line entities, which are given the
            // Term.
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(Term));
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            // Same steps as PrepareForInsert, so an update also refreshes Term from the cached
            // credit terms and recomputes the stored Amount.
            Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
            _lineCollectionFacet.PrepareForUpdate();
            Amount = ((ISaleQuoteTemplate) this).Amount.Value;
        }

        /// <summary>
        /// The line change list is the one MergeWith is called on, and the base entity's list is
        /// passed into it.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // Lines depend on this object, e.g. foreign keys reference the parent object.
            return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Lines depend on this object, e.g. foreign keys reference the parent object.
            return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
        }

        #endregion
        #endregion
    }
}

/*
 * Represents a sale event template as an Entity Framework Core entity, with mapped scalar columns,
 * lazily loaded navigations and a set of line templates. Every mapped setter acts only on a real
 * change: it raises the changing notification, writes the field, raises the changed notification
 * and then forces change detection. Navigation setters also copy the related entity's RealId into
 * the matching foreign-key field. Line handling is delegated to a LineCollectionFacet that reads
 * the current line set through lambdas. The amount is computed from finance lines, and a cached
 * credit-terms value object is written back into Term before each insert or update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The navigation fields for ReferralSource, SalesPerson and ShippingMethod and the cached
    /// amount are not serialized, while Term and the line set are; OnDeserialized rebuilds the
    /// transient parts.
    /// </summary>
    [Serializable]
    public class SaleEventTemplate : BaseTransferEventTemplate, ISAPISaleEventTemplate, ISale,
        ILineCollection<ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase, SaleEventLineTemplateBase>
    {
        /// <summary>
        /// Executes code required when object is created.
        /// </summary>
        private void OnCreated()
        {
            // This goes through the Term setter rather than the field, so the new Term also lists
            // this template in its SaleEventTemplate collection and _TermsId takes its RealId. The
            // constructor has already set _Term to null, so no previous term has to be detached.
            Term = new Term();
            // The facet receives lambdas instead of the collection itself, so it still sees the
            // current set after the BusinessEventLineTemplate setter replaces it.
            _lineCollectionFacet =
                new LineCollectionFacet<ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase, SaleEventLineTemplateBase, SaleEventSubTotalLineTemplate
                >(this, () => this.BusinessEventLineTemplate, () => DirtyPropertyNames);
        }

        /// <summary>
        /// The line set is a NotifyingHashSet wired to the attach and detach callbacks, so adding
        /// or removing a line also updates that line's back-reference. OnCreated runs last, after
        /// every field it relies on has been set.
        /// </summary>
        public SaleEventTemplate()
        {
            _ReferralSource = null;
            _SalesPerson = null;
            _ShippingMethod = null;
            _Term = null;
            _BusinessEventLineTemplate =
                new NotifyingHashSet<SaleEventLineTemplateBase>(this, attach_BusinessEventLineTemplate,
                    detach_BusinessEventLineTemplate);
            // This is the same value as the static SaleEventTemplate_TypeId at the end of the
            // class.
            _Type = 6;
            OnCreated();
        }

        /// <summary>
        /// This chains to the parameterless constructor first, so defaults, Term and the facet
        /// already exist before the loaders are stored. On the parameterless path both loaders stay
        /// null, and the navigation getters then skip loading because of the null-conditional
        /// calls.
        /// </summary>
        public SaleEventTemplate(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("Comment"), System.ComponentModel.DataAnnotations.StringLength(2000)]
        public string Comment
        {
            get { return _Comment; }
            set
            {
                // Assigning the value it already holds does nothing, so there are no notifications
                // and no forced detection; the same guard is used in every mapped setter below.
                if (_Comment != value)
                {
                    SendPropertyChanging();
                    _Comment = value;
                    this.SendPropertyChanged("Comment");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Setting the id directly leaves _SalesPerson untouched; only the SalesPerson navigation
        /// setter keeps the id and the entity in step.
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("SalesPersonId")]
        public Nullable<int> SalesPersonId
        {
            get { return _SalesPersonId; }
            set
            {
                if (_SalesPersonId != value)
                {
                    SendPropertyChanging();
                    _SalesPersonId = value;
                    this.SendPropertyChanged("SalesPersonId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("ShippingMethodId")]
        public Nullable<int> ShippingMethodId
        {
            get { return _ShippingMethodId; }
            set
            {
                if (_ShippingMethodId != value)
                {
                    SendPropertyChanging();
                    _ShippingMethodId = value;
                    this.SendPropertyChanged("ShippingMethodId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("ReferralSourceId")]
        public Nullable<int> ReferralSourceId
        {
            get { return _ReferralSourceId; }
            set
            {
                if (_ReferralSourceId != value)
                {
                    SendPropertyChanging();
                    _ReferralSourceId = value;
                    this.SendPropertyChanged("ReferralSourceId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("TermsId")]
        public Nullable<int> TermsId
        {
            get { return _TermsId; }
            set
            {
                if (_TermsId != value)
                {
                    SendPropertyChanging();
                    _TermsId = value;
                    this.SendPropertyChanged("TermsId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("Address"), System.ComponentModel.DataAnnotations.StringLength(255)]
        public string Address
        {
            get { return _Address; }
            set
            {
                if (_Address != value)
                {
                    SendPropertyChanging();
                    _Address = value;
                    this.SendPropertyChanged("Address");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// DocumentActionIntended reads this through Nullable.Value, so that property needs this to
        /// hold a value.
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("DeliveryIntention")]
        public Nullable<int> DeliveryIntention
        {
            get { return _DeliveryIntention; }
            set
            {
                if (_DeliveryIntention != value)
                {
                    SendPropertyChanging();
                    _DeliveryIntention = value;
                    this.SendPropertyChanged("DeliveryIntention");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The getter asks the lazy loader to load the navigation and then passes the field to the
        /// load invoker before returning it. The setter writes _ReferralSourceId straight to the
        /// field, so no separate change notification is raised for the id; a null value clears the
        /// id.
        /// </summary>
        [MappedAttribute()]
        private ReferralSource ReferralSource
        {
            get
            {
                _LazyLoader?.Load(this, "ReferralSource");
                _LoadInvoker?.Invoke(_ReferralSource);
                return _ReferralSource;
            }
            set
            {
                if (_ReferralSource != value)
                {
                    SendPropertyChanging();
                    _ReferralSource = value;
                    SendPropertyChanged("ReferralSource");
                    if (value != null)
                        _ReferralSourceId = ((IEntityServices)value).RealId;
                    else
                        _ReferralSourceId = default(Nullable<int>);
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This follows the same load-and-sync pattern as ReferralSource, here for a Card that
        /// fills SalesPersonId.
        /// </summary>
        [MappedAttribute()]
        private Card SalesPerson
        {
            get
            {
                _LazyLoader?.Load(this, "SalesPerson");
                _LoadInvoker?.Invoke(_SalesPerson);
                return _SalesPerson;
            }
            set
            {
                if (_SalesPerson != value)
                {
                    SendPropertyChanging();
                    _SalesPerson = value;
                    SendPropertyChanged("SalesPerson");
                    if (value != null)
                        _SalesPersonId = ((IEntityServices)value).RealId;
                    else
                        _SalesPersonId = default(Nullable<int>);
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// This follows the same load-and-sync pattern, filling ShippingMethodId from the assigned
        /// entity's RealId.
        /// </summary>
        [MappedAttribute()]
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
                if (_ShippingMethod != value)
                {
                    SendPropertyChanging();
                    _ShippingMethod = value;
                    SendPropertyChanged("ShippingMethod");
                    if (value != null)
                        _ShippingMethodId = ((IEntityServices)value).RealId;
                    else
                        _ShippingMethodId = default(Nullable<int>);
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Unlike the private navigations, this setter keeps both sides of the relation: it leaves
        /// the old Term's SaleEventTemplate collection, joins the new one and raises the changed
        /// notification only after both sides and _TermsId are updated.
        /// </summary>
        [MappedAttribute()]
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
                if (_Term != value)
                {
                    SendPropertyChanging();
                    var previous = _Term;
                    if (previous != null)
                    {
                        // The field is cleared before Remove runs, so anything that reads _Term
                        // during the removal sees no term.
                        _Term = null;
                        previous.SaleEventTemplate.Remove(this);
                    }
                    _Term = value;
                    if (value != null) {
                    value.SaleEventTemplate.Add(this);
                    _TermsId = ((IEntityServices)value).RealId;
                    }
                    else
                        _TermsId = default(Nullable<int>);
                    SendPropertyChanged("Term");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The setter swaps the whole collection without change notifications. Only a
        /// NotifyingHashSet gets this entity injected, and any other ICollection has no attach or
        /// detach hooks.
        /// </summary>
        [MappedAttribute()]
        public ICollection<SaleEventLineTemplateBase> BusinessEventLineTemplate
        {
            get
            {
                _LazyLoader?.Load(this, "BusinessEventLineTemplate");
                _LoadInvoker?.Invoke(_BusinessEventLineTemplate);
                return _BusinessEventLineTemplate;
            }
            set
            {
                _BusinessEventLineTemplate = value;
                (value as NotifyingHashSet<SaleEventLineTemplateBase>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        #region Code added to protected attach/detach methods

        /// <summary>
        /// This is called by the NotifyingHashSet when a line is added and points the line's
        /// BusinessEventTemplate back at this template; detach sets it back to null.
        /// </summary>
        private void attach_BusinessEventLineTemplate(SaleEventLineTemplateBase entity)
        {
            SendPropertyChanging();
            entity.BusinessEventTemplate = this;
        }

        private void detach_BusinessEventLineTemplate(SaleEventLineTemplateBase entity)
        {
            SendPropertyChanging();
            entity.BusinessEventTemplate = null;
        }

        #endregion

        #region Copy/Clone

        /// <summary>
        /// this() runs first so a fresh facet and Term exist; Copy then replaces both with copies
        /// based on other.
        /// </summary>
        protected SaleEventTemplate(SaleEventTemplate other)
            : this()
        {
            Copy(other);
        }

        #endregion

        #region Deserialization

        /// <summary>
        /// The facet is given fresh lambdas bound to this instance, and _amount is rebuilt because
        /// it is not serialized.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            _lineCollectionFacet.InjectFuncDelegates(() => this.BusinessEventLineTemplate,
                () => DirtyPropertyNames);
            InitializeAmount();
        }

        #endregion

        /// <summary>
        /// All the Lines views below return the same facet collection, typed for each interface.
        /// </summary>
        EntityTrackingCollection<ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase, SaleEventLineTemplateBase> ILineCollection<ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase, SaleEventLineTemplateBase>.Lines => _lineCollectionFacet.Lines;
        IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase, SaleEventLineTemplateBase>)this).Lines;

        public EntityTrackingCollection<ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase, SaleEventLineTemplateBase> TrackingLines => _lineCollectionFacet.Lines;

        public IList<ISaleEventLineTemplateBase> Lines => _lineCollectionFacet.Lines;

        #region Internal Fields

        private string _Comment;
        private Nullable<int> _SalesPersonId;
        private Nullable<int> _ShippingMethodId;
        private Nullable<int> _ReferralSourceId;
        private Nullable<int> _TermsId;
        private string _Address;
        private Nullable<int> _DeliveryIntention;

        // Navigation properties
        [NonSerialized]
        private ReferralSource _ReferralSource;
        [NonSerialized]
        private Card _SalesPerson;
        [NonSerialized]
        private ShippingMethod _ShippingMethod;
        /// <summary>
        /// Unlike the other navigation fields, this one is serialized.
        /// </summary>
        private Term _Term;
        private ICollection<SaleEventLineTemplateBase> _BusinessEventLineTemplate;
        private LineCollectionFacet<ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase, SaleEventLineTemplateBase>
            _lineCollectionFacet;

        /// <summary>
        /// This is created lazily by the IBaseTransferEventTemplate.Amount getter or by
        /// OnDeserialized.
        /// </summary>
        [NonSerialized]
        private VALNEVIK.Huxley.API.Core.IAmount _amount;

        /// <summary>
        /// This holds the cached value-object form of Term that CreditTerms exposes.
        /// PrepareForInsert and PrepareForUpdate copy it back into Term.
        /// </summary>
        private VALNEVIK.Huxley.BusinessLayer.ValueObjects.TermVO _termVO;

        #endregion Internal Fields

        #region Methods

        /// <summary>
        /// A new facet is built from other's facet but bound to this instance's lines and dirty
        /// names. Reading other.CreditTermsInternal creates other's value object if it has none
        /// yet. Assigning the cloned Term goes through the setter, which detaches this template
        /// from the Term made in the constructor.
        /// </summary>
        protected void Copy(SaleEventTemplate other)
        {
            base.Copy(other);
            this._lineCollectionFacet = new LineCollectionFacet<ISaleEventLineTemplateBase, ISAPISaleEventLineTemplateBase,
                SaleEventLineTemplateBase>(other._lineCollectionFacet, this, () => this.BusinessEventLineTemplate,
                    () => DirtyPropertyNames);
            CreditTermsInternal = other.CreditTermsInternal.Clone();
            Term = other.Term.Clone();
        }

        /// <summary>
        /// This returns a new instance built by the copy constructor, so it goes through Copy.
        /// </summary>
        public ISAPISaleEventTemplate Clone()
        {
            return new SaleEventTemplate(this);
        }

        /// <summary>
        /// The steps run in this order: base preparation, then the lines, then storing the amount
        /// computed from the lines, then writing the credit-terms value object into Term.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            _lineCollectionFacet.PrepareForInsert();
            Amount = ((IBaseTransferEventTemplate)this).Amount.Value;
            Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
        }

        #endregion Methods

        int? ISaleEventTemplate.SalesPersonId
        {
            get { return SalesPersonId; }
            set { SalesPersonId = value; }
        }

        int? ISaleEventTemplate.ReferralSourceId
        {
            get { return ReferralSourceId; }
            set { ReferralSourceId = value; }
        }

        /// <summary>
        /// When OnlinePaymentMethod is null, the interface reports 1 instead of null.
        /// </summary>
        int? ISaleEventTemplate.OnlinePaymentMethod
        {
            get { return OnlinePaymentMethod ?? 1; }
            set { OnlinePaymentMethod = value; }
        }

        /// <summary>
        /// This is kept in the Properties dictionary rather than a column, and a missing key reads
        /// as true. Example: on a new template the key is absent, so setting true returns early and
        /// adds nothing, while setting null compares true with null, differs, and stores
        /// PropertyObject(true).
        /// </summary>
        public bool? CanApplySurcharge
        {
            get
            {
                if (Properties.ContainsKey(EventPropertyKeys.CanApplySurcharge))
                {
                    return (bool)Properties[EventPropertyKeys.CanApplySurcharge];
                }
                return true;
            }
            set
            {
                if (CanApplySurcharge == value) return;
                var propertyObject = new PropertyObject(value ?? true);
                if (Properties.ContainsKey(EventPropertyKeys.CanApplySurcharge))
                {
                    Properties[EventPropertyKeys.CanApplySurcharge] = propertyObject;
                    return;
                }
                Properties.Add(EventPropertyKeys.CanApplySurcharge, propertyObject);
            }
        }

        /// <summary>
        /// This works like CanApplySurcharge but defaults to false: a missing key reads as false,
        /// and null is stored as false.
        /// </summary>
        public bool? CanApplyBPay
        {
            get
            {
                if (Properties.ContainsKey(EventPropertyKeys.CanApplyBPay))
                {
                    return (bool)Properties[EventPropertyKeys.CanApplyBPay];
                }
                return false;
            }
            set
            {
                if (CanApplyBPay == value) return;

                var propertyObject = new PropertyObject(value ?? false);
                if (Properties.ContainsKey(EventPropertyKeys.CanApplyBPay))
                {
                    Properties[EventPropertyKeys.CanApplyBPay] = propertyObject;
                    return;
                }
                Properties.Add(EventPropertyKeys.CanApplyBPay, propertyObject);
            }
        }

        /// <summary>
        /// The enum goes through Convert.ToInt16, and the short result widens into
        /// DeliveryIntention; the getter casts the stored int back to DocumentAction.
        /// </summary>
        public DocumentAction DocumentActionIntended { get => (DocumentAction)DeliveryIntention.Value; set => DeliveryIntention = Convert.ToInt16(value); }
        DocumentAction IShipping.DocumentActionIntended { get => DocumentActionIntended; set => DocumentActionIntended = value; }

        int? ISaleEventTemplate.ShippingMethodId
        {
            get { return ShippingMethodId; }
            set { ShippingMethodId = value; }
        }

        /// <summary>
        /// Only lines that implement IFinanceLine are summed, using their exclusive amounts, and
        /// any other line contributes nothing.
        /// </summary>
        protected override decimal GetAmount()
        {
            return GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());
        }

        /// <summary>
        /// This is the foreign-currency counterpart of GetAmount and filters lines in the same way.
        /// </summary>
        protected override decimal GetAmountForeign()
        {
            return GetExclusiveAmountForeignTotal(Lines.OfType<IFinanceLine>());
        }

        /// <summary>
        /// On first read the value object is created from Term, and that read can trigger lazy
        /// loading. Later Term assignments do not refresh it; Copy sets both itself.
        /// </summary>
        private VALNEVIK.Huxley.BusinessLayer.ValueObjects.TermVO CreditTermsInternal
        {
            get
            {
                if (_termVO == null)
                {
                    _termVO = Term.CreateValueObject();
                }

                return _termVO;
            }
            set { _termVO = value; }
        }

        public VALNEVIK.Huxley.API.ValueObjects.ITerm CreditTerms
        {
            get { return (VALNEVIK.Huxley.API.ValueObjects.ITerm)CreditTermsInternal; }
        }

        /// <summary>
        /// The Amount object is built on first access and then reused.
        /// </summary>
        VALNEVIK.Huxley.API.Core.IAmount IBaseTransferEventTemplate.Amount
        {
            get
            {
                if (_amount == null)
                {
                    InitializeAmount();
                }

                return _amount;
            }
        }

        /// <summary>
        /// The Amount wraps the GetAmount delegate rather than a fixed number.
        /// </summary>
        private void InitializeAmount()
        {
            _amount = new VALNEVIK.Huxley.BusinessLayer.Utilities.Amount(GetAmount);
        }

        /// <summary>
        /// The facet adds the line entities to attach, and it is given the current Term.
        /// </summary>
        public override IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetListForAttach()
        {
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(Term));
        }

        /// <summary>
        /// Here Term is updated from the credit terms before the lines are prepared, while
        /// PrepareForInsert does it after storing the amount.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

            _lineCollectionFacet.PrepareForUpdate();
            Amount = ((IBaseTransferEventTemplate)this).Amount.Value;
        }

        /// <summary>
        /// The facet's line changes are merged with the base change list.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
        }

        /// <summary>
        /// Line deletions are merged with the base delete list in the same way as updates.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
        }

        /// <summary>
        /// The constructor writes the same value into _Type.
        /// </summary>
        [NonSerialized]
        public static int SaleEventTemplate_TypeId = 6;
    }
}

/*
 * Persists a sale order template as an Entity Framework Core entity mapped to the
 * SaleOrderTemplate table, and raises change notification from its scalar and reference
 * properties. Each scalar setter ignores an equal value, raises PropertyChanging, stores the
 * value, raises PropertyChanged with the property name and then asks the injected change detector
 * to rescan. Navigation getters first let the lazy loader and the load invoker fill the reference,
 * and navigation setters keep the matching foreign-key field in step with the referenced entity's
 * RealId. Services arrive through the second constructor or later through SetServices, and until
 * then loading and change detection are silently skipped.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.SqlTypes;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Microsoft.EntityFrameworkCore.ChangeTracking;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.Services.API.Templates;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Context;

	[Serializable]
	[System.ComponentModel.DataAnnotations.Schema.Table("SaleOrderTemplate")]
	public partial class SaleOrderTemplate : BusinessObject, IBusinessEntity
	{
		#region State

		/// <summary>
		/// Primary key, also exposed as IEntityServices.RealId; ResetEntityId writes it directly,
		/// so that path raises no change events.
		/// </summary>
		private int _RecordID;

		private byte[] _ChangeCtr;
		private DateTime _DateCreated;
		private string _Description;
		private string _Memo;
		private int? _CategoryId;
		private decimal _Amount;
		private decimal _AmountForeign;
		private int? _CardId;
		private string _Address;
		private int? _DeliveryIntention;
		private int? _ForeignCurrencyId;
		private string _ForeignCurrencyCode;
		private int? _SalesPersonId;
		private string _Comment;
		private int? _ShippingMethodId;
		private int? _ReferralSourceId;
		private int? _TermsId;
		private bool _TaxInclusiveAmounts;
		private bool? _SaveChanges;

		/// <summary>
		/// References marked NonSerialized come back null after serialization, while _Term and the
		/// line collection carry no such attribute and are serialized with the entity.
		/// </summary>
		[NonSerialized]
		private Card _Card;
		[NonSerialized]
		private Category _Category;
		[NonSerialized]
		private Currency _Currency;
		[NonSerialized]
		private ReferralSource _ReferralSource;
		[NonSerialized]
		private Card _SalesPerson;
		[NonSerialized]
		private ShippingMethod _ShippingMethod;

		private Term _Term;

		private ICollection<SaleOrderLineTemplateBase> _SaleOrderLineTemplate;

		/// <summary>
		/// Services stay null until supplied by a constructor or SetServices; every use goes
		/// through a null-conditional call, so a null service only disables loading or change
		/// detection.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Shared initialisation run at the end of the default constructor, so each construction
		/// path, including the copy constructor, goes through it.
		/// </summary>
		private void OnCreated()
        {
            // The facet is given delegates rather than the collection itself, so when it calls
            // them it reads whatever collection and dirty-name list the entity holds at that
            // moment, even after the SaleOrderLineTemplate setter has replaced the collection.
            _lineCollectionFacet = new LineCollectionFacet<ISaleOrderLineTemplateBase, ISAPISaleOrderLineTemplateBase, SaleOrderLineTemplateBase, SaleOrderSubTotalLineTemplate>(this, () => this.SaleOrderLineTemplate, () => DirtyPropertyNames);

            // Subscribing before the assignments below means the initial DateCreated and Term
            // changes already reach OnPropertyChangedEvent.
            PropertyChanged += OnPropertyChangedEvent;

            // Goes through the validating setter, so the timestamp must fall inside the SQL Server
            // datetime range.
            DateCreated = DateUtility.NowForServices();
			// Assigning through the Term setter registers this template in the new Term's
			// SaleOrderTemplate collection and copies the Term's RealId into TermsId.
			this.Term = new Term();
			Amount = decimal.Zero; 
		}

		public SaleOrderTemplate()
		{

			_Card = null;
			_Category = null;
			_Currency = null;
			_ReferralSource = null;
			_SalesPerson = null;
			_ShippingMethod = null;
			_Term = null;
			// The NotifyingHashSet is given attach and detach callbacks, so adding a line sets the
			// line's back-reference to this template and removing it clears that reference.
			_SaleOrderLineTemplate = new VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<SaleOrderLineTemplateBase>(this, attach_SaleOrderLineTemplate, detach_SaleOrderLineTemplate);
			// Runs last so the line collection already exists when the facet and Term are set up.
			OnCreated();
		}

		/// <summary>
		/// Entity Framework constructor; this() runs first, so the services are still null during
		/// OnCreated and no lazy loading happens while the defaults are being set.
		/// </summary>
		public SaleOrderTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Scalar Properties

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Key()]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// The equality check makes assigning the current value a no-op, with no events and
				// no change-detection request.
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = (value);
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Timestamp()]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Arrays are compared by reference, so assigning a new array with the same bytes
				// still counts as a change.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = (value);
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("DateCreated", TypeName = "datetime")]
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
					// Rejects values that SQL Server's datetime column cannot hold; for example
					// default(DateTime) lies below SqlDateTime.MinValue and throws before any
					// event is raised.
					if ((value < (DateTime)SqlDateTime.MinValue) || (value > (DateTime)SqlDateTime.MaxValue))
					{
						throw new HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DATA_INVALID_VALUE, "Invalid Date", value);
					}
					SendPropertyChanging();
					_DateCreated = (value);
					SendPropertyChanged("DateCreated");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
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
				if (_Description != value)
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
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
				if (_Memo != value)
				{
					SendPropertyChanging();
					_Memo = value;
					SendPropertyChanged("Memo");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("CategoryId")]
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

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("Amount")]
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
						// Only a probe whose result is discarded: it throws when the value needs
						// more than 13 digits before the decimal point for precision 19 and scale
						// 6, e.g. 10000000000000, and the original value is what gets stored.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						// Raised before SendPropertyChanging, so a rejected amount leaves the
						// field and all listeners untouched.
						throw new HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DATA_INVALID_VALUE, ex);
					}
					SendPropertyChanging();
					_Amount = value;
					SendPropertyChanged("Amount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("AmountForeign")]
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
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex)
					{
						throw new HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.DATA_INVALID_VALUE, ex);
					}
					SendPropertyChanging();
					_AmountForeign = value;
					SendPropertyChanged("AmountForeign");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("CardId")]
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

		[MappedAttribute()]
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
				if (_Address != value)
				{
					SendPropertyChanging();
					_Address = value;
					SendPropertyChanged("Address");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("DeliveryIntention")]
		public int? DeliveryIntention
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

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("ForeignCurrencyId")]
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

		[MappedAttribute()]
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
				if (_ForeignCurrencyCode != value)
				{
					SendPropertyChanging();
					_ForeignCurrencyCode = value;
					SendPropertyChanged("ForeignCurrencyCode");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("SalesPersonId")]
		public int? SalesPersonId
		{
			get
			{
				return _SalesPersonId;
			}
			set
			{
				if (_SalesPersonId != value)
				{
					SendPropertyChanging();
					_SalesPersonId = value;
					SendPropertyChanged("SalesPersonId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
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
				if (_Comment != value)
				{
					SendPropertyChanging();
					_Comment = value;
					SendPropertyChanged("Comment");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("ShippingMethodId")]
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

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("ReferralSourceId")]
		public int? ReferralSourceId
		{
			get
			{
				return _ReferralSourceId;
			}
			set
			{
				if (_ReferralSourceId != value)
				{
					SendPropertyChanging();
					_ReferralSourceId = value;
					SendPropertyChanged("ReferralSourceId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("TermsId")]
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

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("TaxInclusiveAmounts")]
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

		[MappedAttribute()]
		[System.ComponentModel.DataAnnotations.Schema.Column("SaveChanges")]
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


		#endregion

		#region Navigation Properties

		[MappedAttribute()]
		private Card Card
		{
			get
			{
				// Each read lets the lazy loader fetch the reference and then passes the current
				// field to the load invoker; both steps are skipped while the services are null.
				_LazyLoader?.Load(this, nameof(Card));
				_LoadInvoker?.Invoke(_Card);
				return _Card;
			}
			set
			{
				// References are compared by identity; the foreign-key field is written directly,
				// so only a "Card" change is announced and no separate "CardId" notification is
				// raised.
				if (!ReferenceEquals(_Card, value))
				{
					SendPropertyChanging();
					_Card = value;
					SendPropertyChanged("Card");
					// The key is taken from the referenced entity's RealId; assigning null clears
					// CardId, for example a card whose RealId is 42 leaves CardId at 42.
					if (value != null)
						_CardId = ((IEntityServices)value).RealId;
					else
						_CardId = default(Nullable<int>);

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private Category Category
		{
			get
			{
				_LazyLoader?.Load(this, nameof(Category));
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
					if (value != null)
						_CategoryId = ((IEntityServices)value).RealId;
					else
						_CategoryId = default(Nullable<int>);

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private Currency Currency
		{
			get
			{
				_LazyLoader?.Load(this, nameof(Currency));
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
					// This reference drives ForeignCurrencyId; ForeignCurrencyCode is left as it
					// was.
					if (value != null)
						_ForeignCurrencyId = ((IEntityServices)value).RealId;
					else
						_ForeignCurrencyId = default(Nullable<int>);

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private ReferralSource ReferralSource
		{
			get
			{
				_LazyLoader?.Load(this, nameof(ReferralSource));
				_LoadInvoker?.Invoke(_ReferralSource);
				return _ReferralSource;
			}
			set
			{
				if (!ReferenceEquals(_ReferralSource, value))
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

		[MappedAttribute()]
		private Card SalesPerson
		{
			get
			{
				_LazyLoader?.Load(this, nameof(SalesPerson));
				_LoadInvoker?.Invoke(_SalesPerson);
				return _SalesPerson;
			}
			set
			{
				if (!ReferenceEquals(_SalesPerson, value))
				{
					SendPropertyChanging();
					_SalesPerson = value;
					SendPropertyChanged("SalesPerson");
					// SalesPerson is also a Card but keeps its own key in SalesPersonId,
					// independent of CardId.
					if (value != null)
						_SalesPersonId = ((IEntityServices)value).RealId;
					else
						_SalesPersonId = default(Nullable<int>);

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		private ShippingMethod ShippingMethod
		{
			get
			{
				_LazyLoader?.Load(this, nameof(ShippingMethod));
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
					if (value != null)
						_ShippingMethodId = ((IEntityServices)value).RealId;
					else
						_ShippingMethodId = default(Nullable<int>);

					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		public Term Term
		{
			get
			{
				_LazyLoader?.Load(this, nameof(Term));
				_LoadInvoker?.Invoke(_Term);
				return _Term;
			}
			set
			{
				if (!ReferenceEquals(_Term, value))
				{
					SendPropertyChanging();
					// Unlike the other references, Term keeps the inverse side in step: this
					// template is removed from the old Term's SaleOrderTemplate collection and
					// added to the new one's.
					Term previousValue = _Term;
					if (previousValue != null)
					{
						// _Term is cleared before Remove, so any re-entrant assignment of null
						// made while removing finds nothing to change and returns at once.
						_Term = null;
						previousValue.SaleOrderTemplate.Remove(this);
					}

					_Term = value;
					if (value != null)
					{
						value.SaleOrderTemplate.Add(this);
						_TermsId = ((IEntityServices)value).RealId;
					}
					else
					{
						_TermsId = default(Nullable<int>);
					}
					// Raised only after both Term collections and TermsId are updated, so
					// listeners see a consistent state.
					SendPropertyChanged("Term");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[MappedAttribute()]
		public ICollection<SaleOrderLineTemplateBase> SaleOrderLineTemplate
		{
			get
			{
				_LazyLoader?.Load(this, nameof(SaleOrderLineTemplate));
				_LoadInvoker?.Invoke(_SaleOrderLineTemplate);
				return _SaleOrderLineTemplate;
			}
			set
			{
				// No equality check and no change events; only a NotifyingHashSet gets services
				// injected, and any other collection type is stored as given.
				_SaleOrderLineTemplate = value;
				(value as VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<SaleOrderLineTemplateBase>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}


		#endregion

		#region INotifyPropertyChanging and INotifyPropertyChanged

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			// A single shared args instance with an empty property name is used for every changing
			// notification.
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region Child Collections Attach/Detach Methods

		/// <summary>
		/// Attach callback of the line set: sets the added line's back-reference to this template
		/// after announcing the change.
		/// </summary>
		private void attach_SaleOrderLineTemplate(SaleOrderLineTemplateBase entity)
		{
			SendPropertyChanging();
			entity.SaleOrderTemplate = this;
		}

		/// <summary>
		/// Detach callback of the line set: clears the removed line's back-reference.
		/// </summary>
		private void detach_SaleOrderLineTemplate(SaleOrderLineTemplateBase entity)
		{
			SendPropertyChanging();
			entity.SaleOrderTemplate = null;
		}
		#endregion

		#region ICommonEntity

		/// <summary>
		/// Fills only the services that are still null, so ones given to the constructor are kept
		/// and each factory is invoked only when its service is missing.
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
		/// removes lazy loading and force detect changes object references
		/// </summary>
		void IEntityServices.ClearServices()
		{
			// After clearing, getters return only what is already in the fields and setters no
			// longer trigger change detection.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// force change detection on this entity if the detectChanges delegate is set
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			// Every setter ends here, so without an injected detector property changes are
			// recorded only through the events.
			_ForceDetectChanges?.ForceDetectChanges();
		}

		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}

		#endregion ICommonEntity

		/// <summary>
		/// Static, so it is shared by every instance and every call of SendPropertyChanging.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}

}

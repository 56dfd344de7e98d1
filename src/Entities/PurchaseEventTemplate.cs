/*
 * Represents a purchase event template as a persisted entity whose lines are managed through a
 * LineCollectionFacet. Each mapped setter raises change notifications and forces change detection.
 * Navigation getters trigger lazy loading before returning. Insert and update preparation first
 * lets the facet prepare the lines, then stores the line-derived amount and copies the
 * credit-terms value object back into Term. The attach and change lists join the facet's entries
 * with those of the base class.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class PurchaseEventTemplate : BaseTransferEventTemplate, IPurchaseEventTemplate, ISAPIPurchaseEventTemplate, ILineCollection<IPurchaseEventLineTemplateBase, ISAPIPurchaseEventLineTemplateBase, PurchaseEventLineTemplateBase>
	{
		#region Private field declarations

		private String _Comment;
		private Int32? _ShippingMethodId;
		private Int32? _TermsId;
		private String _Address;
		private Int32? _DeliveryIntention;

		[NonSerialized]
		private ShippingMethod _ShippingMethod;
		private Term _Term;
		private ICollection<PurchaseEventLineTemplateBase> _BusinessEventLineTemplate;

		#endregion

		/// <summary>
		/// Builds the facet over accessors instead of a direct collection reference, so it always
		/// reads the current BusinessEventLineTemplate and DirtyPropertyNames even after the
		/// collection is replaced; also starts every new template with an empty Term.
		/// </summary>
		void OnCreated()
		{
			_lineCollectionFacet = new LineCollectionFacet<IPurchaseEventLineTemplateBase, ISAPIPurchaseEventLineTemplateBase, PurchaseEventLineTemplateBase, PurchaseEventSubTotalLineTemplate>(this, () => BusinessEventLineTemplate, () => DirtyPropertyNames);
			Term = new Term();
		}

		private LineCollectionFacet<IPurchaseEventLineTemplateBase, ISAPIPurchaseEventLineTemplateBase, PurchaseEventLineTemplateBase> _lineCollectionFacet;

		/// <summary>
		/// The line set is created before OnCreated runs, so the facet's accessor finds a
		/// collection at once. Adding or removing a line calls the attach or detach handler, which
		/// keeps the line's BusinessEventTemplate back-reference in step with the set. Type 7
		/// matches PurchaseEventTemplate_TypeId.
		/// </summary>
		public PurchaseEventTemplate()
		{
			_ShippingMethod = null;
			_Term = null;
			_BusinessEventLineTemplate = new NotifyingHashSet<PurchaseEventLineTemplateBase>(this, attach_BusinessEventLineTemplate, detach_BusinessEventLineTemplate);
			_Type = 7;
			OnCreated();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the loaders are set only after the
		/// fields are initialised; from then on every navigation getter asks them to load its
		/// value.
		/// </summary>
		public PurchaseEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Property Declarations

		[Mapped]
		[StringLength(2000)]
		[Column("Comment")]
		public String Comment

		{
			get { return _Comment; }
			// Assigning an equal value returns early, so no change events or change detection
			// happen; the other scalar setters follow the same pattern.
			set
			{
				if (_Comment == value) return;
				SendPropertyChanging();
				_Comment = value;
				SendPropertyChanged("Comment");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		[Column("ShippingMethodId")]
		public Int32? ShippingMethodId

		{
			get { return _ShippingMethodId; }
			set
			{
				if (_ShippingMethodId == value) return;
				SendPropertyChanging();
				_ShippingMethodId = value;
				SendPropertyChanged("ShippingMethodId");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		[Column("TermsId")]
		public Int32? TermsId

		{
			get { return _TermsId; }
			set
			{
				if (_TermsId == value) return;
				SendPropertyChanging();
				_TermsId = value;
				SendPropertyChanged("TermsId");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		[StringLength(255)]
		[Column("Address")]
		public String Address

		{
			get { return _Address; }
			set
			{
				if (_Address == value) return;
				SendPropertyChanging();
				_Address = value;
				SendPropertyChanged("Address");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		[Column("DeliveryIntention")]
		public Int32? DeliveryIntention

		{
			get { return _DeliveryIntention; }
			set
			{
				if (_DeliveryIntention == value) return;
				SendPropertyChanging();
				_DeliveryIntention = value;
				SendPropertyChanged("DeliveryIntention");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		private ShippingMethod ShippingMethod
		{
			// Asks the lazy loader to load this entity and the load invoker to handle the backing
			// field before returning it, so a freshly queried entity yields the loaded value
			// rather than null.
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this);
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_ShippingMethod);
				return _ShippingMethod;
			}
			// Keeps ShippingMethodId in step with the object: a non-null method supplies its
			// RealId, and null clears the id.
			set
			{
				if (_ShippingMethod == value) return;
				SendPropertyChanging();
				_ShippingMethod = value;
				SendPropertyChanged("ShippingMethod");
				if (value != null)
				{
					_ShippingMethodId = ((IEntityServices)value).RealId;
				}
				else
				{
					_ShippingMethodId = null;
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public Term Term
		{
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this);
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_Term);
				return _Term;
			}
			// Updates both sides of the association: the template leaves the old term's
			// PurchaseEventTemplate collection and joins the new one's, and TermsId follows the
			// new term's RealId or becomes null.
			set
			{
				if (_Term == value) return;
				SendPropertyChanging();
				Term thisTerm = _Term;
				if (thisTerm != null)
				{
					// _Term is cleared before the removal, so while the old term's collection
					// changes, this side already points at no term.
					_Term = null;
					thisTerm.PurchaseEventTemplate.Remove(this);
				}
				_Term = value;
				if (value != null)
				{
					value.PurchaseEventTemplate.Add(this);
					_TermsId = ((IEntityServices)value).RealId;
				}
				else
				{
					_TermsId = null;
				}
				SendPropertyChanged("Term");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		[Mapped]
		public ICollection<PurchaseEventLineTemplateBase> BusinessEventLineTemplate
		{
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this);
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_BusinessEventLineTemplate);
				return _BusinessEventLineTemplate;
			}
			// Only a NotifyingHashSet gets entity services injected; any other collection is
			// stored as given.
			set
			{
				_BusinessEventLineTemplate = value;
				(value as NotifyingHashSet<PurchaseEventLineTemplateBase>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		#endregion

		#region Association Change Event Handlers

		/// <summary>
		/// Change tracking is notified before the line's back-reference is pointed at this
		/// template.
		/// </summary>
		void attach_BusinessEventLineTemplate(PurchaseEventLineTemplateBase entity)
		{
			SendPropertyChanging();
			entity.BusinessEventTemplate = this;
		}

		void detach_BusinessEventLineTemplate(PurchaseEventLineTemplateBase entity)
		{
			SendPropertyChanging();
			entity.BusinessEventTemplate = null;
		}

		#endregion

		protected PurchaseEventTemplate(PurchaseEventTemplate other) : this()
		{
			Copy(other);
		}

		#region ILineCollection implementation (created manually)

		EntityTrackingCollection<IPurchaseEventLineTemplateBase, ISAPIPurchaseEventLineTemplateBase, PurchaseEventLineTemplateBase> ILineCollection<IPurchaseEventLineTemplateBase, ISAPIPurchaseEventLineTemplateBase, PurchaseEventLineTemplateBase>.Lines => _lineCollectionFacet.Lines;

		IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IPurchaseEventLineTemplateBase, ISAPIPurchaseEventLineTemplateBase, PurchaseEventLineTemplateBase>)this).Lines;

		public EntityTrackingCollection<IPurchaseEventLineTemplateBase, ISAPIPurchaseEventLineTemplateBase, PurchaseEventLineTemplateBase> TrackingLines => _lineCollectionFacet.Lines;

		public IList<IPurchaseEventLineTemplateBase> Lines => _lineCollectionFacet.Lines;

		/// <summary>
		/// The facet is rebuilt from the other template's facet but bound to this instance's
		/// accessors. Credit terms and Term are cloned, so the copy does not share them with the
		/// source.
		/// </summary>
		protected void Copy(PurchaseEventTemplate other)
		{
			base.Copy(other);

			_lineCollectionFacet = new LineCollectionFacet<IPurchaseEventLineTemplateBase, ISAPIPurchaseEventLineTemplateBase, PurchaseEventLineTemplateBase>(other._lineCollectionFacet, this, () => BusinessEventLineTemplate, () => DirtyPropertyNames);
			CreditTermsInternal = other.CreditTermsInternal.Clone();
			Term = other.Term.Clone();
		}

		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			_lineCollectionFacet.InjectFuncDelegates(() => BusinessEventLineTemplate, () => DirtyPropertyNames);
		}
		#endregion

		public ISAPIPurchaseEventTemplate Clone() => new PurchaseEventTemplate(this);

		/// <summary>
		/// Runs in this order: base preparation, then line preparation, then the line-derived
		/// amount is stored, and last the value object's term data is copied into Term.
		/// </summary>
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();

			_lineCollectionFacet.PrepareForInsert();
			Amount = ((IBaseTransferEventTemplate) this).Amount.Value;
			Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
		}

		/// <summary>
		/// Counts only lines that implement IFinanceLine, excluding tax, so lines of other types do
		/// not affect the amount.
		/// </summary>
		protected override decimal GetAmount()
		{
			return GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());
		}

		#region IShipping Members
		/// <summary>
		/// When DeliveryIntention is null the template reports ProcessDocument; otherwise the
		/// stored integer is cast to DocumentAction. Setting converts the enum back to a number for
		/// storage.
		/// </summary>
		public DocumentAction DocumentActionIntended
		{
			get
			{
				if (DeliveryIntention != null)
				{
					return (DocumentAction)DeliveryIntention.Value;
				}

				return DocumentAction.ProcessDocument;
			}
			set
			{
				DeliveryIntention = Convert.ToInt16(value);
			}
		}

		DocumentAction IShipping.DocumentActionIntended
		{
			get { return DocumentActionIntended; }
			set { DocumentActionIntended = value; }
		}
		#endregion

		[NonSerialized]
		public static int PurchaseEventTemplate_TypeId = 7;
		#region ITerms Members

		private TermVO _termVO;

		/// <summary>
		/// The value object is created from Term on first read and cached; it is what CreditTerms
		/// exposes. Its contents reach Term only when PrepareForInsert or PrepareForUpdate calls
		/// ConvertValueObjectToDataEntity.
		/// </summary>
		TermVO CreditTermsInternal
		{
			get
			{
				if (_termVO == null)
				{
					_termVO = Term.CreateValueObject();
				}
				return _termVO;
			}
			set
			{
				_termVO = value;
			}
		}

		public ITerm CreditTerms => CreditTermsInternal;
		#endregion

        public override IEnumerable<IPersistable> GetListForAttach()
        {
	        // Returns the base entities first, followed by those the facet gathers using the
	        // current Term.
	        return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(Term));
        }
        /// <summary>
        /// Copies the terms value object into Term, then prepares the lines, then stores the amount
        /// computed from them.
        /// </summary>
        public override void PrepareForUpdate()
		{
			Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
			_lineCollectionFacet.PrepareForUpdate();
            Amount = ((IBaseTransferEventTemplate)this).Amount.Value;
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
	        // Starts from the facet's line changes and merges the base class's change list into
	        // it; deletion below is built the same way.
	        return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
	        return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
        }
	}
}

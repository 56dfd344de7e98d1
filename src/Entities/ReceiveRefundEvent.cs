/*
 * Models a received refund as a stored business event with three nullable mapped fields, an
 * optional PaymentDetails row and a set of refund-for-purchase lines. Line access goes through a
 * LineCollectionFacet that reads the BusinessEventLine set and DirtyPropertyNames through
 * delegates; the facet is built on creation, rebuilt on copy and given its delegates again after
 * deserialization. Banking data exists both as the PaymentDetails entity and as an IPaymentDetails
 * value object behind PaymentBankingDetails. That value object is filled lazily from the entity
 * and written back onto an entity in PrepareForInsert and PrepareForUpdate. The same save hooks
 * recompute the cached totals from the lines and build change lists that join the base event, the
 * lines and the payment details row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Collections;

// __LLBLGENPRO_USER_CODE_REGION_START AdditionalNamespaces
// __LLBLGENPRO_USER_CODE_REGION_END

// __LLBLGENPRO_USER_CODE_REGION_START CodeGenerationSplitFiles
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	// __LLBLGENPRO_USER_CODE_REGION_END
    [Serializable]
	public class ReceiveRefundEvent : BaseTransferEvent, VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundEvent, VALNEVIK.Huxley.BusinessLayer.API.ISAPIBusinessEventHasEventProperties, VALNEVIK.Huxley.BusinessLayer.API.ISAPIBusinessEventHasPaymentDetails, VALNEVIK.Huxley.BusinessLayer.API.ILineCollection<IReceiveRefundForPurchaseEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine, ReceiveRefundForPurchaseEventLine>
	{
		/// <summary>The ReceiveRefundEventTypeId constant, mirroring the IDatabaseIdLookupValue.RecordID of the ReceiveRefundEventType instance this class maps to. To be used in a DBMS specific project.</summary>
		[NonSerialized]
		public static int ReceiveRefundEvent_TypeId = 15;
		
		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMembers
		// __LLBLGENPRO_USER_CODE_REGION_END
		private System.Nullable<int> _PaymentDetailsId;
		private System.Nullable<bool> _IsDeposited;
		private System.Nullable<bool> _TaxablePaymentsReporting;
		/// <summary>
		/// Backing field for the PaymentDetails navigation; its setter keeps this field, the other
		/// side's ReceiveRefundEvent collection and _PaymentDetailsId in step.
		/// </summary>
		private PaymentDetails _PaymentDetails;
		private ICollection<ReceiveRefundForPurchaseEventLine> _BusinessEventLine;
		/// <summary>
		/// Shared view over the lines; every Lines property, save hook and change list below goes
		/// through it.
		/// </summary>
		private Utilities.LineCollectionFacet<IReceiveRefundForPurchaseEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine, ReceiveRefundForPurchaseEventLine> _lineCollectionFacet;
		/// <summary>
		/// Cached value object behind PaymentBankingDetails; it stays null when there is no
		/// PaymentDetails to load from.
		/// </summary>
		private IPaymentDetails _paymentDetailsVO;
		/// <summary>
		/// Separates "not loaded yet" from "loaded and null", so a missing PaymentDetails is not
		/// looked up again on every read.
		/// </summary>
		private bool _paymentDetailsVoInitialized = false;

		// __LLBLGENPRO_USER_CODE_REGION_START DeclarationsEnd
		[System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Hands the facet fresh delegates bound to this instance's BusinessEventLine and
            // DirtyPropertyNames getters once the object has been rebuilt from a stream.
            _lineCollectionFacet.InjectFuncDelegates(delegate { return BusinessEventLine; }, delegate { return DirtyPropertyNames; });
        }
        // __LLBLGENPRO_USER_CODE_REGION_END

        private void OnCreated()
        {
            // __LLBLGENPRO_USER_CODE_REGION_START Created
            // __LLBLGENPRO_USER_CODE_REGION_END
            PropertyChanged += OnPropertyChangedEvent;
            // The lambdas read BusinessEventLine on each use, so a later replacement of the set
            // through the setter or CreateFromDynamic is seen by the facet.
            _lineCollectionFacet = new Utilities.LineCollectionFacet<IReceiveRefundForPurchaseEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine, ReceiveRefundForPurchaseEventLine>(this, () => BusinessEventLine, () => DirtyPropertyNames);
        }

		/// <summary> Initializes a new instance of the <see cref="ReceiveRefundEvent"/> class.</summary>
		public ReceiveRefundEvent() : base()
		{
			_PaymentDetails = null;
			// The set is given attach_ and detach_ callbacks, which are meant to keep each line's
			// BusinessEvent pointing at this event as lines are added or removed.
			_BusinessEventLine = new NotifyingHashSet<ReceiveRefundForPurchaseEventLine>(this, attach_BusinessEventLine, detach_BusinessEventLine);

			// __LLBLGENPRO_USER_CODE_REGION_START OnCTORComplete1
			// __LLBLGENPRO_USER_CODE_REGION_END
			_Type = 15;
			// __LLBLGENPRO_USER_CODE_REGION_START OnCTORComplete2
			// __LLBLGENPRO_USER_CODE_REGION_END
			OnCreated();
		}

		/// <summary> CTor, for creating an instance through lazyloading the entity and invoker</summary>
		public ReceiveRefundEvent(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			// Both are optional; the navigation getters call them with null-conditional calls, so
			// without them the getters just return the backing fields.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}



		/// <summary>Gets or sets the PaymentDetailsId field. Mapped on target field PaymentDetailsID on table ReceiveRefundEvent</summary>
		[Mapped]
		[Column("PaymentDetailsId")]
		public System.Nullable<int> PaymentDetailsId { 
			get { return _PaymentDetailsId; }
			set
			{
				System.Nullable<int> oldValue = _PaymentDetailsId;
				System.Nullable<int> unvalidatedNewValue = value;
	
				// Only a real change raises PropertyChanging and PropertyChanged and forces change
				// detection; assigning the current value, including null over null, does nothing.
				if(oldValue != unvalidatedNewValue)
				{
					SendPropertyChanging();
					_PaymentDetailsId = value;
					SendPropertyChanged("PaymentDetailsId");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the IsDeposited field. Mapped on target field IsDeposited on table ReceiveRefundEvent</summary>
		[Mapped]
		[Column("IsDeposited")]
		public System.Nullable<bool> IsDeposited { 
			get { return _IsDeposited; }
			set
			{
				System.Nullable<bool> oldValue = _IsDeposited;
				System.Nullable<bool> unvalidatedNewValue = value;
	
				if(oldValue != unvalidatedNewValue)
				{
					SendPropertyChanging();
					_IsDeposited = value;
					SendPropertyChanged("IsDeposited");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the TaxablePaymentsReporting field. Mapped on target field TaxablePaymentsReporting on table ReceiveRefundEvent</summary>
		[Mapped]
		[Column("TaxablePaymentsReporting")]
		public System.Nullable<bool> TaxablePaymentsReporting { 
			get { return _TaxablePaymentsReporting; }
			set
			{
				System.Nullable<bool> oldValue = _TaxablePaymentsReporting;
				System.Nullable<bool> unvalidatedNewValue = value;
	
				if(oldValue != unvalidatedNewValue)
				{
					SendPropertyChanging();
					_TaxablePaymentsReporting = value;
					SendPropertyChanged("TaxablePaymentsReporting");
					this.ForceDetectChanges();
				}
			}
		}


		/// <summary>Gets or sets the related entity of type 'PaymentDetails' which has a FK pointing to this entity, multiplicity is 0..1 (optional reference). Mapped on target field PaymentDetails on table ReceiveRefundEvent</summary>
		[Mapped]
		public PaymentDetails PaymentDetails { 
			get 
			{
				// Runs on every read: the lazy loader may fill _PaymentDetails first, then the
				// invoker is handed whatever the field holds.
				_LazyLoader?.Load(this, "PaymentDetails");
				_LoadInvoker?.Invoke(_PaymentDetails);
				return _PaymentDetails; 
			}
			set
			{
				PaymentDetails XXXvalueXXX = _PaymentDetails;
				PaymentDetails unvalidatedNewValue = value;
				
				// Reference comparison; the steps below unlink the old entity before the new one
				// is linked.
				if(XXXvalueXXX != unvalidatedNewValue)
				{
					SendPropertyChanging();

					if(XXXvalueXXX != null)
					{
						// remove this from the current
						_PaymentDetails = null;
						// _PaymentDetails is already null here, so during this removal this event
						// reads as having no payment details.
						XXXvalueXXX.ReceiveRefundEvent.Remove(this);
					}

					_PaymentDetails = value;
					if(value != null) 
					{
						value.ReceiveRefundEvent.Add(this);
						// The foreign key follows the new entity's RealId, and assigning null
						// clears it, so PaymentDetailsId never keeps pointing at a detached row.
						_PaymentDetailsId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_PaymentDetailsId = null;
					}

					SendPropertyChanged("PaymentDetails");
					this.ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the related entities of type 'ReceiveRefundForPurchaseEventLine' which have a FK pointing to this entity. Mapped on target field BusinessEvent on table BusinessEventLine</summary>
		[Mapped]
		public ICollection<ReceiveRefundForPurchaseEventLine> BusinessEventLine { 
			get 
			{
				_LazyLoader?.Load(this, "BusinessEventLine");
				_LoadInvoker?.Invoke(_BusinessEventLine);
				return _BusinessEventLine; 
			}
			set
			{
				// Replaces the whole set without calling attach_ for its items; only a
				// NotifyingHashSet gets entity services injected, and change detection is forced
				// either way.
				_BusinessEventLine = value;
				(value as NotifyingHashSet<ReceiveRefundForPurchaseEventLine>)?.InjectEntityServices(this);
				this.ForceDetectChanges();
			}
		}

		private void attach_BusinessEventLine(ReceiveRefundForPurchaseEventLine entity)
		{
			SendPropertyChanging();
			// Announces the change on this event before the line's BusinessEvent is pointed at it.
			entity.BusinessEvent = this;
		}
		
		private void detach_BusinessEventLine(ReceiveRefundForPurchaseEventLine entity)
		{
			SendPropertyChanging();
			// Clears the line's back-reference once it leaves the set.
			entity.BusinessEvent = null;
		}

        protected ReceiveRefundEvent(ReceiveRefundEvent source)
            : this()
        {
            // this() first creates an empty line set and a facet, then Copy overwrites the facet
            // and the payment data from source.
            Copy(source);
        }

		protected void Copy(ReceiveRefundEvent other)
		{
			base.Copy(other);
			// Built from the source facet but bound to this instance's lines and dirty names, so
			// the copy does not read the source's collection.
			_lineCollectionFacet = new Utilities.LineCollectionFacet<IReceiveRefundForPurchaseEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine, ReceiveRefundForPurchaseEventLine>(other._lineCollectionFacet, this, () => BusinessEventLine, () => DirtyPropertyNames);
			CopyPaymentDetailData(other);
			// __LLBLGENPRO_USER_CODE_REGION_START Copy
			// __LLBLGENPRO_USER_CODE_REGION_END
		}

		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMethods
		private void CopyPaymentDetailData(ReceiveRefundEvent other)
		{
			if(other.PaymentDetails != null)
			{
				// Goes through the setter, so the cloned row gets this event in its
				// ReceiveRefundEvent set and PaymentDetailsId takes the clone's RealId.
				this.PaymentDetails = ((PaymentDetails) other.PaymentDetails.Clone());
			}
			if(other._paymentDetailsVO != null)
			{
				this._paymentDetailsVO = ((PaymentDetailsVO) other._paymentDetailsVO).Clone();
			}
			// Copying the flag means a source that never loaded its value object leaves the copy
			// to load lazily from its own cloned PaymentDetails.
			this._paymentDetailsVoInitialized = other._paymentDetailsVoInitialized;
		}
		// __LLBLGENPRO_USER_CODE_REGION_END
		System.Nullable<int> VALNEVIK.Huxley.API.Entities.IReceiveRefundEvent.ReversedReceiveRefundEventId
		{
			// Forwards to the explicit ISAPI implementation further down, which reads
			// ReversalBusinessEventId.
			get { return ((VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundEvent)this).ReversedReceiveRefundEventId; }
		}
		/// <summary>Gets/Sets the PaymentBankingDetails value object</summary>
		public IPaymentDetails PaymentBankingDetails 
		{
			get
			{
				// The first read builds the value object from PaymentDetails; a value assigned
				// through the setter, null included, marks it loaded, so it is not overwritten by
				// a later load.
				if (!_paymentDetailsVoInitialized)
				{
					LoadPaymentDetails();
				}
				return _paymentDetailsVO;
			}
			set
			{
				_paymentDetailsVO = value;
				_paymentDetailsVoInitialized = true;
			}
		}

		private void LoadPaymentDetails()
		{
			if (PaymentDetails != null)
			{
				PaymentDetailsVO paymentBankingDetailsVo = new PaymentDetailsVO();
				SetUpPaymentDetailsVO(paymentBankingDetailsVo, PaymentDetails);
				PaymentBankingDetails = paymentBankingDetailsVo;
			}
			_paymentDetailsVoInitialized = true;
		}

		private void SetUpPaymentDetailsVO(IPaymentDetails paymentDetailsVO, PaymentDetails paymentDetails)
		{
			paymentDetailsVO.PaymentMethodId = paymentDetails.PaymentMethodId;
			paymentDetailsVO.Notes = paymentDetails.Notes;
			// The same object is written through its card and bank interfaces, so the cast must
			// succeed for each IPaymentDetails handed in.
			ICardPaymentDetails cardVO = (ICardPaymentDetails)paymentDetailsVO;
			cardVO.CardNumber = paymentDetails.CardNumber;
			cardVO.CardName = paymentDetails.CardName;
			cardVO.AuthorisationCode = paymentDetails.AuthorisationCode;
			IBankPaymentDetails bankVO = (IBankPaymentDetails)paymentDetailsVO;
			bankVO.BankNumber = paymentDetails.BankNumber;
			bankVO.AccountNumber = paymentDetails.AccountNumber;
			bankVO.AccountName = paymentDetails.AccountName;
			bankVO.ChequeNumber = paymentDetails.ChequeNumber;
		}
		
		VALNEVIK.Huxley.BusinessLayer.Utilities.EntityTrackingCollection<IReceiveRefundForPurchaseEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine, ReceiveRefundForPurchaseEventLine> VALNEVIK.Huxley.BusinessLayer.API.ILineCollection<IReceiveRefundForPurchaseEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine, ReceiveRefundForPurchaseEventLine>.Lines
		{
			// Explicit form returns the facet's tracking collection; the public Lines below
			// returns the same facet property as an IList.
			get { return _lineCollectionFacet.Lines; }
		}
		public IList<IReceiveRefundForPurchaseEventLine> Lines
		{
			get { return _lineCollectionFacet.Lines; }
		}

		/// <summary>
		/// Clone the current object to a new ISAPIReceiveRefundEvent-typed reference.
		/// </summary>
		/// <returns>A deep-copied instance of ISAPIReceiveRefundEvent</returns>
		public VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundEvent Clone()
		{
			// Uses the protected copy constructor, so the clone gets its own facet and cloned
			// payment data.
			return new ReceiveRefundEvent(this);
		}
		
		#region Class Override Methods

		#region Save Events

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
			_lineCollectionFacet.PrepareForInsert();
			// Totals are recomputed from the lines on every insert. For example, Amounts 10 and
			// 5.50 give 15.50, and AmountForeign values 3 and null give 3, because a missing
			// foreign amount counts as zero.
			CachedAmount = _lineCollectionFacet.Lines.Sum(l => l.Amount.Value);
			CachedAmountForeign = _lineCollectionFacet.Lines.Sum(l => l.AmountForeign.GetValueOrDefault());
			// Reading PaymentBankingDetails may first load it from the existing PaymentDetails.
			// Any non-null value object then yields a new PaymentDetails, linked through the
			// setter so its back-collection and the foreign key follow.
			if (PaymentBankingDetails != null)
			{
				PaymentDetails paymentDetails = new PaymentDetails();
				SetUpPaymentDetails(paymentDetails, PaymentBankingDetails);
				PaymentDetails = paymentDetails;
			}
			// __LLBLGENPRO_USER_CODE_REGION_START PrepareForInsert
            // __LLBLGENPRO_USER_CODE_REGION_END
		}

		/// <summary>
		/// Retrieves the list of entities required to attach all non-trivial dependencies when this object is inserted.
		/// </summary>
		/// <returns>List of all entities that should be attached before this one.</returns>
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// Attach order is base items first, then the lines' dependencies, then the payment
			// details row.
			var retval = base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach()).ToList();
			if(this.PaymentDetails != null)
			{
				retval.Add(this.PaymentDetails);
			}
			// __LLBLGENPRO_USER_CODE_REGION_START GetListForAttach
            // __LLBLGENPRO_USER_CODE_REGION_END
			return retval;
		}

		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			var list = new List<IPersistable>();
			var listToAdd = new List<IPersistable> { this };
			if (this.PaymentDetails != null)
			{
				listToAdd.Add(this.PaymentDetails);
			}
			// Merge order is lines first, then the base event, then this event with its payment
			// details.
			return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete()).MergeWith(new ChangeList<IPersistable>(list, listToAdd));
		}

		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			_lineCollectionFacet.PrepareForUpdate();
			CachedAmount = _lineCollectionFacet.Lines.Sum(l => l.Amount.Value);
			CachedAmountForeign = _lineCollectionFacet.Lines.Sum(l => l.AmountForeign.GetValueOrDefault());
			// Payment data is written only when a method is set. For example, PaymentMethodId 2
			// with PaymentDetailsId null creates and links a new row; PaymentDetailsId 7 updates
			// the linked row in place; PaymentMethodId 0 leaves everything unchanged.
			if (PaymentBankingDetails != null && PaymentBankingDetails.PaymentMethodId > 0)
			{
				if (PaymentDetailsId != null && PaymentDetailsId > 0)
				{
					SetUpPaymentDetails(PaymentDetails, PaymentBankingDetails);
				}
				else
				{
					PaymentDetails paymentDetails = new PaymentDetails();
					SetUpPaymentDetails(paymentDetails, PaymentBankingDetails);
					PaymentDetails = paymentDetails;
				}
			}
			// __LLBLGENPRO_USER_CODE_REGION_START PrepareForUpdate
            // __LLBLGENPRO_USER_CODE_REGION_END
		}

		#region GetChangeListForUpdate

		/// <summary>
		/// Retrieves the list of entities that must be updated before this object and the list of entities to be detached from this object.
		/// </summary>
		/// <returns></returns>
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			List<IPersistable> insertList = new List<IPersistable>();
			List<IPersistable> deleteList = new List<IPersistable>();
			if(this.PaymentDetails != null)
			{
				// A RecordID below 1 marks a row that has not been stored yet, so it goes to the
				// insert list.
				if (this.PaymentDetails.RecordID < 1)
				{
					insertList.Add(this.PaymentDetails);
				}
				// A cleared value object means the row is queued for deletion and unlinked through
				// the setter, which also nulls PaymentDetailsId and removes this event from the
				// row's collection.
				if (PaymentBankingDetails == null)
				{
					deleteList.Add(this.PaymentDetails);
					this.PaymentDetails = null;
				}
			}
			// The lines' own inserts and deletes join the payment details ones before the base
			// event's list is merged in on the next line.
			var itemsToPersist = new ChangeList<IPersistable>(insertList, deleteList).MergeWith(_lineCollectionFacet.GetChangeListForUpdate());

			return new ChangeList<IPersistable>(itemsToPersist.ItemsToInsert, itemsToPersist.ItemsToDelete).MergeWith(base.GetChangeListForUpdate());
		}
		#endregion
		private void SetUpPaymentDetails(PaymentDetails paymentDetails, IPaymentDetails paymentDetailsVO)
		{
			// Mirror of SetUpPaymentDetailsVO: the same nine fields are copied in the opposite
			// direction through the card and bank interfaces.
			paymentDetails.Notes = paymentDetailsVO.Notes;
			paymentDetails.PaymentMethodId = paymentDetailsVO.PaymentMethodId;
			ICardPaymentDetails cardVO = (ICardPaymentDetails)paymentDetailsVO;
			paymentDetails.CardNumber = cardVO.CardNumber;
			paymentDetails.CardName = cardVO.CardName;
			paymentDetails.AuthorisationCode = cardVO.AuthorisationCode;
			IBankPaymentDetails bankVO = (IBankPaymentDetails)paymentDetailsVO;
			paymentDetails.BankNumber = bankVO.BankNumber;
			paymentDetails.AccountNumber = bankVO.AccountNumber;
			paymentDetails.AccountName = bankVO.AccountName;
			paymentDetails.ChequeNumber = bankVO.ChequeNumber;
		}
		#endregion

		public void Reverse()
		{
			// Reversal is done line by line through each line's own Reverse; no header field of
			// this event is changed.
			foreach (var line in this.Lines)
			{
				((VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine)line).Reverse();
			}
		}
		
		System.Nullable<int> VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundEvent.ReversedReceiveRefundEventId
		{
			// The reversed-event id is stored in the base class's ReversalBusinessEventId.
			get { return this.ReversalBusinessEventId; }
			set { this.ReversalBusinessEventId = value; }
		}

		/// <summary>
		/// Gets the amount in the header currency.
		/// </summary>
		/// <returns> The amount in the header currency.</returns>
		protected override decimal GetAmount()
		{
			// Sums each line's amount in local currency, for example 10 and 5.50 give 15.50.
			return this.Lines.Sum(l => l.Amount.ValueInLocalCurrency);
		}
		
		VALNEVIK.Huxley.BusinessLayer.API.IEntityTrackingCollection VALNEVIK.Huxley.BusinessLayer.API.ILineCollection.Lines
		{
			// The non-generic Lines forwards to the generic explicit one, so both return the
			// facet's collection.
			get { return ((VALNEVIK.Huxley.BusinessLayer.API.ILineCollection<IReceiveRefundForPurchaseEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine, ReceiveRefundForPurchaseEventLine>)this).Lines; }
		}
		
		/// <summary>
		/// Gets the amount total in the foreign currency.
		/// </summary>
		/// <returns> The amount total in the foreign currency.</returns>
		protected override decimal GetAmountForeign()
		{
			// Lines without a foreign amount count as zero, for example 3 and null give 3.
			return this.Lines.Sum(l => l.AmountForeign.GetValueOrDefault());
		}

		#endregion

		public static ReceiveRefundEvent CreateFromDynamic(dynamic dynamicEvent,
			ICollection<ReceiveRefundForPurchaseEventLine> eventLineBases)
		{
			ReceiveRefundEvent result = new ReceiveRefundEvent();
			// The base fields are filled first. The fields below are written straight to their
			// backing fields, so no change notifications or change detection fire.
			BaseTransferEvent.CreateFromDynamic(result, dynamicEvent);
			result._PaymentDetailsId = dynamicEvent.PaymentDetailsId;
			result._IsDeposited = dynamicEvent.IsDeposited;
			result._TaxablePaymentsReporting = dynamicEvent.TaxablePaymentsReporting;

			// The caller's collection is used as it is; unlike the property setter, no entity
			// services are injected. Only the PaymentDetails id is set, and the navigation stays
			// null until it is loaded.
			result._BusinessEventLine = eventLineBases;
			// __LLBLGENPRO_USER_CODE_REGION_START PostCreateFromDynamic
            // __LLBLGENPRO_USER_CODE_REGION_END
			return result;
		}
    }
	// __LLBLGENPRO_USER_CODE_REGION_START CodeGenerationSplitFilesEnd
}
// __LLBLGENPRO_USER_CODE_REGION_END

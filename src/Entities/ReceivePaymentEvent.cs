/*
 * Models a received-payment business event: its lines sit in a change-notifying set wrapped by a
 * line-collection facet, and its payment details are kept both as a mapped PaymentDetails entity
 * and as a PaymentBankingDetails value object. OnLoaded snapshots the loaded amount, category and
 * event id and copies the entity into the value object. PrepareForInsert and PrepareForUpdate copy
 * the value object back into an entity and refresh cached amounts, before the insert, update and
 * delete change lists are built. Copy, Clone and deserialization rebuild or re-inject the facet's
 * delegates so they read this instance's lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Runtime.Serialization;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using VALNEVIK.Huxley.Services.API.Events;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.API.ValueObjects;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Utilities.Collections;
	using Microsoft.EntityFrameworkCore.Infrastructure;

	#region ReceivePaymentEvent
	[Serializable]
	public class ReceivePaymentEvent : BaseTransferEvent, ISAPIReceivePaymentEvent, ISAPIBusinessEventHasPaymentDetails, ISAPIBusinessEventHasEventProperties, ILineCollection<IReceivePaymentEventLineBase, ISAPIReceivePaymentEventLineBase, ReceivePaymentEventLineBase>
	{
		/// <summary>
		/// Holds the same value the default constructor writes into _Type.
		/// </summary>
		[NonSerialized]
		public static int ReceivePaymentEvent_TypeId = 11;
        /// <summary>
        /// Holds the property name of IReceivePaymentEvent.Lines, read from the lambda expression
        /// rather than written as a literal.
        /// </summary>
        static readonly string _linesPropertyName = VALNEVIK.Huxley.Utilities.Reflection.ObjectDescriber.GetName<VALNEVIK.Huxley.API.Entities.IReceivePaymentEvent, IList<IReceivePaymentEventLineBase>>(e => e.Lines);

		/// <summary>
		/// Built in OnCreated, rebuilt from the source's facet in Copy, and given fresh delegates
		/// in OnDeserialized; Lines, GetAmount and the change-list methods all go through it.
		/// </summary>
		private LineCollectionFacet<IReceivePaymentEventLineBase, ISAPIReceivePaymentEventLineBase, ReceivePaymentEventLineBase> _lineCollectionFacet;

		#region Events

		#region OnCreated
		/// <summary>
		/// Runs last in the default constructor, after _BusinessEventLine exists. The facet gets
		/// delegates rather than values, so it always reads the current BusinessEventLine and
		/// DirtyPropertyNames, even after the collection is replaced.
		/// </summary>
		private void OnCreated()
		{
			_lineCollectionFacet = new LineCollectionFacet<IReceivePaymentEventLineBase, ISAPIReceivePaymentEventLineBase, ReceivePaymentEventLineBase>
				(
				this,
				() => BusinessEventLine,
				() => DirtyPropertyNames
				);
			// Paired with the unsubscription in the finalizer.
			PropertyChanged += OnPropertyChangedEvent;
		}
		#endregion

		#endregion

		#region Constructors

		public ReceivePaymentEvent()
		{
			#region Initialise Data

			_PaymentDetails = null;
			// Adding a line to this set calls attach_BusinessEventLine and removing one calls
			// detach_BusinessEventLine, which keeps each line's BusinessEvent back-reference in
			// step.
			_BusinessEventLine = new VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<ReceivePaymentEventLineBase>(this, this.attach_BusinessEventLine, this.detach_BusinessEventLine);

			#endregion

			// Written to the field directly, so construction raises no change notification.
			this._Type = 11;

			OnCreated();
		}

		/// <summary>
		/// Chains to the default constructor first, so the line set and facet exist before the
		/// loader fields are stored; the navigation getters call these loaders.
		/// </summary>
		public ReceivePaymentEvent(ILazyLoader lazyLoader,
			ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Properties

		#region Forward Declarations


		private int? _PaymentDetailsId;		
		
		/// <summary>
		/// 'PaymentDetailsId'.<br/>
		/// 
		/// </summary>
		[MappedAttribute]
		[Column("PaymentDetailsId")]
		public int? PaymentDetailsId 
		{
			get { return this._PaymentDetailsId; }
			set
			{
				// Every scalar setter follows this pattern: notify, store, notify, then force
				// change detection, and only when the value really differs.
				if (this._PaymentDetailsId != value)
				{
					SendPropertyChanging();
					this._PaymentDetailsId = value;
					SendPropertyChanged("PaymentDetailsId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private bool? _IsDeposited;		
		
		/// <summary>
		/// 'IsDeposited'.<br/>
		/// 
		/// </summary>
		[MappedAttribute]
		[Column("IsDeposited")]
		public bool? IsDeposited 
		{
			get { return this._IsDeposited; }
			set
			{
				if (this._IsDeposited != value)
				{
					SendPropertyChanging();
					this._IsDeposited = value;
					SendPropertyChanged("IsDeposited");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private bool? _ReceiptPrinted;		
		
		/// <summary>
		/// 'ReceiptPrinted'.<br/>
		/// 
		/// </summary>
		[MappedAttribute]
		[Column("ReceiptPrinted")]
		public bool? ReceiptPrinted 
		{
			get { return this._ReceiptPrinted; }
			set
			{
				if (this._ReceiptPrinted != value)
				{
					SendPropertyChanging();
					this._ReceiptPrinted = value;
					SendPropertyChanged("ReceiptPrinted");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private bool _IsTransfer = false;		
		
		/// <summary>
		/// 'IsTransfer'.<br/>
		/// 
		/// </summary>
		[MappedAttribute]
		[Column("IsTransfer")]
		public bool IsTransfer 
		{
			get { return this._IsTransfer; }
			set
			{
				if (this._IsTransfer != value)
				{
					SendPropertyChanging();
					this._IsTransfer = value;
					SendPropertyChanged("IsTransfer");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private int? _DeliveryIntention;		
		
		/// <summary>
		/// 'DeliveryIntention'.<br/>
		/// 
		/// </summary>
		[MappedAttribute]
		[Column("DeliveryIntention")]
		public int? DeliveryIntention 
		{
			get { return this._DeliveryIntention; }
			set
			{
				if (this._DeliveryIntention != value)
				{
					SendPropertyChanging();
					this._DeliveryIntention = value;
					SendPropertyChanged("DeliveryIntention");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private int? _DeliveryAction;		
		
		/// <summary>
		/// 'DeliveryAction'.<br/>
		/// Available action from the list.
		/// </summary>
		[MappedAttribute]
		[Column("DeliveryAction")]
		public int? DeliveryAction 
		{
			get { return this._DeliveryAction; }
			set
			{
				if (this._DeliveryAction != value)
				{
					SendPropertyChanging();
					this._DeliveryAction = value;
					SendPropertyChanged("DeliveryAction");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private int? _TransactionSource;		
		
		/// <summary>
		/// 'TransactionSource'.<br/>
		/// Include the transaction source (Payment and/or Surcharge).
		/// </summary>
		[MappedAttribute]
		[Column("TransactionSource")]
		public int? TransactionSource 
		{
			get { return this._TransactionSource; }
			set
			{
				if (this._TransactionSource != value)
				{
					SendPropertyChanging();
					this._TransactionSource = value;
					SendPropertyChanged("TransactionSource");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// 'PaymentDetails'.<br/>
		/// 
		/// </summary>
		private PaymentDetails _PaymentDetails;

		[MappedAttribute]
		public PaymentDetails PaymentDetails
		{
			// Gives the lazy loader a chance to fill the field, hands it to the load invoker, and
			// then returns it, which may still be null.
			get
			{
				_LazyLoader?.Load(this, nameof(PaymentDetails));
				_LoadInvoker?.Invoke( _PaymentDetails );
				return _PaymentDetails;
			}
			set
			{
				// Compares references, so assigning an equal but distinct PaymentDetails still
				// relinks.
				var previous = _PaymentDetails;
				if(!ReferenceEquals(previous, value ))
				{
					this.SendPropertyChanging();
					if (previous != null)
					{
						// Clearing the field before Remove means any re-entrant assignment of null
						// during the Remove finds nothing to change.
						_PaymentDetails = null;
						previous.ReceivePaymentEvent.Remove(this);
					}
					_PaymentDetails = value;
					if (value != null)
					{
						value.ReceivePaymentEvent.Add(this);
						_PaymentDetailsId = ((IEntityServices)value).RealId; // this only set up the Foreign key from our side, upon saving the primary key will be updated
					}
					else
					{
						_PaymentDetailsId = null;
					}
					
					this.SendPropertyChanged("PaymentDetails");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// 'BusinessEventLine'.<br/>
		/// 
		/// </summary>
		private ICollection<ReceivePaymentEventLineBase> _BusinessEventLine;

		[MappedAttribute]
		public ICollection<ReceivePaymentEventLineBase> BusinessEventLine
		{
			// Loads lazily like PaymentDetails, so the facet's delegate may trigger a load the
			// first time it reads lines.
			get
			{
				_LazyLoader?.Load(this, nameof(BusinessEventLine));
				_LoadInvoker?.Invoke( _BusinessEventLine );
				return _BusinessEventLine;
			}
			set
			{
				// Unlike the scalar setters, there is no equality check and no PropertyChanging.
				// Entity services are injected only when the new collection is a NotifyingHashSet.
				this._BusinessEventLine = value;
				(value as NotifyingHashSet<ReceivePaymentEventLineBase>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		/// <summary>
		/// Called by the NotifyingHashSet when a line is added; points the line back at this event.
		/// </summary>
		private void attach_BusinessEventLine(ReceivePaymentEventLineBase entity)
		{
			SendPropertyChanging();
			entity.BusinessEvent = this;
		}
		
		/// <summary>
		/// Called on removal; clears the line's back-reference.
		/// </summary>
		private void detach_BusinessEventLine(ReceivePaymentEventLineBase entity)
		{
			SendPropertyChanging();
			entity.BusinessEvent = null;
		}

		#endregion Forward Declarations

		#endregion Properties
		#region Methods

		/// <summary>
		/// this() first builds a fresh facet, and Copy then replaces it with one based on the
		/// source's facet.
		/// </summary>
		protected ReceivePaymentEvent(ReceivePaymentEvent source) : this()
		{
			Copy(source);
		}

        ~ReceivePaymentEvent()
        {
            PropertyChanged -= OnPropertyChangedEvent;
        }

		/// <summary>
		/// FirstLoadedAmount and FirstLoadedCategoryId are not copied; only FirstLoadedEventId is.
		/// </summary>
		protected void Copy(ReceivePaymentEvent other)
		{
			base.Copy(other);

			_lineCollectionFacet =
				new LineCollectionFacet<IReceivePaymentEventLineBase, ISAPIReceivePaymentEventLineBase, ReceivePaymentEventLineBase>
				(
					other._lineCollectionFacet, this,
					() => BusinessEventLine,
					() => DirtyPropertyNames
				);
			CopyPaymentDetailData(other);
			FirstLoadedEventId = other.FirstLoadedEventId;
		}

		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			_lineCollectionFacet.InjectFuncDelegates
				(
				() => BusinessEventLine,
				() => DirtyPropertyNames
				);
		}

		/// <summary>
		/// Cloning through the PaymentDetails setter links the clone to this event and takes the
		/// clone's RealId as PaymentDetailsId. The banking details must be a PaymentDetailsVO, or
		/// the cast throws InvalidCastException.
		/// </summary>
		private void CopyPaymentDetailData(ReceivePaymentEvent other)
		{
			if (other.PaymentDetails != null)
				PaymentDetails = other.PaymentDetails.Clone();

            if (other.PaymentBankingDetails != null)
                 PaymentBankingDetails = ((VALNEVIK.Huxley.BusinessLayer.ValueObjects.PaymentDetailsVO)other.PaymentBankingDetails).Clone();
		}

		/// <summary>
		/// Snapshots the values as loaded; for example, lines of 40 and 60 give FirstLoadedAmount
		/// 100, and a null CategoryId gives FirstLoadedCategoryId 0.
		/// </summary>
		public override void OnLoaded()
		{
			base.OnLoaded();

			FirstLoadedAmount = GetAmount();
			FirstLoadedCategoryId = CategoryId.HasValue ? CategoryId.Value : 0;
			FirstLoadedEventId = this.EventId;

			// When no PaymentDetails is loaded, PaymentBankingDetails keeps whatever value it
			// already had.
			if (this.PaymentDetails != null)
			{
				var paymentBankingDetails = new ValueObjects.PaymentDetailsVO();
				SetUpPaymentDetailsVO(paymentBankingDetails, this.PaymentDetails);
				this.PaymentBankingDetails = paymentBankingDetails;
			}
		}

		#region Lines
		EntityTrackingCollection<IReceivePaymentEventLineBase, ISAPIReceivePaymentEventLineBase, ReceivePaymentEventLineBase> TrackingLines => _lineCollectionFacet.Lines;

		public IList<IReceivePaymentEventLineBase> Lines => _lineCollectionFacet.Lines;


		/// <summary>
		/// Sticky flag: the setter takes effect only while the flag is false and there are no
		/// lines. For example, setting true with no lines makes it true, and a later false is
		/// ignored. The getter is also true whenever any line exists.
		/// </summary>
		private bool _hasLines;
		public bool HasLines
		{
			get => _hasLines || Lines.Any();
			set
			{
				if (_hasLines == false && !Lines.Any())
				{
					_hasLines = value;
				}

			}
		}
		#endregion

		/// <summary>
		/// Information about where the transaction originated from. See enum <see cref="TransactionSourceOption"/> for possible values.
		/// </summary>
		public TransactionSourceOption? PaymentSource
        {
			// A null TransactionSource reads as Sale, so the getter never returns null even though
			// the setter can store null.
			get { return this.TransactionSource == null ? TransactionSourceOption.Sale : (TransactionSourceOption?)Enum.ToObject(typeof(TransactionSourceOption), this.TransactionSource); }
			set { this.TransactionSource = value == null ? null : (int?)value; }
        }

		/// <summary>
		/// Sums each line's amount in local currency; no lines gives 0.
		/// </summary>
		protected override decimal GetAmount()
		{
			decimal r = 0;
			for (var i = Lines.Count - 1; i >= 0; i--)
				r += Lines[i].Amount.ValueInLocalCurrency;
			return r;
		}

		/// <summary>
		/// Lines without AmountForeign count as 0.
		/// </summary>
		protected override decimal GetAmountForeign()
		{
			decimal r = 0;
			for (var i = Lines.Count - 1; i >= 0; i--)
				r += Lines[i].AmountForeign.GetValueOrDefault();
			return r;
		}

		#region Legacy overrides
		[MapPropertyFrom("DeliveryIntention")]
		public DocumentAction DocumentActionIntended
		{
			// A null DeliveryIntention reads as NotRequired. The setter stores the enum's numeric
			// value through Convert.ToInt16.
			get { return this.DeliveryIntention == null ? DocumentAction.NotRequired : (DocumentAction)DeliveryIntention.Value; }
			set { DeliveryIntention = Convert.ToInt16(value); }
		}

		/// <summary>
		/// Explicit and read-only; DeliveryAction is the only store behind it.
		/// </summary>
		DocumentAction IReceivePaymentEvent.DocumentActionPerformed
		{
			get { return this.DeliveryAction == null ? DocumentAction.NotRequired : (DocumentAction)DeliveryAction.Value; }
		}

		#endregion

		public ISAPIReceivePaymentEvent Clone()
		{
			return new ReceivePaymentEvent(this);
		}

		/// <summary>
		/// CachedAmount sums Amount.Value here, whereas PrepareForUpdate uses GetAmount, which sums
		/// ValueInLocalCurrency. A new PaymentDetails is built from the banking details and
		/// assigned through the setter, which links it and resets PaymentDetailsId.
		/// </summary>
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
			_lineCollectionFacet.PrepareForInsert();
			CachedAmount = _lineCollectionFacet.Lines.Sum(l => l.Amount.Value);
			if(PaymentBankingDetails != null)
			{
				PaymentDetails paymentDetails = new PaymentDetails();
				SetUpPaymentDetails(paymentDetails, PaymentBankingDetails);
				PaymentDetails = paymentDetails;
			}
			// CachedAmountForeign is left untouched when no foreign currency is set.
			if(IsForeignPayment)
				CachedAmountForeign = _lineCollectionFacet.Lines.Sum(l => l.AmountForeign.GetValueOrDefault());
		}

		/// <summary>
		/// The value object must implement IPaymentDetails, ICardPaymentDetails and
		/// IBankPaymentDetails at once; otherwise the casts throw InvalidCastException.
		/// SetUpPaymentDetailsVO copies the same fields the other way.
		/// </summary>
		private void SetUpPaymentDetails(PaymentDetails paymentDetails, VALNEVIK.Huxley.API.ValueObjects.IPaymentDetails paymentDetailsVO)
		{
			paymentDetails.Notes = paymentDetailsVO.Notes;
			paymentDetails.PaymentMethodId = paymentDetailsVO.PaymentMethodId;

			var cardPaymentDetailsVO = (VALNEVIK.Huxley.API.ValueObjects.ICardPaymentDetails)paymentDetailsVO;
			paymentDetails.CardNumber = cardPaymentDetailsVO.CardNumber;
			paymentDetails.CardName = cardPaymentDetailsVO.CardName;
			paymentDetails.AuthorisationCode = cardPaymentDetailsVO.AuthorisationCode;

			var bankPaymentDetailsVO = (VALNEVIK.Huxley.API.ValueObjects.IBankPaymentDetails)paymentDetailsVO;
			paymentDetails.BankNumber = bankPaymentDetailsVO.BankNumber;
			paymentDetails.AccountNumber = bankPaymentDetailsVO.AccountNumber;
			paymentDetails.AccountName = bankPaymentDetailsVO.AccountName;
			paymentDetails.ChequeNumber = bankPaymentDetailsVO.ChequeNumber;
		}

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Base items come first, then the facet's line items.
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
        }

        /// <summary>
        /// The final ChangeList receives the empty list in the insert position and objList in the
        /// delete position. This event and its PaymentDetails, when present, are therefore deleted
        /// along with the facet's and the base's items.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			var toBeDeleted = new List<IPersistable>();
            var objList = new List<IPersistable>() { this };
            if(PaymentDetails != null)
            {
                objList.Add(PaymentDetails);
            }
			return _lineCollectionFacet.GetChangeListForDelete()
				.MergeWith(base.GetChangeListForDelete())
				.MergeWith(new ChangeList<IPersistable>(toBeDeleted, objList));
		}

		/// <summary>
		/// With banking details whose PaymentMethodId is above 0, an existing saved PaymentDetails
		/// (id above 0) is overwritten in place; otherwise a new one is attached. Without them, a
		/// saved PaymentDetails is detached: PaymentMethodId 0 with PaymentDetailsId 7 sets
		/// PaymentDetails to null, and the setter then sets PaymentDetailsId to null.
		/// </summary>
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			_lineCollectionFacet.PrepareForUpdate();
			CachedAmount = GetAmount();
			if (PaymentBankingDetails != null && PaymentBankingDetails.PaymentMethodId > 0)
			{
				if(PaymentDetailsId.HasValue && PaymentDetailsId.Value > 0)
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
			else
			{
				if (PaymentDetailsId.HasValue)
				{
					if (PaymentDetailsId.Value > 0)
					{
						PaymentDetails = null;
					}
				}
			}
		}

		/// <summary>
		/// A PaymentDetails whose RecordID is below 1 is queued for insert, and one with no banking
		/// details is queued for delete. Both can apply at once.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			var toBeAdded = new List<IPersistable>();
			var toBeDeleted = new List<IPersistable>();
			if (PaymentDetails != null)
			{
				if (PaymentDetails.RecordID < 1)
				{
					toBeAdded.Add(PaymentDetails);
				}
				if(PaymentBankingDetails == null)
					toBeDeleted.Add(PaymentDetails);
			};
			// The combined list is rewrapped as a new ChangeList before merging with the base's
			// update list.
			var thisChangeList = new ChangeList<IPersistable>(toBeAdded, toBeDeleted).MergeWith(_lineCollectionFacet.GetChangeListForUpdate());
			return new ChangeList<IPersistable>(thisChangeList.ItemsToInsert, thisChangeList.ItemsToDelete).MergeWith(base.GetChangeListForUpdate());
		}

		private VALNEVIK.Huxley.API.ValueObjects.IPaymentDetails _paymentDetailsVO;

		/// <summary>
		/// Not mapped and raises no notifications; only OnLoaded, CopyPaymentDetailData and callers
		/// set it, and the prepare methods read it.
		/// </summary>
		public IPaymentDetails PaymentBankingDetails
		{
			get
			{
				return _paymentDetailsVO;
			} 
			set
			{
				_paymentDetailsVO = value;
			}
		}

		private void SetUpPaymentDetailsVO(IPaymentDetails paymentDetailsVO, PaymentDetails paymentDetails)
		{
			paymentDetailsVO.PaymentMethodId = paymentDetails.PaymentMethodId;
			paymentDetailsVO.Notes = paymentDetails.Notes;

			var cardPaymentDetailsVO = (VALNEVIK.Huxley.API.ValueObjects.ICardPaymentDetails)paymentDetailsVO;
			cardPaymentDetailsVO.CardNumber = paymentDetails.CardNumber;
			cardPaymentDetailsVO.CardName = paymentDetails.CardName;
			cardPaymentDetailsVO.AuthorisationCode = paymentDetails.AuthorisationCode;

			var bankPaymentDetailsVO = (VALNEVIK.Huxley.API.ValueObjects.IBankPaymentDetails)paymentDetailsVO;
			bankPaymentDetailsVO.BankNumber = paymentDetails.BankNumber;
			bankPaymentDetailsVO.AccountNumber = paymentDetails.AccountNumber;
			bankPaymentDetailsVO.AccountName = paymentDetails.AccountName;
			bankPaymentDetailsVO.ChequeNumber = paymentDetails.ChequeNumber;
		}

		/// <summary>
		/// Delegates to each line's Reverse. Each line must implement
		/// ISAPIReceivePaymentEventLineBase, or the cast throws.
		/// </summary>
		public void Reverse()
		{
			foreach (var line in Lines)
			{
				((ISAPIReceivePaymentEventLineBase)line).Reverse();
			}
		}

		/// <summary>
		/// True whenever ForeignCurrencyId has a value; PrepareForInsert uses it to decide whether
		/// to cache the foreign total.
		/// </summary>
		public bool IsForeignPayment
		{
			get { return ForeignCurrencyId.HasValue; }
		}

        /// <summary>
        /// Set by OnLoaded from GetAmount; not carried over by Copy.
        /// </summary>
        public decimal FirstLoadedAmount { get; set; }

        public int FirstLoadedCategoryId { get; set; }

        public string FirstLoadedEventId { get; set; }

		#region ILineCollection explicit implementation

		/// <summary>
		/// Both explicit Lines implementations return the facet's one tracking collection.
		/// </summary>
		EntityTrackingCollection<IReceivePaymentEventLineBase, ISAPIReceivePaymentEventLineBase, ReceivePaymentEventLineBase> API.ILineCollection<IReceivePaymentEventLineBase, ISAPIReceivePaymentEventLineBase, ReceivePaymentEventLineBase>.Lines => _lineCollectionFacet.Lines;

		IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IReceivePaymentEventLineBase, ISAPIReceivePaymentEventLineBase, ReceivePaymentEventLineBase>)this).Lines;

		#endregion ILineCollection explicit implementation

		/// <summary>
		/// Fills fields directly, bypassing setters, so no notifications or change detection occur.
		/// Missing DeliveryAction and TransactionSource become 0. A missing DeliveryIntention
		/// becomes 0 when ReceiptPrinted is true and 1 otherwise, including when ReceiptPrinted is
		/// null.
		/// </summary>
		public static ReceivePaymentEvent CreateFromDynamic(dynamic eventDynamic, ICollection<ReceivePaymentEventLineBase> eventLineBases)
		{
			var receivePaymentEvent = new ReceivePaymentEvent();
			BaseTransferEvent.CreateFromDynamic(receivePaymentEvent, eventDynamic);
			receivePaymentEvent._RecordID = eventDynamic.RecordID;
			receivePaymentEvent._ReceiptPrinted = eventDynamic.ReceiptPrinted;
			receivePaymentEvent._PaymentDetailsId = eventDynamic.PaymentDetailsId;
			receivePaymentEvent._IsTransfer = eventDynamic.IsTransfer;
			receivePaymentEvent._IsDeposited = eventDynamic.IsDeposited;
			receivePaymentEvent._DeliveryAction = eventDynamic.DeliveryAction ?? 0;
			receivePaymentEvent._DeliveryIntention = eventDynamic.DeliveryIntention ?? (receivePaymentEvent._ReceiptPrinted.GetValueOrDefault() ? 0 : 1);
			receivePaymentEvent._TransactionSource = eventDynamic.TransactionSource ?? 0;

			// An empty collection keeps the constructor's NotifyingHashSet. A non-empty one
			// replaces it without InjectEntityServices, because the field is assigned directly
			// rather than through the setter.
			if (eventLineBases.Count > 0) receivePaymentEvent._BusinessEventLine = eventLineBases;

			return receivePaymentEvent;
		}
		#endregion Methods
	}
	#endregion

}

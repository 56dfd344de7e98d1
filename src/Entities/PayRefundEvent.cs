/*
 * Stores one business event of type 12 as a persisted entity, together with its delivery, address,
 * deposit and source fields and a set of sale event lines, with support for lazy loading. Each
 * mapped setter raises change notifications only when the value really changes, then forces change
 * detection. A LineCollectionFacet is created in OnCreated and rebuilt on copy and on
 * deserialization. Through it, every Lines view reads the current BusinessEventLine set. Event
 * totals are summed from the lines. The persistence hooks cache those totals on insert and reject
 * updates that add or remove lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.Collections;
	using System.Runtime.Serialization;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	using Microsoft.EntityFrameworkCore.Infrastructure;

	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.BusinessLayer.Helpers;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Entities.Lines;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.API.Entities.Events;
	using VALNEVIK.Huxley.Services.API.Events;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;

	[Serializable]
	public class PayRefundEvent : BaseTransferEvent, ISAPIPayRefundEvent, IPayRefundEvent, ILineCollection<IPayRefundForSaleEventLine, ISAPIPayRefundForSaleEventLine, PayRefundForSaleEventLine>
    {    
		private bool _ChequeAlreadyPrinted;
		private int _DeliveryIntention;
		private int _DeliveryAction;
		private string _Address;
		private bool? _IsDeposited;
		private int? _TransactionSource;
		private ICollection<PayRefundForSaleEventLine> _BusinessEventLine;
		private LineCollectionFacet<IPayRefundForSaleEventLine, ISAPIPayRefundForSaleEventLine, PayRefundForSaleEventLine> _lineCollectionFacet;

        #region Constructors

        /// <summary>
        /// The facet is given delegates rather than the collection itself, so it still reads the
        /// right set after the BusinessEventLine setter replaces it. Convert.ToInt16(true)
        /// evaluates to 1, and assigning it through the property raises change notifications.
        /// </summary>
        private void OnCreated()
			{
_lineCollectionFacet = new LineCollectionFacet<IPayRefundForSaleEventLine, ISAPIPayRefundForSaleEventLine, PayRefundForSaleEventLine>(
				this, () => BusinessEventLine, () => DirtyPropertyNames);

			DeliveryIntention = Convert.ToInt16(true); //table default
		}
        
        /// <summary>
        /// The backing set is created before OnCreated runs. _Type is set to 12, the same value as
        /// PayRefundEvent_TypeId.
        /// </summary>
        public PayRefundEvent()
            :base()
			{
			// The set is built with attach_BusinessEventLine and detach_BusinessEventLine as
			// callbacks, which keep each line's BusinessEvent back reference in step with
			// membership.
			this._BusinessEventLine = (ICollection<PayRefundForSaleEventLine>) new NotifyingHashSet<PayRefundForSaleEventLine>(this,
				attach_BusinessEventLine, detach_BusinessEventLine);
			_Type = 12;

		OnCreated();
                  }

        /// <summary>
        /// Chains to the parameterless constructor first, so the line set and the facet exist
        /// before the loaders are stored.
        /// </summary>
        public PayRefundEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            :this()
			{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

        #endregion
        
        #region Lazy/Eager Load properties and Association Methods
    
        		    	        [Mapped()]
	        	        		        [Column("ChequeAlreadyPrinted")]
	        public bool @ChequeAlreadyPrinted
		{
			get
			{
				return _ChequeAlreadyPrinted;
			}
			set
			{
				// Notifications run in a fixed order around the assignment: changing first, then
				// the new value, then changed and change detection. Assigning an equal value does
				// nothing.
				if( _ChequeAlreadyPrinted != value )
				{
                    SendPropertyChanging();
										_ChequeAlreadyPrinted = value;
					SendPropertyChanged("ChequeAlreadyPrinted");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    	        	
        		    	        [Mapped()]
	        	        		        [Column("DeliveryIntention")]
	        public int @DeliveryIntention
		{
			get
			{
				return _DeliveryIntention;
			}
			set
			{
				if( _DeliveryIntention != value )
				{
                    SendPropertyChanging();
										_DeliveryIntention = value;
					SendPropertyChanged("DeliveryIntention");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    	        	
        		    	        [Mapped()]
	        	        		        [Column("DeliveryAction")]
	        public int @DeliveryAction
		{
			get
			{
				return _DeliveryAction;
			}
			set
			{
				if( _DeliveryAction != value )
				{
                    SendPropertyChanging();
										_DeliveryAction = value;
					SendPropertyChanged("DeliveryAction");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    	        	
        		    	        [Mapped()]
	        	        		            [StringLength(4000)]
		        [Column("Address")]
	        public string @Address
		{
			get
			{
				return _Address;
			}
			set
			{
				// String != compares contents, so setting an equal string held in a different
				// instance raises no notification.
				if( _Address != value )
				{
                    SendPropertyChanging();
										_Address = value;
					SendPropertyChanged("Address");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    	        	
        		    	        [Mapped()]
	        	        			        [Column("IsDeposited")]
	        public bool? @IsDeposited
		{
			get
			{
				return _IsDeposited;
			}
			set
			{
				bool? tempoldValue = _IsDeposited;
				bool? tempnewValue = value;
				// Both the value and HasValue are compared, so going from null to false counts as
				// a change even though GetValueOrDefault gives false for each.
				if( tempoldValue.GetValueOrDefault() != tempnewValue.GetValueOrDefault() || tempoldValue.HasValue != tempnewValue.HasValue )
				{
                    SendPropertyChanging();
										_IsDeposited = value;
					SendPropertyChanged("IsDeposited");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    	        	
        		    	        [Mapped()]
	        	        			        [Column("TransactionSource")]
	        public int? @TransactionSource
		{
			get
			{
				return _TransactionSource;
			}
			set
			{
				int? tempoldValue = _TransactionSource;
				int? tempnewValue = value;
				// As with IsDeposited, going from null to 0 counts as a change because HasValue
				// differs.
				if( tempoldValue.GetValueOrDefault() != tempnewValue.GetValueOrDefault() || tempoldValue.HasValue != tempnewValue.HasValue )
				{
                    SendPropertyChanging();
										_TransactionSource = value;
					SendPropertyChanged("TransactionSource");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
    	
		    [Mapped()]
        public ICollection<PayRefundForSaleEventLine> @BusinessEventLine
    {
        // Every read first asks the lazy loader to load the navigation by name, then passes the
        // set to the load invoker, and only then returns it.
        get
        {
            this._LazyLoader?.Load(this,  "BusinessEventLine");
            this._LoadInvoker?.Invoke(this._BusinessEventLine);
            return _BusinessEventLine;
        }
        // Entity services are injected only when the new collection is a NotifyingHashSet. Any
        // other collection type is stored without them.
        set
        {
            this._BusinessEventLine = value;
            (value as NotifyingHashSet<PayRefundForSaleEventLine>)?.InjectEntityServices(this);
            ((IEntityServices)this).ForceDetectChanges();
        }
    }
        		    	/// <summary>
        		    	/// Raises property changing before pointing the added line at this event.
        		    	/// detach_BusinessEventLine mirrors this by clearing the reference.
        		    	/// </summary>
        		    	private void attach_BusinessEventLine(PayRefundForSaleEventLine entity)
		{
            SendPropertyChanging();
			entity.BusinessEvent = this;
		}

		private void detach_BusinessEventLine(PayRefundForSaleEventLine entity)
		{
            SendPropertyChanging();
            entity.BusinessEvent = null;
		}
        #endregion
        
        #region Copy methods
        /// <summary>
        /// this() builds a fresh line set and facet first. Copy then replaces the facet with one
        /// seeded from the source.
        /// </summary>
        protected PayRefundEvent(PayRefundEvent source)
            :this()
			{
			Copy(source);
		}

		/// <summary>
		/// The facet's delegates are rebound to this instance. The paid-to-date amount is
		/// NonSerialized, so it is rebuilt here.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			_lineCollectionFacet.InjectFuncDelegates(() => BusinessEventLine, () => DirtyPropertyNames);
			InitializePaidToDateAmount();
		}

		/// <summary>
		/// The new facet is seeded from the other event's facet but reads lines and dirty names
		/// from this instance.
		/// </summary>
		protected void Copy(PayRefundEvent other)
		{
						base.Copy(other);
			_lineCollectionFacet = new LineCollectionFacet<IPayRefundForSaleEventLine, ISAPIPayRefundForSaleEventLine, PayRefundForSaleEventLine>(
				other._lineCollectionFacet, this, () => BusinessEventLine, () => DirtyPropertyNames);

            //DeliveryAction cannot be copied!!
		}

		#endregion
           
		#region Lines implement ILineCollection

		private EntityTrackingCollection<IPayRefundForSaleEventLine, ISAPIPayRefundForSaleEventLine, PayRefundForSaleEventLine>
			TrackingLines
		{
			get { return _lineCollectionFacet.Lines; }
		}
		
		public IList<IPayRefundForSaleEventLine> Lines
		{
			get { return _lineCollectionFacet.Lines; }
		}

		protected override decimal GetAmount()
		{
			// Sums the local-currency value of each line. With no lines the result is 0.
			return Lines.Sum(l => l.Amount.ValueInLocalCurrency);
		}
		
		protected override decimal GetAmountForeign()
		{
			// Lines without a foreign amount count as 0, so lines of 5 and null total 5.
			return Lines.Sum(l => l.AmountForeign.GetValueOrDefault());
		}

		#endregion

		#region ISAPIPayRefundEvent

		public ISAPIPayRefundEvent Clone()
		{
			// Uses the copy constructor, so the clone gets its own line set and a facet seeded
			// from this one.
			return new PayRefundEvent(this);
		}

		#region Persistence

		/// <summary>
		/// The base and facet preparation run first. The line totals are then written into
		/// CachedAmount and CachedAmountForeign, using Amount.Value for the local total.
		/// </summary>
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
            
            decimal lineAmount = 0;
            decimal lineAmountForeign = 0;

			_lineCollectionFacet.PrepareForInsert();
			foreach (var line in _lineCollectionFacet.Lines)
			{
                lineAmount += line.Amount.Value;
                lineAmountForeign += line.AmountForeign.GetValueOrDefault();
			}

            this.CachedAmount = lineAmount;
            this.CachedAmountForeign = lineAmountForeign;
		}

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Returns the base entities followed by those the facet supplies for the lines.
            return base.GetListForAttach().Concat(
				_lineCollectionFacet.GetListForAttach());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
			// Line deletions from the facet are merged with the base delete list.
			return _lineCollectionFacet.GetChangeListForDelete()
				.MergeWith(base.GetChangeListForDelete());
        }

        public override void PrepareForUpdate()
        {
			base.PrepareForUpdate();

			// An update may only change existing lines. If any line was added or removed since
			// tracking began, the update throws before the facet is prepared.
			if (TrackingLines.Removed.Any() || TrackingLines.Added.Any())
			{
				throw new InvalidOperationException("Refund Event cannot be updated in this way.");
			}
			
			_lineCollectionFacet.PrepareForUpdate();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
		    return base.GetChangeListForUpdate();
        }

        #endregion

		/// <summary>
		/// Reads through the ISAPIPayRefundEvent implementation, which maps to
		/// ReversalBusinessEventId.
		/// </summary>
		int? IPayRefundEvent.ReversedPayRefundEventId { get { return ((ISAPIPayRefundEvent) this).ReversedPayRefundEventId; } }

		[NonSerialized]
		IAmount _paidToDateAmount;

		/// <summary>
		/// Created on first read when null. OnDeserialized also creates it, because the field is
		/// not serialized.
		/// </summary>
		public IAmount PaidToDate
		{
			get
			{
				if (_paidToDateAmount == null)
				{
					InitializePaidToDateAmount();
				}
				return _paidToDateAmount;
			}
		}

		private void InitializePaidToDateAmount()
		{
			// Amount is given a delegate over AllocatedAmount rather than the value at creation
			// time.
			_paidToDateAmount =
				new Amount(() => AllocatedAmount); 

		}

		DocumentAction IPayRefundEvent.DocumentActionIntended
        {
			// The stored int is cast straight to DocumentAction. The setter stores the enum
			// through Convert.ToInt16.
			get { return (DocumentAction)DeliveryIntention; }
			 set { DeliveryIntention = Convert.ToInt16(value); }
		}
		
		DocumentAction IPayRefundEvent.DocumentActionPerformed => (DocumentAction)DeliveryAction;

		public void UpdateActionPerformed(DocumentAction documentActionPerformed)
		{
			// The helper takes the action just performed plus the current intention and action,
			// and returns a pair. Item1 becomes the new intention and Item2 the new action, and
			// both are set through the notifying setters.
			var nextDocActions = DocumentActionHelper.GetNextActionIntended(
				documentActionPerformed, (DocumentAction)DeliveryIntention, (DocumentAction)DeliveryAction);

			DeliveryIntention = (int)nextDocActions.Item1;
			DeliveryAction = (int)nextDocActions.Item2;
		}

		public TransactionSourceOption? RefundSource // Made nullable to match processing for previous versions
        {
            // A null TransactionSource yields default(TransactionSourceOption), not null, so this
            // getter never returns null. Setting null stores null.
            get { return TransactionSource == null ? default(TransactionSourceOption) : (TransactionSourceOption)Enum.ToObject(typeof(TransactionSourceOption), TransactionSource); }
            set { TransactionSource = value == null ? default(int?) : (int)value; }
        }

        /// <summary>
        /// Reverses each line through its ISAPIPayRefundForSaleEventLine interface. The event's own
        /// fields are left unchanged.
        /// </summary>
        public void Reverse()
		{
			foreach (var line in Lines)
			{
				((ISAPIPayRefundForSaleEventLine) line).Reverse();
			}
		}

		#endregion

		#region ISAPIPayRefundEvent

		int? ISAPIPayRefundEvent.ReversedPayRefundEventId { get { return ReversalBusinessEventId; } set { ReversalBusinessEventId = value; } }

        #endregion

        #region ISAPIPayRefundEvent Lines

		/// <summary>
		/// Returns the same facet collection as Lines and TrackingLines.
		/// </summary>
		EntityTrackingCollection<IPayRefundForSaleEventLine, ISAPIPayRefundForSaleEventLine, PayRefundForSaleEventLine>
			ILineCollection<IPayRefundForSaleEventLine, ISAPIPayRefundForSaleEventLine, PayRefundForSaleEventLine>
			.Lines
		{
			get { return _lineCollectionFacet.Lines; }
		}

		/// <summary>
		/// Forwards to the generic ILineCollection Lines, so both interfaces share one collection.
		/// </summary>
		IEntityTrackingCollection ILineCollection.Lines
		{
			get { return ((ILineCollection<IPayRefundForSaleEventLine, ISAPIPayRefundForSaleEventLine, PayRefundForSaleEventLine>) this).Lines; }
		}

		#endregion
		
		/// <summary>
		/// Holds 12, the same value the constructor assigns to _Type.
		/// </summary>
		[NonSerialized]
    public static int PayRefundEvent_TypeId = 12;

        
    }
}

/*
 * Models a settlement of a sale return (type 13) that points to a sale event and owns a set of
 * settlement lines. The lines live in BusinessEventLine, whose notifying set sets or clears each
 * line's BusinessEvent on add or remove, and are reached through a tracking collection built
 * lazily over that set. Amount totals are summed from the tracked lines, and the persistence hooks
 * push those lines back into BusinessEventLine before insert or update. An update is refused once
 * lines have been added or removed, and Reverse is passed on to every line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using ISAPISettleSaleReturnEvent = VALNEVIK.Huxley.Services.API.Events.ISAPISettleSaleReturnEvent;
using ISAPISettleSaleReturnEventLine = VALNEVIK.Huxley.Services.API.Events.ISAPISettleSaleReturnEventLineBase;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SettleSaleReturnEvent : BaseTransferEvent, ISAPISettleSaleReturnEvent, ISettleSaleReturnEvent, IBaseTransferEventToNegativeEventVoucher, ICloneable<ISAPISettleSaleReturnEvent>, ILineCollection<ISettleSaleReturnEventLineBase, ISAPISettleSaleReturnEventLine, SettleSaleReturnEventLineBase>, ILineCollection
    {
        #region Properties
            
        private Nullable<int> _SaleEventId;
        [NonSerialized]
        private SaleEvent _SaleEvent;
        /// <summary>
        /// The persisted child set; created in the constructor with attach and detach callbacks
        /// bound to this event.
        /// </summary>
        private ICollection<SettleSaleReturnEventLineBase> _BusinessEventLine;
        /// <summary>
        /// Tracking view of the lines, built on first read of TrackingLines or by Copy; until then
        /// it is null.
        /// </summary>
        private EntityTrackingCollection<ISettleSaleReturnEventLineBase, ISAPISettleSaleReturnEventLine, SettleSaleReturnEventLineBase> _lines;

        #endregion
        #region Constructors

        private void OnCreated()
        {
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
        }
        
        /// <summary>
        /// The child set exists before OnCreated runs, and before the loader constructor stores its
        /// loaders.
        /// </summary>
        public SettleSaleReturnEvent()
        {
            _SaleEvent = null;
			_BusinessEventLine = new VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<SettleSaleReturnEventLineBase>(this, this.attach_BusinessEventLine, this.detach_BusinessEventLine);
            this._Type = 13;
            OnCreated();
            
        }
        public SettleSaleReturnEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
            this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        #endregion
        #region Public Properties
        
            [Mapped]
            [Column("SaleEventId")]
            public Nullable<int> SaleEventId
            {
                get
                {
                    return _SaleEventId;
                }
                set
                {
                    // Setting the id it already holds, including null onto null, raises nothing
                    // and forces no change detection.
                    if (!Nullable.Equals(_SaleEventId, value))
                    {
                        SendPropertyChanging();
                        _SaleEventId = value;
                        SendPropertyChanged("SaleEventId");
				        ((IEntityServices)this).ForceDetectChanges();
                    }
                }
            }
    		

    		#endregion
        #region Private Navigation Properties
        
        [Mapped]
        private SaleEvent SaleEvent
        {
            get
            {
                // Runs the lazy load and then the load invoker before returning the field, which
                // may still be null.
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "SaleEvent");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._SaleEvent);
                }
                return _SaleEvent;
            }
            set
            {
                if ((this._SaleEvent != value))
                {
                    SendPropertyChanging();
                    this._SaleEvent = value;
                    SendPropertyChanged("SaleEvent");
                    // The id field is updated directly, so only a SaleEvent change is signalled; a
                    // sale event with RealId 5 sets SaleEventId to 5, and null clears it.
                    if (value != null)
                    {
                        this._SaleEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SaleEventId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        #region Clone

        protected SettleSaleReturnEvent(SettleSaleReturnEvent source)
            : this()
        {
            Copy(source);
        }

        protected void Copy(SettleSaleReturnEvent other)
        {
            // The cast picks the BusinessEvent overload of Copy; reading other.TrackingLines then
            // builds the source's tracking collection if needed before it is cloned.
            base.Copy((BusinessEvent)other);
            this._lines = other.TrackingLines.Clone();
        }


        #endregion
        #region TypeSpecific Members

        private EntityTrackingCollection<ISettleSaleReturnEventLineBase, ISAPISettleSaleReturnEventLine, SettleSaleReturnEventLineBase> TrackingLines
        {
            get
            {
                // Built once from the lines loaded at that moment; replacing BusinessEventLine
                // later does not rebuild it.
                if (object.Equals(_lines, null))
                {
                    _lines = new EntityTrackingCollection<ISettleSaleReturnEventLineBase, ISAPISettleSaleReturnEventLine, SettleSaleReturnEventLineBase>(BusinessEventLine.Cast<ISettleSaleReturnEventLineBase>());
                }
                return _lines;
            }
        }

        public IList<ISettleSaleReturnEventLineBase> Lines => TrackingLines;

        protected override decimal GetAmount()
        {
            // Uses each line's local-currency value, so lines worth 100 and 50 in local currency
            // give 150.
            return Lines.Sum(l => l.Amount.ValueInLocalCurrency);
        }

        protected override decimal GetAmountForeign()
        {
            // A line without a foreign amount counts as 0: 10, null and 5 sum to 15.
            return Lines.Sum(l => l.AmountForeign ?? 0);
        }
        #endregion

        #region ICloneable Members

        public ISAPISettleSaleReturnEvent Clone() { return new SettleSaleReturnEvent(this); }
        #endregion
        #region Children Collections

        [Mapped]
        public ICollection<SettleSaleReturnEventLineBase> BusinessEventLine
        {
            get
            {
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "BusinessEventLine");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke<SettleSaleReturnEventLineBase>(this._BusinessEventLine);
                }
                return _BusinessEventLine;
            }
            set
            {
                _BusinessEventLine = value;
                (value as NotifyingHashSet<SettleSaleReturnEventLineBase>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        private void attach_BusinessEventLine(SettleSaleReturnEventLineBase entity)
        {
            SendPropertyChanging();
            // Called by the notifying set on add, pointing the line back at this event; detach
            // sets it to null on removal.
            entity.BusinessEvent = this;
        }

        private void detach_BusinessEventLine(SettleSaleReturnEventLineBase entity)
        {
            SendPropertyChanging();
            entity.BusinessEvent = null;
        }
        #endregion
        #region PersistenceSupport
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            
            // Walks _lines directly rather than TrackingLines, so the tracking collection has to
            // exist before insert.
            foreach (var line in this._lines)
            {
                // Adding to BusinessEventLine goes through the attach callback and links the line
                // to this event before it is prepared.
                this.BusinessEventLine.Add((SettleSaleReturnEventLineBase)line);
                ((IPersistable)line).PrepareForInsert();
                // Adds to the cached totals rather than replacing them, using Amount.Value; two
                // lines of 100 and 50 raise CachedAmount by 150, and a null foreign amount adds 0.
                this.CachedAmount += line.Amount.Value;
                this.CachedAmountForeign += line.AmountForeign.GetValueOrDefault();
            }
            
        }
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var persistables = new List<IPersistable>();
            // Only lines that are not new, plus lines removed from tracking, are gathered; each
            // then contributes its own attach list, which is appended after the base list.
            persistables.AddRange((from l in Lines where !l.IsNew select l).Cast<IPersistable>());
            persistables.AddRange(_lines.Removed.Cast<IPersistable>());
            var enumerableList = new List<IPersistable>();
            foreach (var persistable in persistables)
            {
                enumerableList.AddRange(persistable.GetListForAttach());
            }
            return base.GetListForAttach().Concat(enumerableList);
        }
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // The event itself and every current line are listed, then merged with the base delete
            // list.
            var persistables = new List<IPersistable>() { this };
            persistables.AddRange(Lines.Cast<IPersistable>());
            return new ChangeList<IPersistable>(null, persistables).MergeWith(base.GetChangeListForDelete());
        }
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            
		    // Any line added or removed since tracking began makes this throw before any line is
		    // touched, so an update can only change existing lines.
		    if (TrackingLines.Removed.Any() || TrackingLines.Added.Any())
		        throw new InvalidOperationException("Refund Event cannot be updated in this way.");
            // Each current line is put back into BusinessEventLine and then prepared for update.
            foreach (var line in this.Lines)
            {
                this.BusinessEventLine.Add((SettleSaleReturnEventLineBase)line);
                (line as IPersistable).PrepareForUpdate();
            }
            
        }
        
        #endregion
		#region ISettleSaleReturnEvent members

		/// <summary>
		/// Only the lines are reversed here; no field of the event itself is changed.
		/// </summary>
		public void Reverse()
		{
            foreach (var line in Lines)
            {
                ((ISAPISettleSaleReturnEventLine)line).Reverse();                
            }
        }

        int? ISAPISettleSaleReturnEvent.ReversedSettleSaleReturnEventId
		{
			get { return ReversalBusinessEventId; }
			set { ReversalBusinessEventId = value; }
		}
		#endregion
		#region ILineCollection Interface

        /// <summary>
        /// Both interface views lead to the _lines field without the lazy build done by
        /// TrackingLines, so they return null until that collection exists.
        /// </summary>
        IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<ISettleSaleReturnEventLineBase, ISAPISettleSaleReturnEventLine, SettleSaleReturnEventLineBase>)this).Lines;

        EntityTrackingCollection<ISettleSaleReturnEventLineBase, ISAPISettleSaleReturnEventLine, SettleSaleReturnEventLineBase> ILineCollection<ISettleSaleReturnEventLineBase, ISAPISettleSaleReturnEventLine, SettleSaleReturnEventLineBase>.Lines => _lines;
		#endregion
		#region IForeignCurrencyDetails implementation

		/// <summary>
		/// True whenever a foreign currency id is set, whatever its value.
		/// </summary>
		public bool IsForeignPayment => ForeignCurrencyId.HasValue;
		#endregion
		#region IPayment Members

		public int? TransactionEventId
		{
		    // Unlike the line classes' TransactionEventId, this returns null when no sale event is
		    // set instead of throwing.
		    get { return SaleEventId; }
		}
		#endregion
		#region exclude defaults capability

        #endregion
		#region private static field

		/// <summary>
		/// Holds the same 13 that the constructor assigns to _Type as a literal.
		/// </summary>
		[NonSerialized]
        public static int SettleSaleReturnEvent_TypeId = 13;
        #endregion 
    }
}

/*
 * Base entity for cash-payment lines: on top of BusinessEventLine it adds a reimbursement flag, a
 * parent-event foreign key and a navigation to the owning CashPaymentEvent. Amount, tax
 * transaction and account are exposed to several interfaces through explicit implementations that
 * all route back to the ICashPaymentEventLineBase members. Property setters raise changing and
 * changed notifications and force change detection only when the value actually changes. Tax data
 * lives in a TaxTransactionFacet, created by CreateTrackedTaxTransaction or by Copy and rebound
 * after deserialization. Each insert, update and delete preparation step runs the base class
 * first, then the facet, and merges the facet's change lists into the base's.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using Microsoft.CSharp.RuntimeBinder;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities.Lines;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{  
    /// <summary>
    /// Line.
    /// </summary>
    [Serializable]
    public class CashPaymentEventLineBase : global::VALNEVIK.Huxley.BusinessLayer.Entities.BusinessEventLine, ILine<global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEvent>, ICloneable<CashPaymentEventLineBase>, ISAPICashPaymentEventLineBase, ITransferEventLine, ITaxableLine, IFinanceLine, IDescriptionLine, ICashPaymentEventLineBase, IAmountsLine
    {
        #region fields
        [NonSerialized]
        public static IEnumerable<int> CashPaymentEventLineBase_TypeIds = new List<int>() { 4, 7, 8, 24, 28, 33, 34, 57, 63, 64, 77 };

		private bool  _IsReimbursed;
		private global::System.Nullable<int>  _ParentBusinessEventId;
		private global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEvent  _BusinessEvent;
		private TaxTransactionFacet<CashPaymentEvent> _taxTransactionFacet;
        #endregion fields

        #region helpers
        private void OnCreated()
        {
            // Starting at zero lets the getter lambda in InitializeAmount read Amount.Value on a
            // fresh line.
            this.Amount = new Decimal(0);
        }
        #endregion

        #region constructors
        public CashPaymentEventLineBase() : base()
        {
            this._BusinessEvent = null;
            // Subclasses overwrite this type after this constructor returns.
            this._Type = (int)(BusinessEventLineType.TransferSpendingLine);
            OnCreated();
        }

        public CashPaymentEventLineBase(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #endregion constructors
        #region properties
		[Mapped()]
		[Column("IsReimbursed")]
		public bool IsReimbursed
		{
			get
			{
				return this._IsReimbursed;
			}
			set
			{
				if (this._IsReimbursed != value)
				{
					this.SendPropertyChanging();
					this._IsReimbursed = value;
					this.SendPropertyChanged("IsReimbursed");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		[Column("ParentBusinessEventId")]
		public global::System.Nullable<int> ParentBusinessEventId
		{
			get
			{
				return this._ParentBusinessEventId;
			}
			set
			{
				if (this._ParentBusinessEventId != value)
				{
					this.SendPropertyChanging();
					this._ParentBusinessEventId = value;
					this.SendPropertyChanged("ParentBusinessEventId");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped()]
		public global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEvent BusinessEvent
		{
			get
			{
				// Both hooks run on every get: the lazy loader first fills _BusinessEvent, then
				// the load invoker receives that value, which may still be null.
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "BusinessEvent");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_BusinessEvent);
				}
				return this._BusinessEvent;
			}
			set
			{
				global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEvent oldChild = this._BusinessEvent;
				// Comparing as object avoids any overloaded == on CashPaymentEvent, so assigning
				// the same instance again does nothing.
				if ((object)oldChild != (object)value)
				{
					this.SendPropertyChanging();
					if (oldChild != null)
					{
						// The field is cleared before Remove, so anything reached from the old
						// event's collection already sees the line as detached.
						this._BusinessEvent = null;
						oldChild.BusinessEventLine.Remove(this);
					}
					this._BusinessEvent = value;
					if (value != null)
					{
						value.BusinessEventLine.Add(this);
						// The foreign key follows the new parent: a parent with RealId 42 gives
						// ParentBusinessEventId 42, written to the field without its own
						// notification.
						this._ParentBusinessEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						this._ParentBusinessEventId = default(Nullable<int>);
					}
					this.SendPropertyChanged("BusinessEvent");
					((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion properties

        #region copy
		/// <summary>
        /// Clone copy constructor.
        /// </summary>
        /// <param name="other">Other entity.</param>
        protected CashPaymentEventLineBase(CashPaymentEventLineBase other) : this()
        {
            // Unlike Copy, this copies only entity data: Parent is left unset and no new tax facet
            // is built.
            CopyEntity(other);
        }
        
        /// <summary>
        /// This always builds a CashPaymentEventLineBase, whatever the runtime type; subclasses
        /// override the virtual Clone below instead.
        /// </summary>
        CashPaymentEventLineBase ICloneable<CashPaymentEventLineBase>.Clone()
        {
         return new  CashPaymentEventLineBase(this);
        }
        
        /// <summary>
        /// Clones this entity.
        /// </summary>
        public virtual ISAPICashPaymentEventLineBase Clone()
        {
        	 return new CashPaymentEventLineBase(this);
        }
        #endregion

		#region ICashPaymentEventLineBase members
		private void InitializeAmount()
		{
			// The lambdas read and write Amount at call time, so writes through the wrapper pass
			// through the Amount setter and its change tracking.
			this._amount = new MutableAmount(
				() => this.Amount.Value,
				_v => this.Amount = _v);
		}
		[global::System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			// _amount is not serialized and the facet's delegates capture this, so both are
			// rebuilt for the new instance; the facet must already exist here.
			this.InitializeAmount();
			_taxTransactionFacet.InjectFuncDelegates(() => this.TaxTransaction, tt => this.TaxTransaction = tt);
		}
		[NonSerialized]
		private IMutableAmount _amount;
		IMutableAmount ICashPaymentEventLineBase.Amount
		{
			get
			{
				// A new wrapper is built on every access; wrappers handed out earlier still work
				// because they are bound to this line.
				this.InitializeAmount();
				return this._amount;
			}
		}

		/// <summary>
		/// The getter returns null when the facet or its tax transaction is missing, while the
		/// setter needs the facet to exist.
		/// </summary>
		ITaxTransaction ICashPaymentEventLineBase.TaxTransaction { get => _taxTransactionFacet?.TaxTransaction?.Value;
			set { _taxTransactionFacet.TaxTransaction.Value = value; } }
		int? ICashPaymentEventLineBase.AccountId { get => this.AccountId; set => this.AccountId = value; }
		#endregion

		#region IAmountsLine members

		/// <summary>
		/// IAmountsLine, ITaxableLine and IFinanceLine all forward to the ICashPaymentEventLineBase
		/// implementations, so each value has one code path.
		/// </summary>
		IMutableAmount IAmountsLine.Amount => ((ICashPaymentEventLineBase)this).Amount;

		#endregion

		#region ITaxableLine members
		ITaxTransaction ITaxableLine.TaxTransaction { get => ((ICashPaymentEventLineBase)this).TaxTransaction; set => ((ICashPaymentEventLineBase)this).TaxTransaction = value; }
		#endregion

		#region IFinanceLine members

		int? IFinanceLine.AccountId { get => ((ICashPaymentEventLineBase)this).AccountId; set => ((ICashPaymentEventLineBase)this).AccountId = value; }

		#endregion

		#region ICloneable Members
		ILine ICloneable<ILine>.Clone()
		{
			// Calls the virtual Clone, so a subclass instance yields its own type.
			return (ILine)Clone();
		}
		#endregion

		#region ILine Members

		/// <summary>
		/// The cast in the setter throws InvalidCastException for a collection that is not a
		/// CashPaymentEvent.
		/// </summary>
		ILineCollection ILine.Parent { get => this.Parent; set => this.Parent = (CashPaymentEvent)value; }

		private CashPaymentEvent _parent;
		public new CashPaymentEvent Parent
		{
			get => _parent;
			set
			{
				// Avoid a stack overflow if using the objects own equals!
				this._parent = value;
				// ResetParent runs on every assignment, including when the same parent is assigned
				// again.
				this.ResetParent(_parent);
			}
		}

		/// <summary>
		/// Drops the cached amount wrapper and moves any tax transaction to the new aggregate root,
		/// which may be null.
		/// </summary>
		protected void ResetParent(CashPaymentEvent newParent)
		{
			// this assumes the line entity is only allowed to be a child of one parent entity.
			this._amount = null;

			if (this.TaxTransaction != null)
			{
				this.TaxTransaction.SetAggregateRoot(newParent);
			}
		}
		#endregion

		#region copy and facet support
		/// <summary>
        /// Copies field values.
        /// </summary>
        /// <param name="other">other entity to copy from.</param>
        protected void Copy(CashPaymentEventLineBase other)
        {
            // The clone shares the source's parent event by reference, and setting it runs
            // ResetParent on the clone.
            this.Parent = other.Parent;
            CopyEntity(other);
			// The new facet starts from the source facet but gets delegates bound to this clone,
			// so its writes reach the clone's TaxTransaction and not the source's.
			_taxTransactionFacet = new TaxTransactionFacet<CashPaymentEvent>(other._taxTransactionFacet, this, () => this.TaxTransaction, tt => this.TaxTransaction = tt);
        }

        // Copies entity data from an object of a different type inherited from the same base entity as recordType.
        protected override void Copy(BusinessEventLine other)
        {
        	// The direct cast throws InvalidCastException unless other is a
        	// CashPaymentEventLineBase; the key is copied before the base fields.
        	this._ParentBusinessEventId = ((CashPaymentEventLineBase )((object )other)).ParentBusinessEventId;

        	base.Copy(other);
        }

		protected override void CreateTrackedTaxTransaction()
		{
			// The delegates bind the new facet to this line's TaxTransaction property.
			this._taxTransactionFacet = new VALNEVIK.Huxley.BusinessLayer.Utilities.TaxTransactionFacet<CashPaymentEvent>(this, () => this.TaxTransaction, tt => this.TaxTransaction = tt);
		}
		#endregion

		#region CUD command preparation.
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();

			// Base preparation runs first, then the facet's; insert and update both follow this
			// order.
			_taxTransactionFacet.PrepareForInsert();
		}
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();

			_taxTransactionFacet.PrepareForUpdate();
		}
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			var changeList = base.GetListForAttach();
			// Concat is deferred, so the facet's list is read only when the caller enumerates the
			// result.
			return changeList.Concat(_taxTransactionFacet.GetListForAttach());
		}
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			IChangeList<IPersistable> taxChanges = _taxTransactionFacet.GetChangeListForUpdate();
			// The facet's changes are taken first, then merged into the base change list.
			return base.GetChangeListForUpdate().MergeWith(taxChanges);
		}
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			IChangeList<IPersistable> taxChanges = _taxTransactionFacet.GetChangeListForDelete();

			return base.GetChangeListForDelete().MergeWith(taxChanges);
		}
		#endregion CUD command preparation.

		#region overrides

		/// <summary>
		/// Subclasses call this and then negate their own fields; an Amount of 100 becomes -100.
		/// </summary>
		public virtual void Reverse()
		{
			this.Amount = -this.Amount;

			this.AmountForeign = -this.AmountForeign;
		}

		protected static void CreateFromDynamic(CashPaymentEventLineBase newCashPaymentEventLineBase, dynamic cashPaymentEventLine, TaxTransaction taxTransaction)
		{
			// The key goes straight into the field with no notification, then BusinessEventLine
			// fills the shared fields and the tax transaction.
			newCashPaymentEventLineBase._ParentBusinessEventId = cashPaymentEventLine.ParentBusinessEventId;
			BusinessEventLine.CreateFromDynamic(newCashPaymentEventLineBase, cashPaymentEventLine, taxTransaction);
		}

		#endregion overrides

		/// <summary>
		/// With C# properties the setter is not part of the interface, in Java is, which means we can set this property through the interface.
		/// </summary>
		public void UpdateParent(CashPaymentEvent cashPaymentEvent)
		{
			// Only the field is set: unlike the BusinessEvent setter, there is no notification, no
			// change to any collection and no update of ParentBusinessEventId.
			this._BusinessEvent = cashPaymentEvent;
		}
	}
}

/*
 * Represents a sale event line that carries an amount, an account and a tax transaction. The
 * amount is exposed through a MutableAmount wrapper whose delegates read and write the nullable
 * Amount property. The tax transaction sits in a TaxTransactionFacet whose delegates read and
 * write this line's TaxTransaction. Insert, update, attach and delete each run the base behaviour
 * and then fold in the facet's, so the facet must exist before any of them run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleEventFinancialLine : SaleEventLineBase,
        ISAPISaleEventFinancialLine,
        ISaleEventFinancialLine,
        ITransferEventLine,
        ITaxableLine,
        IFinanceLine,
        IDescriptionLine
    {
        /// <summary>
        /// Static, so every instance shares it; it includes 85, the type the no-argument
        /// constructor sets, and 22, the type SaleEventFreightLine sets.
        /// </summary>
        [NonSerialized] public static IEnumerable<int> SaleEventFinancialLine_TypeIds = new List<int>
        {
            17,
            18,
            19,
            22,
            29,
            39,
            41,
            85
        };

        /// <summary>
        /// Not serialized, so OnDeserialized rebuilds it; ResetParent clears it.
        /// </summary>
        [NonSerialized] private IMutableAmount _amount;
        private TaxTransactionFacet<SaleEvent> _taxTransactionFacet;

        /// <summary> The no argument constructor. </summary>
        public SaleEventFinancialLine()
        {
            // Default type for a plain financial line; subclass constructors run this first and
            // then overwrite it, as SaleEventFreightLine does with 22.
            this._Type = 85;
            OnCreated();
        }

        /// <summary> The 2 argument constructor. </summary>
        /// <param name="lazyLoader">          The lazy loader. </param>
        /// <param name="loadInvoker"> The load invoker. </param>
        public SaleEventFinancialLine(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Copy constructor for subclasses: this() sets the defaults first, then Copy overwrites
        /// them with the source's parent, facet and entity values.
        /// </summary>
        protected SaleEventFinancialLine(SaleEventFinancialLine source) : this()
        {
            Copy(source);
        }

        ITaxTransaction IFinancialLineBase.TaxTransaction
        {
            get => _taxTransactionFacet.TaxTransaction.Value;
            // Setting the value also records the property name in DirtyPropertyNames so that the
            // change is tracked.
            set
            {
                _taxTransactionFacet.TaxTransaction.Value = value;
                DirtyPropertyNames.Add("TaxTransaction");
            }
        }

        IMutableAmount IAmountsLine.Amount
        {
            get
            {
                if (Parent == null) Parent = BusinessEvent;

                // A new wrapper is built on each read, but its lambdas all capture this instance,
                // so an older wrapper still sees the current Amount.
                InitializeAmount();

                return _amount;
            }
        }

        decimal? IAmountsLine.AmountForeign
        {
            get
            {
                if (Parent == null) Parent = BusinessEvent;

                return AmountForeign;
            }
            set => AmountForeign = value;
        }

        public override void Reverse()
        {
            base.Reverse();

            // The base reversal runs first, and then the attached tax transaction, if there is
            // one, is reversed as well.
            if (((IFinancialLineBase) this).TaxTransaction != null) ((IFinancialLineBase) this).TaxTransaction.Reverse();
        }

        private void OnCreated()
        {
            // Starting at zero rather than null keeps the wrapper's Amount.Value read from
            // throwing.
            Amount = new decimal?(default);
        }

        bool ISAPISaleEventFinancialLine.IsTaxBasePrice { get; set; }

        #region ITaxableLine implementation

        ITaxTransaction ITaxableLine.TaxTransaction
        {
            get => ((IFinancialLineBase) this).TaxTransaction;
            set => ((IFinancialLineBase) this).TaxTransaction = value;
        }

        #endregion ITaxableLine implementation

        #region IFinanceLine implementation

        int? IFinanceLine.AccountId
        {
            // Forwards to the IVoucherFinancialLine account, so both interfaces share one value.
            get => ((IVoucherFinancialLine) this).AccountId;
            set => ((IVoucherFinancialLine) this).AccountId = value;
        }

        #endregion IFinanceLine implementation

        #region Copy / Clone / Equals

        protected void Copy(SaleEventFinancialLine other)
        {
            Parent = other.Parent;
            // The new facet starts from the source facet but gets delegates bound to this
            // instance, so it reads and writes this line's TaxTransaction rather than the
            // source's.
            this._taxTransactionFacet = new TaxTransactionFacet<SaleEvent>(
                other._taxTransactionFacet,
                this,
                () => this.TaxTransaction,
                tt => this.TaxTransaction = tt);

            CopyEntity(other);
        }

        #endregion Copy / Clone / Equals

        #region OnDeserialized

        private void InitializeAmount()
        {
            _amount = new MutableAmount(() => Amount.Value, _v => Amount = _v);
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            InitializeAmount();

            // Points the facet's delegates at this deserialized instance.
            _taxTransactionFacet.InjectFuncDelegates(
                () => TaxTransaction,
                tt => TaxTransaction = tt);
        }

        #endregion OnDeserialized

        #region Persistable

        /// <summary> Agreement between us and the facet on how we track. </summary>
        protected override void CreateTrackedTaxTransaction()
        {
            // Every persistence override below uses this facet without a null check, so it must be
            // created before any of them is called.
            _taxTransactionFacet = new TaxTransactionFacet<SaleEvent>(
                this,
                () => TaxTransaction,
                tt => TaxTransaction = tt);
        }

        /// <summary> Prepare for insert. </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            _taxTransactionFacet.PrepareForInsert();
        }

        /// <summary> Prepare for update. </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            _taxTransactionFacet.PrepareForUpdate();
        }

        /// <summary> Gets the list for attach. </summary>
        /// <returns> The list for attach. </returns>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var result = base.GetListForAttach();
            result = result.Concat(_taxTransactionFacet.GetListForAttach());

            return result;
        }

        /// <summary> Gets change list for update. </summary>
        /// <returns> The change list for update. </returns>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // The facet's changes are collected first, and the base change list merged with them
            // is what gets returned.
            var changeList = _taxTransactionFacet.GetChangeListForUpdate();

            return base.GetChangeListForUpdate().MergeWith(changeList);
        }

        /// <summary> Gets change list for delete. </summary>
        /// <returns> The change list for delete. </returns>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var changeList = base.GetChangeListForDelete();

            // Tax transaction deletes are merged only when there is no parent or the parent is not
            // a reversal; under a reversal they are left out.
            if (Parent == null || !Parent.IsReversal)
                changeList.MergeWith(_taxTransactionFacet.GetChangeListForDelete());

            return changeList;
        }

        /// <summary>
        /// ResetParent(SaleEvent newParent) for sale event lines reset the mutable amount and also pass
        /// the new parent to the tax transaction
        /// </summary>
        /// <param name="newParent">(Required) new parent voucher</param>
        protected override void ResetParent(SaleEvent newParent)
        {
            // Drops the cached wrapper; the Amount getter builds a fresh one on its next read.
            _amount = null;
            if (TaxTransaction != null) TaxTransaction.SetAggregateRoot(newParent);
        }

        #endregion Persistable
    }
}

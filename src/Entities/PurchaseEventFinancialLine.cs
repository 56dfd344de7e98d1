/*
 * Implements a purchase event line that carries an amount, an account, a reimbursed flag and a
 * tracked tax transaction. Amount and tax access go through lazily built wrappers: a MutableAmount
 * over the Amount property and a TaxTransactionFacet over the TaxTransaction property, both
 * delegating back to this instance. The persistence hooks call the base class first and then pass
 * the same request to the facet, so the tax transaction is inserted, updated, attached and deleted
 * with the line. Cloning, deserialization and dynamic creation each rebuild or fill these pieces
 * so they point at the right instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entity class PurchaseEventFinancialLine.  
    /// </summary>
    [Serializable]
    public class PurchaseEventFinancialLine : PurchaseEventLineBase,
        ISAPIPurchaseEventFinancialLine,
        ITransferEventLine,
        ITaxableLine,
        IFinanceLine,
        IDescriptionLine
    {
        /// <summary>
        /// Type ids treated as financial lines. It includes 84, set by this class's constructor, as
        /// well as 16 and 32, set by PurchaseEventFreightLine and PurchaseEventAdjustmentLine.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> PurchaseEventFinancialLine_TypeIds = new List<int>()
        {
            11,
            13,
            16,
            31,
            32,
            40,
            42,
            84,
        };

        private bool _IsReimbursed;

        /// <summary>
        /// Not serialized because it holds delegates to this instance; OnDeserialized rebuilds it.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;

        /// <summary>
        /// Created on the first read of the explicit TaxTransaction property, or by Copy. The
        /// persistence methods below use it as it is and expect it to exist already.
        /// </summary>
        private TaxTransactionFacet<PurchaseEvent> _taxTransactionFacet;

        #region Constructors

        private void OnCreated()
        {
            Amount = 0m;
        }

        /// <summary>
        /// Subclass constructors run this first, so their own _Type assignment replaces 84 while
        /// the zero Amount stays.
        /// </summary>
        public PurchaseEventFinancialLine()
        {
            _Type = 84;
            // Place our OnCreated in here to make sure we don't do anything and then get clobbered.
            OnCreated();
        }

        public PurchaseEventFinancialLine(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, 
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        [Column("IsReimbursed"), MappedAttribute()]
        public bool IsReimbursed
        {
            get
            {
                return this._IsReimbursed;
            }
            set
            {
                // Assigning the current value returns without raising change events or forcing
                // change detection.
                if (this._IsReimbursed != value)
                {
                    this.SendPropertyChanging();
                    this._IsReimbursed = value;
                    this.SendPropertyChanged("IsReimbursed");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        #region Copy Constructor / Clone

        protected PurchaseEventFinancialLine(PurchaseEventFinancialLine source)
            : this()
        {
            Copy(source);
        }

        #endregion

        #region ISAPIPurchaseEventLineBase Implementation

        VALNEVIK.Huxley.API.Entities.ITaxTransaction IFinancialLineBase.TaxTransaction
        {
            get
            {
                // Reading creates the facet on demand. The setter below writes through the facet
                // and does not create it.
                if (_taxTransactionFacet == null) { CreateTrackedTaxTransaction(); }
                return _taxTransactionFacet.TaxTransaction.Value;
            }
            set { _taxTransactionFacet.TaxTransaction.Value = value; }
        }

        int? IVoucherFinancialLine.AccountId
        {
            get
            {
                return AccountId;
            }
            set
            {
                AccountId = value;
            }
        }

        IMutableAmount IAmountsLine.Amount
        {
            get
            {
                // Built once and then cached, so repeated reads return the same wrapper. Its
                // getter reads Amount.Value, which has a value from construction because OnCreated
                // sets it to 0.
                if (_amount == null) { InitializeAmount(); }
                return _amount;
            }
        }

        public override void Reverse()
        {
            base.Reverse();
            // Reading the explicit property creates the facet if it is absent, before the null
            // check. The tax transaction is reversed after the line itself.
            if (((IFinancialLineBase) this).TaxTransaction != null)
            {
                ((IFinancialLineBase) this).TaxTransaction.Reverse();
            }
        }

        private void InitializeAmount()
        {
            _amount = new MutableAmount(() => Amount.Value, _v => Amount = _v);
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // _amount was skipped by serialization, so it is rebuilt here. The facet's delegates
            // are also re-bound to this instance's TaxTransaction property.
            InitializeAmount();
            _taxTransactionFacet.InjectFuncDelegates(() => TaxTransaction, tt => TaxTransaction = tt);
        }

        #endregion

        #region Obsoleted: Only available until we stop the software upload for repeating.  Release 3.0

        ITaxTransaction ITaxableLine.TaxTransaction
        {
            get { return ((IFinancialLineBase) this).TaxTransaction; }
            set { ((IFinancialLineBase) this).TaxTransaction = value; }
        }

        /// <summary>
        /// Forwards through the IVoucherFinancialLine implementation, which in turn reads and
        /// writes AccountId.
        /// </summary>
        int? IFinanceLine.AccountId
        {
            get { return ((IVoucherFinancialLine) this).AccountId; }
            set { ((IVoucherFinancialLine) this).AccountId = value; }
        }

        #endregion

        #region Copy Helper

        /// <summary>
        /// Creates a partial copy of this object which has all same entities except for the business identifier properties 
        /// and other type specific properties of the object.  This method includes clones of all the children (with modifications listed above).
        /// </summary>
        protected void Copy(PurchaseEventFinancialLine other)
        {
            Parent = other.Parent;
            CopyEntity(other);
            // The new facet is built from the source's facet but with delegates on this instance.
            // As a result, the clone reads and writes its own TaxTransaction rather than the
            // source's.
            _taxTransactionFacet = new TaxTransactionFacet<PurchaseEvent>(other._taxTransactionFacet, this,
                () => TaxTransaction,
                tt => TaxTransaction = tt);
        }

        #endregion

        protected override void CreateTrackedTaxTransaction()
        {
            _taxTransactionFacet = new TaxTransactionFacet<PurchaseEvent>(this,
                () => TaxTransaction,
                tt => TaxTransaction = tt);
        }

        #region Persistence Support

        public override void PrepareForInsert()
        {
            // Base preparation runs before the facet's, for both insert and update.
            base.PrepareForInsert();
            _taxTransactionFacet.PrepareForInsert();
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            _taxTransactionFacet.PrepareForUpdate();
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Base entities come first in the sequence, followed by the tax transaction entities
            // from the facet.
            var list = base.GetListForAttach();

            // Get Children List
            list = list.Concat(_taxTransactionFacet.GetListForAttach());

            return list;
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            //Get Children List
            var childChanges = _taxTransactionFacet.GetChangeListForUpdate();

            //Return Change List with all children
            return base.GetChangeListForUpdate().MergeWith(childChanges);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Uses the same pattern as update: the base changes are merged with the facet's
            // changes.
            return base.GetChangeListForDelete().MergeWith(_taxTransactionFacet.GetChangeListForDelete());
        }

        #endregion

        protected static void CreateFromDynamic(PurchaseEventFinancialLine newPurchaseEventLineBase, dynamic eventLine,
                                              TaxTransaction taxTransaction)
        {
            // Writes the backing field directly, so no change notification or ForceDetectChanges
            // runs during creation. Because eventLine is dynamic, a missing IsReimbursed member
            // fails only at run time.
            newPurchaseEventLineBase._IsReimbursed = eventLine.IsReimbursed;
            PurchaseEventLineBase.CreateFromDynamic(newPurchaseEventLineBase, eventLine, taxTransaction);
        }
    }
}

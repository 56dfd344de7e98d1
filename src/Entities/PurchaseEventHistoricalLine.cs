/*
 * Purchase event line that carries an amount and a tax transaction. Both are reached through
 * helper objects bound by delegates to this instance's own properties: a MutableAmount over
 * Amount, and a TaxTransactionFacet over TaxTransaction. Every constructor path runs OnCreated
 * through the default constructor, so both helpers exist before anything else runs. After
 * deserialization the amount wrapper is rebuilt and the facet's delegates are rebound. Persistence
 * and reversal calls first run the base line's logic, then pass to the facet so the tax
 * transaction is saved, updated, deleted or reversed with the line.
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

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseEventHistoricalLine : PurchaseEventLineBase, Services.API.Entities.ISAPIPurchaseEventHistoricalLine, IFinancialLineBase, IAmountsLine
    {
        /// <summary>
        /// Not serialized; rebuilt by InitializeAmount on creation, on deserialization and on every
        /// read of IAmountsLine.Amount.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;

        private TaxTransactionFacet<PurchaseEvent> _taxTransactionFacet;
        
        private void OnCreated()
        {
            // Starts Amount at zero, so the wrapper's getter, which reads Amount.Value, has a
            // value on a new line.
            Amount = new decimal();
            _taxTransactionFacet = new TaxTransactionFacet<PurchaseEvent>(
                this,
                () => this.TaxTransaction,
                tt => { this.TaxTransaction = tt; });
            
            InitializeAmount();
        }
        
        #region Constructors

        [NonSerialized]
        public static int PurchaseEventHistoricalLine_TypeId = 67;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PurchaseEventHistoricalLine()
        {
            // Type code 67 matches PurchaseEventHistoricalLine_TypeId; the two must stay equal.
            _Type = 67;           
            OnCreated();
        }
        
        /// <summary>
        /// Used while loading children.
        /// Do not call this constructor directly: see the Create or Load and
        /// the EntityFactory classes.
        /// </summary>
        /// <param name="lazyLoader">Used to load child objects</param>
        /// <param name="loadInvoker">Used to indirectly invoke load methods, e.g. number generation, SaleNumberOfferedCount calculation</param>
        public PurchaseEventHistoricalLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            // Runs after this() has already called OnCreated, so the facet and amount wrapper
            // exist before the loaders are set.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }


        /// <summary>
        /// Used to create a new object in copy mode
        /// The new object will have an empty Id
        /// Use the Clone method to call this indirectly
        /// This constructor only copies non-navigable properties
        /// </summary>
        /// <param name="other">The original object we wish to copy in copy mode</param>
        protected PurchaseEventHistoricalLine(PurchaseEventHistoricalLine other) : this()
        {
            // Copy replaces the facet that OnCreated built with one derived from the other line's
            // facet but bound to this instance.
            Copy(other);
        }

        #endregion Constructors

        #region Clone Methods

        public override Services.API.Entities.ISAPIPurchaseEventLineBase Clone()
        {
            return new PurchaseEventHistoricalLine(this);
        }

        #endregion Clone Methods

        #region Properties

        /// <summary>
        /// A new MutableAmount is built on each read, so callers should not rely on getting back
        /// the same object.
        /// </summary>
        IMutableAmount IAmountsLine.Amount
        {
            get
            {
                InitializeAmount();
                return _amount;
            }
        }

        ITaxTransaction IFinancialLineBase.TaxTransaction
        {
            get
            { 
                // Builds the facet on first use if it is still null; the setter below has no such
                // check.
                if (_taxTransactionFacet == null)
                {
                    _taxTransactionFacet = new TaxTransactionFacet<PurchaseEvent>(
                        this,
                        () => this.TaxTransaction,
                        tt => { this.TaxTransaction = tt; });
                }
                
                return _taxTransactionFacet.TaxTransaction.Value;                
            }
            set
            {
                _taxTransactionFacet.TaxTransaction.Value = value;
                // Records the change so the tax transaction is picked up when dirty properties are
                // saved.
                DirtyPropertyNames.Add("TaxTransaction");
            }
        }

        #endregion

        #region Initialization

        protected void Copy(PurchaseEventHistoricalLine other)
        {
            // Parent is set before CopyEntity, and the new facet is built last so it binds to this
            // instance.
            Parent = other.Parent;
            CopyEntity(other);            
            _taxTransactionFacet = new TaxTransactionFacet<PurchaseEvent>(
                other._taxTransactionFacet,
                this,
                () => this.TaxTransaction,
                tt => { this.TaxTransaction = tt; });

        }
        
        private void InitializeAmount()
        {
            _amount = new MutableAmount(
                () => Amount.Value,
                _v => { Amount = _v; });
        }
        
        #endregion

        #region Deserialization

        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            InitializeAmount();
            // Rebinds the deserialized facet's getter and setter to this instance's TaxTransaction
            // property.
            _taxTransactionFacet.InjectFuncDelegates(
                () => this.TaxTransaction,
                tt => { this.TaxTransaction = tt; });
        }

        #endregion
        
        #region Dirty Changing
        
        public override void Reverse()
        {
            base.Reverse();

            // Reads the tax transaction through the interface, which may build the facet; the tax
            // transaction is reversed only when one is set.
            if (((IFinancialLineBase)this).TaxTransaction != null)
            {
                ((IFinancialLineBase)this).TaxTransaction.Reverse();
            }
        }
        
        #endregion
        
        #region Persistable
        public override void PrepareForInsert()
        {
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
            // Adds the tax transaction's objects after the line's own objects.
            return base.GetListForAttach().Concat(_taxTransactionFacet.GetListForAttach());
        }
        
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var inner = _taxTransactionFacet.GetChangeListForUpdate();
            // The base change list is merged with the facet's list so one update covers both.
            return base.GetChangeListForUpdate().MergeWith(inner);
        }
        
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            return base.GetChangeListForDelete().MergeWith(_taxTransactionFacet.GetChangeListForDelete());
        }
        #endregion
        
        #region Public Static Methods

        internal static PurchaseEventHistoricalLine CreateFromDynamic(
            object businessEventLine,
            TaxTransaction taxTransaction)
        {
            // The default constructor builds the helpers first; the dynamic call then fills the
            // line from the source event line and the given tax transaction.
            var result = new PurchaseEventHistoricalLine();
            PurchaseEventFinancialLine.CreateFromDynamic(
                result,
                (dynamic)businessEventLine,
                taxTransaction);
            return result;
        }

        #endregion
    }
}

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleEventHistoricalLine : SaleEventLineBase
        , ISAPISaleEventHistoricalLine
    {
        [NonSerialized]
        public static int SaleEventHistoricalLine_TypeId = 66;

        /// <summary>
        /// Not serialized because it wraps delegates over Amount; OnDeserialized rebuilds it, and
        /// the IAmountsLine getter rebuilds it lazily if it is still null.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;

        private TaxTransactionFacet<SaleEvent> _taxTransactionFacet;

        private void OnCreated()
        {
            this.Amount = default(decimal);
            // The facet reads and writes TaxTransaction through these delegates, so it must be
            // created after the base constructor and before any access to the tax transaction.
            _taxTransactionFacet = new TaxTransactionFacet<SaleEvent>(this, () => this.TaxTransaction, tt => this.TaxTransaction = tt);
        }

        /// <summary>
        /// The default constructor.
        /// </summary>
        public SaleEventHistoricalLine()
            : base() // Must be called first to initialize fields.
        {
            // Same value as SaleEventHistoricalLine_TypeId; both identify this line type.
            this._Type = 66;
            OnCreated();
        }


        /// <summary>
        /// This constructor is used when materializing entities from the database context.
        /// </summary>
        /// <param name="lazyLoader">
        /// Lazy loader injected by the system. This is passed from the entity to the aggregate
        /// root in the constructor for defining lazy loading navigation properties.
        /// </param>
        /// <param name="loadInvoker">
        /// Load invoker injected by the system. This is passed from the entity to the aggregate
        /// root in the constructor for always invoking navigation entities to apply some convention.
        /// </param>
        public SaleEventHistoricalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this() // Must be called first to initialize fields.
        {

            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;

        }

        /// <summary>
        /// Chains to the default constructor first so the facet exists, then Copy replaces it with
        /// one built from the source.
        /// </summary>
        protected SaleEventHistoricalLine(SaleEventHistoricalLine other)
            : this()  // Must be called first to initialize fields.
        {
            Copy(other);
        }

        public override ISAPISaleEventLineBase Clone()
        {
            return new SaleEventHistoricalLine(this);
        }

        #region Amounts line

        IMutableAmount IAmountsLine.Amount
        {
            get
            {
                if (_amount == null)
                {
                    this.InitializeAmount();
                }
                return this._amount;
            }
        }

        #endregion

        #region Financial line

        ITaxTransaction IFinancialLineBase.TaxTransaction {
            get => this._taxTransactionFacet.TaxTransaction.Value;
            set
            {
                this._taxTransactionFacet.TaxTransaction.Value = value;
                // Records the change so the update path sees the tax transaction as modified.
                this.DirtyPropertyNames.Add("TaxTransaction");
            }
        }

        #endregion

        #region Copy
        /// <summary>
        /// Parent is set before CopyEntity, and the facet is replaced last so it copies the
        /// source's tax transaction state.
        /// </summary>
        protected void Copy(SaleEventHistoricalLine other)
        {

            this.Parent = other.Parent;
            this.CopyEntity(other);

            // The facet is rebuilt from the source's facet but bound to this line's own
            // TaxTransaction accessors, so the copy never writes through to the source line.
            _taxTransactionFacet = new TaxTransactionFacet<SaleEvent>(other._taxTransactionFacet, this, () => this.TaxTransaction, tt => this.TaxTransaction = tt);

        }
        #endregion

        #region Entity Override
        /// <summary>Initializes the amount field.</summary>
        private void InitializeAmount()
        {
            // The wrapper reads and writes the Amount property on every access, so it holds no
            // value of its own.
            this._amount = new MutableAmount(() => this.Amount.Value, _v => this.Amount = _v);
        }

        /// <summary>Populates fields that were not serialized and sets pointers on nested business logic.</summary>
        /// <param name="streamingContext">standard .net serialization context</param>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            this.InitializeAmount();
            // The facet itself is serialized, but its getter and setter delegates must be
            // re-pointed at this deserialized instance before any tax transaction access.
            this._taxTransactionFacet.InjectFuncDelegates(() => this.TaxTransaction, tt => this.TaxTransaction = tt);
        }
        #endregion

        #region Reverse override
        public override void Reverse()
        {
            base.Reverse();
            // A line may have no tax transaction; only the line is reversed then.
            if (((IFinancialLineBase)this).TaxTransaction != null)
                ((IFinancialLineBase)this).TaxTransaction.Reverse();
        }
        #endregion

        #region Persistance Methods
        /// <summary>
        /// Prepares the entitiy for insert.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            // The tax transaction is prepared after the base line, so base fields are set first.
            _taxTransactionFacet.PrepareForInsert();
        }

        /// <summary>
        /// Prepares the entitiy for update.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            _taxTransactionFacet.PrepareForUpdate();
        }

        /// <summary>Gets the complete list of objects for attaching to the repository, for all non-null navigating properties that have their EntityState set to BusinessLogicLayer.Entities.EntityState.New.</summary>
        /// <returns>Complete list of objects for attaching to the repository.</returns>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var list = base.GetListForAttach();

            // Adds the tax transaction's entities to the attach list after the line's own
            // entities.
            list = list.Concat(this._taxTransactionFacet.GetListForAttach());

            return list;
        }

        /// <summary>
        /// Gets the change list for performing updates to the aggregate.
        /// </summary>
        /// <returns>An IChangeList of IPersistable entities to perform the updates.</returns>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // The tax transaction changes are merged into the line's update change list, so one
            // list covers both.
            IChangeList<IPersistable> bt = this._taxTransactionFacet.GetChangeListForUpdate();

            var changeList = base.GetChangeListForUpdate().MergeWith(bt);
            return changeList;
        }

        /// <summary>
        /// Gets the change list for performing deletes to the aggregate.
        /// </summary>
        /// <returns>An IChangeList of IPersistable entities to perform the deletes.</returns>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Deleting the line also deletes its tax transaction through the merged change list.
            IChangeList<IPersistable> changeList =
                base.GetChangeListForDelete()
                    .MergeWith(this._taxTransactionFacet.GetChangeListForDelete());

            return changeList;
        }
        #endregion

        #region Factory
        internal static SaleEventHistoricalLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            SaleEventHistoricalLine saleEventLine = new SaleEventHistoricalLine();
            // The shared base factory fills the line's fields from the untyped input and attaches
            // the given tax transaction.
            SaleEventLineBase.CreateFromDynamic(saleEventLine, businessEventLine, taxTransaction);
            return saleEventLine;
        }
        #endregion
    }
}

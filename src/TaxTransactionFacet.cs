/*
 * Manages the single tax transaction attached to a line: it wraps the transaction in a
 * change-tracking reference and reaches the owning entity's field only through the accessor and
 * mutator delegates passed in. The reference is created on first read of TaxTransaction from
 * whatever the accessor returns, and persistence then works from it: the prepare methods write the
 * current transaction back through the mutator and prepare it, while GetListForAttach and the
 * change-list methods collect the related persistables. While the reference has never been
 * created, every persistence method but GetChangeListForDelete does nothing.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    [Serializable]
    public class TaxTransactionFacet<TEvent> where TEvent : IBusinessObject, ILineCollection
    {
        protected Func<TaxTransaction> _entityRefAccessor;
        protected Action<TaxTransaction> _entityRefMutator;
        protected EntityTrackingReference<ITaxTransaction, Services.API.Entities.ISAPITaxTransaction> _trackedTaxTransaction;
        protected ILine<TEvent> _parent;

        #region Constructors

        public TaxTransactionFacet()
        {
        }

        public TaxTransactionFacet(ILine<TEvent> parent, Func<TaxTransaction> entityRefAccessor, Action<TaxTransaction> entityRefMutator)
        {
            this._parent = parent;
            this._entityRefAccessor = entityRefAccessor;
            this._entityRefMutator = entityRefMutator;
        }

        public TaxTransactionFacet(TaxTransactionFacet<TEvent> other, ILine<TEvent> parent, Func<TaxTransaction> entityRefAccessor, Action<TaxTransaction> entityRefMutator)
        {
            // The tracked reference is cloned from the source, but the parent and delegates come
            // from the caller so the copy reads and writes its new owner.
            if (other._trackedTaxTransaction != null)
            {
                _trackedTaxTransaction = other._trackedTaxTransaction.Clone();
            }
            this._parent = parent;
            this._entityRefAccessor = entityRefAccessor;
            this._entityRefMutator = entityRefMutator;
        }

        /// <summary>
        /// Rebinds only the delegates; an existing tracked reference is kept, so later writes go to
        /// the new owner's field.
        /// </summary>
        public void InjectFuncDelegates(Func<TaxTransaction> entityRefAccessor, Action<TaxTransaction> entityRefMutator)
        {
            this._entityRefAccessor = entityRefAccessor;
            this._entityRefMutator = entityRefMutator;
        }

        #endregion

        #region Facet properties

        public EntityTrackingReference<ITaxTransaction, Services.API.Entities.ISAPITaxTransaction> TaxTransaction
        {
            get
            {
                // Lazy instantiation of the seed value of a de-normalized one to one. Should exist right from the instantiation of the line
                if (this._trackedTaxTransaction == null)
                {
                    // _entityRefAccessor must be set before the first read; the parameterless
                    // constructor leaves it null, and calling it then throws
                    // NullReferenceException.
                    this._trackedTaxTransaction = new EntityTrackingReference<ITaxTransaction, Services.API.Entities.ISAPITaxTransaction>(
                        this._entityRefAccessor());
                }
                return _trackedTaxTransaction;
            }
        }

        #endregion

        #region Persistence methods

        public void PrepareForInsert()
        {
            if (this._trackedTaxTransaction != null && this._trackedTaxTransaction.Value != null)
            {
                var ttVO = (TaxTransaction)_trackedTaxTransaction.Value;
                // The transaction is written back to the owner's field before it prepares itself
                // for insert.
                this._entityRefMutator(ttVO);
                ttVO.PrepareForInsert();
            }
        }

        public void PrepareForUpdate()
        {
            if (_trackedTaxTransaction == null)
            {
                return;
            }

            var ttVO = (TaxTransaction)_trackedTaxTransaction.Value;

            // A deletion is handled before the current value: the field is cleared, then set again
            // below if a value remains, so a replaced transaction leaves the field pointing at its
            // successor.
            if (_trackedTaxTransaction.Deleted != null)
            {
                var deletedItem = (TaxTransaction)_trackedTaxTransaction.Deleted;
                this._entityRefMutator(null);
                ((IPersistable)deletedItem).PrepareForDelete();
            }
            // A new transaction is prepared for insert and a stored one for update; both are first
            // written back to the field.
            if (ttVO != null && ttVO.IsNew)
            {
                this._entityRefMutator(ttVO);
                ((IPersistable)ttVO).PrepareForInsert();
            }
            else if (ttVO != null && !ttVO.IsNew)
            {
                this._entityRefMutator(ttVO);
                ((IPersistable)ttVO).PrepareForUpdate();
            }
        }

        public IEnumerable<IPersistable> GetListForAttach()
        {
            List<IPersistable> dataEntitiesToAttach = new List<IPersistable>();

            if (_trackedTaxTransaction != null)
            {
                AttachTaxTransactionIfRequired(_trackedTaxTransaction.Deleted, dataEntitiesToAttach);
                AttachTaxTransactionIfRequired(_trackedTaxTransaction.Value, dataEntitiesToAttach);
            }

            return dataEntitiesToAttach;
        }

        private static void AttachTaxTransactionIfRequired(ITaxTransaction tt, List<IPersistable> dataEntitiesToAttach)
        {
            // Only transactions that already exist in storage are attached; new ones are skipped.
            if (tt != null && !tt.IsNew)
            {
                dataEntitiesToAttach.AddRange(((IPersistable)tt).GetListForAttach());
            }
        }

        public IChangeList<IPersistable> GetChangeListForUpdate()
        {
            ChangeList<IPersistable> changeList = new ChangeList<IPersistable>();

            // Only a tracked deletion produces changes here: the deleted transaction's delete
            // items, plus the insert items of a new replacement; a new value with no deletion, or
            // a changed stored one, gives an empty list.
            if (_trackedTaxTransaction != null && _trackedTaxTransaction.Deleted != null)
            {
                var changeListForDelete = ((IPersistable)_trackedTaxTransaction.Deleted).GetChangeListForDelete();
                changeList.DeleteList.AddRange(changeListForDelete.ItemsToDelete);
                if (_trackedTaxTransaction.Value != null && _trackedTaxTransaction.Value.IsNew)
                {
                    var changeListForInsert = ((IPersistable)_trackedTaxTransaction.Value).GetChangeListForInsert();
                    changeList.InsertList.AddRange(changeListForInsert.ItemsToInsert);
                }
            }

            return changeList;
        }

        public IChangeList<IPersistable> GetChangeListForDelete()
        {
            var changeList = new ChangeList<IPersistable>();

            // Picks one source in order: the tracked deletion, else the current tracked value,
            // else the transaction read through the accessor; the cast requires each source to
            // return a ChangeList.
            if (_trackedTaxTransaction != null && _trackedTaxTransaction.Deleted != null)
            {
                changeList = (ChangeList<IPersistable>)((IPersistable)_trackedTaxTransaction.Deleted).GetChangeListForDelete();
            }
            else if (_trackedTaxTransaction != null && _trackedTaxTransaction.Value != null)
            {
                changeList = (ChangeList<IPersistable>)((IPersistable)_trackedTaxTransaction.Value).GetChangeListForDelete();
            }
            else if (this._entityRefAccessor() != null)
            {
                changeList = (ChangeList<IPersistable>)((IPersistable)this._entityRefAccessor()).GetChangeListForDelete();
            }

            return changeList;
        }

        #endregion

    }
}

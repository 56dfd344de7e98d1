/*
 * Manages the lines of a parent business object. It loads them lazily from an entity set reached
 * through a delegate and tracks adds, removals and replacements in an EntityTrackingCollection. It
 * also builds the change lists for saving and copies lines back into the entity set before a save.
 * Both delegates are NonSerialized, so after deserialization or the parameterless constructor they
 * must be set through InjectFuncDelegates before Lines, LinesChangingInternal or either PrepareFor
 * method runs.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Reflection;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    [Serializable]
    public class LineCollectionFacet<TLine, TSAPILine, TLineImplementation> :
        ILineCollection<TLine, TSAPILine, TLineImplementation>,
        ICloneable<LineCollectionFacet<TLine, TSAPILine, TLineImplementation>>

        where TLine : IBusinessObject

        where TSAPILine : TLine, ICloneable<TSAPILine>

        where TLineImplementation : class, ILine, TSAPILine
    {
        /// <summary>
        /// Returns the parent's set of dirty property names. LinesChangingInternal adds "Lines" to
        /// it on every collection change.
        /// </summary>
        [NonSerialized]
        protected Func<HashSet<string>> _dirtyPropertyAccessor;

        /// <summary>
        /// Returns the backing entity collection that lines are loaded from and written back to.
        /// </summary>
        [NonSerialized]
        protected Func<ICollection<TLineImplementation>> _entitySetAccessor;
        /// <summary>
        /// The owner that becomes the Parent of each added or replacing line.
        /// </summary>
        protected readonly ILineCollection<TLine, TSAPILine, TLineImplementation> _parent;

        /// <summary>
        /// Stays null until Lines is first read, unless a constructor supplies it. Methods that
        /// read _lines.Removed first iterate Lines, which loads it.
        /// </summary>
        protected EntityTrackingCollection<TLine, TSAPILine, TLineImplementation> _lines;

        internal ChangeList<IPersistable> _deleteChangeList = new ChangeList<IPersistable>();

        internal ChangeList<IPersistable> _insertChangeList = new ChangeList<IPersistable>();

        internal ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();

        public LineCollectionFacet()
        {
        }

        /// <summary>
        /// A null lines argument means lines load lazily. In that case SetupChangingEvent does
        /// nothing here, and Lines subscribes later.
        /// </summary>
        protected LineCollectionFacet(ILineCollection<TLine, TSAPILine, TLineImplementation> parent, 
            Func<ICollection<TLineImplementation>> entitySetAccessor, 
            Func<HashSet<string>> dirtyPropertyNamesAccessor, 
            EntityTrackingCollection<TLine, TSAPILine, TLineImplementation> lines)
        {
            _parent = parent;
            _lines = lines;
            InjectFuncDelegates(entitySetAccessor, dirtyPropertyNamesAccessor);
            SetupChangingEvent();
        } 

        public LineCollectionFacet(ILineCollection<TLine, TSAPILine, TLineImplementation> parent,
                                   Func<ICollection<TLineImplementation>> entitySetAccessor,
                                   Func<HashSet<string>> dirtyPropertyNamesAccessor)
            : this(parent, entitySetAccessor, dirtyPropertyNamesAccessor, null)
        {
        }

        public LineCollectionFacet(
            LineCollectionFacet<TLine, TSAPILine, TLineImplementation> other,
            ILineCollection<TLine, TSAPILine, TLineImplementation> parent,
            Func<ICollection<TLineImplementation>> entitySetAccessor,
            Func<HashSet<string>> dirtyPropertyNames)
        {
            // This reads the other facet's Lines property, which loads its lines first. The other
            // facet therefore needs working delegates.
            if (other.Lines != null)
            {
                // The clone, not the shared collection, is subscribed below, so changes to it
                // update this facet's parent.
                _lines = other._lines.Clone();
            }
            _parent = parent;
            InjectFuncDelegates(entitySetAccessor, dirtyPropertyNames);
            SetupChangingEvent();
        }

        /// <summary>
        /// Public so delegates can be restored after deserialization or after the parameterless
        /// constructor.
        /// </summary>
        public void InjectFuncDelegates(
            Func<ICollection<TLineImplementation>> entitySetAccessor,
            Func<HashSet<string>> dirtyPropertyNames)
        {
            _entitySetAccessor = entitySetAccessor;
            _dirtyPropertyAccessor = dirtyPropertyNames;
        }

        internal ChangeList<IPersistable> InsertChangeList
        {
            get { return _insertChangeList; }
        }

        internal ChangeList<IPersistable> UpdateChangeList
        {
            get { return _updateChangeList; }
        }

        internal ChangeList<IPersistable> DeleteChangeList
        {
            get { return _deleteChangeList; }
        }


        public ILineCollection<TLine, TSAPILine, TLineImplementation> Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// The parent and delegates are shared, and only loaded lines are cloned. An unloaded
        /// source gives an unloaded clone that loads from the same entity set.
        /// </summary>
        public LineCollectionFacet<TLine, TSAPILine, TLineImplementation> Clone()
        {
            return new LineCollectionFacet<TLine, TSAPILine, TLineImplementation>(
                    _parent,
                    _entitySetAccessor,
                    _dirtyPropertyAccessor,
                    _lines == null ? null : _lines.Clone()
                );
        }

        public EntityTrackingCollection<TLine, TSAPILine, TLineImplementation> Lines
        {
            get
            {
                if (_lines == null)
                {
                    // Ordered lines are sorted by LineNumber, so lines numbered 2, 0, 1 load as 0,
                    // 1, 2. If any line is ordered, unordered entities are left out.
                    var lines = _entitySetAccessor().OfType<IOrderedLine>().OrderBy(x => x.LineNumber).Cast<TLine>();

                    // The whole entity set is used, in its own order, only when no entity
                    // implements IOrderedLine.
                    _lines = lines.Any() ? new EntityTrackingCollection<TLine, TSAPILine, TLineImplementation>(lines)
                                         : new EntityTrackingCollection<TLine, TSAPILine, TLineImplementation>(_entitySetAccessor());

                    // The collection is subscribed before subclasses add subtotal lines to it.
                    SetupChangingEvent();
                    InitialiseSubTotalLines();
                }
                return _lines;
            }
        }

        /// <summary>
        /// Re-attaches the Changing handler when lines were loaded. The delegates still have to be
        /// injected separately.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            SetupChangingEvent();
        }

        /// <summary>
        /// Each call adds one more subscription, so it runs once per collection instance: in a
        /// constructor, in Lines, or after deserialization.
        /// </summary>
        private void SetupChangingEvent()
        {
            if (_lines != null)
                _lines.Changing += LinesChangingInternal;
        }

        IEntityTrackingCollection ILineCollection.Lines
        {
            get { return Lines; }
        }

        /// <summary>
        /// Every change marks the parent's Lines property dirty, using a name taken from an
        /// expression. Delete clears the removed line's Parent. Replace sets only the replacing
        /// line's Parent and leaves the old item's as it was.
        /// </summary>
        protected virtual void LinesChangingInternal(object sender, ListChangeEventArgs<TLine> e)
        {
            _dirtyPropertyAccessor().Add(ObjectDescriber.GetName<ILineCollection, IEntityTrackingCollection>(a => a.Lines));

            switch (e.ChangeType)
            {
                case ListChangeType.Add:
                    ((ILine)e.OriginalItem).Parent = Parent;
                    break;
                case ListChangeType.Delete:
                    ((ILine)e.OriginalItem).Parent = null;
                    break;
                case ListChangeType.Replace:
                    ((ILine)e.ReplacementItem).Parent = Parent;
                    break;
            }
        }

        public IEnumerable<IPersistable> GetListForAttach()
        {
            return GetListForAttach(null);
        }

        /// <summary>
        /// Passing null starts from an empty list, which is what the parameterless overload does.
        /// Then persisted lines and removed lines are added. New lines are left out because they
        /// are not stored yet. Each item is expanded through its own GetListForAttach.
        /// </summary>
        public IEnumerable<IPersistable> GetListForAttach(params IPersistable[] originalList)
        {
            var attachValue = originalList == null ? new List<IPersistable>() : new List<IPersistable>(originalList);
            attachValue.AddRange(Lines.Where(l => !l.IsNew).Cast<IPersistable>());
            attachValue.AddRange(Lines.Removed.Cast<IPersistable>());

            var persistables = new List<IPersistable>();

            foreach (var persistable in attachValue)
            {
                persistables.AddRange(persistable.GetListForAttach());
            }

            return persistables;
        }

        /// <summary>
        /// New lines contribute only their insert items. Existing lines contribute both inserts and
        /// deletes from their update lists. Removed lines contribute their delete change lists.
        /// </summary>
        public IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var itemsToAttach = new List<IPersistable>();
            var itemsToDelete = new List<IPersistable>();

            foreach (var line in Lines)
            {
                if (line.IsNew)
                {
                    var changeList = ((IPersistable)line).GetChangeListForInsert();
                    itemsToAttach.AddRange(changeList.ItemsToInsert);
                }
                else
                {
                    var changeList = ((IPersistable)line).GetChangeListForUpdate();
                    itemsToAttach.AddRange(changeList.ItemsToInsert);
                    itemsToDelete.AddRange(changeList.ItemsToDelete);
                }
            }

            foreach (var removedLine in _lines.Removed)
            {
                var changeList = ((IPersistable)removedLine).GetChangeListForDelete();
                itemsToAttach.AddRange(changeList.ItemsToInsert);
                itemsToDelete.AddRange(changeList.ItemsToDelete);
            }

            return new ChangeList<IPersistable>(itemsToAttach, itemsToDelete);
        }

        public IChangeList<IPersistable> GetChangeListForDelete()
        {
            var itemsToAttach = new List<IPersistable>();
            // _parent must implement IPersistable or this cast throws. It is listed for deletion
            // ahead of the items from each persisted or removed line.
            var itemsToDelete = new List<IPersistable> {(IPersistable) _parent};

            var lines = new List<IPersistable>();
            lines.AddRange(Lines.Where(l => !l.IsNew).Cast<IPersistable>());
            lines.AddRange(Lines.Removed.Cast<IPersistable>());

            foreach (var item in lines)
            {
                var changeList = item.GetChangeListForDelete();
                itemsToAttach.AddRange(changeList.ItemsToInsert);
                itemsToDelete.AddRange(changeList.ItemsToDelete);
            }

            return new ChangeList<IPersistable>(itemsToAttach, itemsToDelete);
        }

        /// <summary>
        /// Hook to allow the sub-classes to add sub-total lines to the start of the _lines EntityTrackingCollection
        /// </summary>
        protected virtual void InitialiseSubTotalLines()
        {
        }

        /// <summary>
        /// Prepares each element of the collection to be used in an update
        /// </summary>
        public virtual void PrepareForUpdate()
        {
            // Parents that carry an occurrence date first copy it onto their lines' tax
            // transactions.
            if (Parent is IOccurredEvent)
            {
                // Updates any lines that reference caches
                UpdateLineCache();
            }

            var list = _entitySetAccessor().ToList();
            var entitySet = _entitySetAccessor();
            // Ordered lines are numbered 0, 1, 2 in collection order, and other lines use no
            // number. For example, ordered, unordered, ordered become 0, none, 1.
            int lineNumber = 0;
            foreach (var item in Lines)
            {
                var orderedLine = item as IOrderedLine;
                if (orderedLine != null)
                {
                    orderedLine.LineNumber = lineNumber++;
                }
                entitySet.Add((TLineImplementation)item);
                ((IPersistable)item).PrepareForUpdate();
            }

            // A removed line is taken out of the entity set only if it is there, so lines that
            // were never stored are simply skipped.
            foreach (var removedLine in _lines.Removed)
            {
                if (entitySet.Contains((TLineImplementation)removedLine))
                    entitySet.Remove((TLineImplementation)removedLine);
            }
        }


        /// <summary>
        /// Prepares the collection to be inserted into a company file
        /// </summary>
        public virtual void PrepareForInsert()
        {
            if (Parent is IOccurredEvent)
            {
                // Updates any lines that reference caches
                UpdateLineCache();
            }

            // Unlike PrepareForUpdate, this has no removal pass for removed lines.
            var entitySet = _entitySetAccessor();
            int lineNumber = 0;
            foreach (var item in Lines)
            {
                var orderedLine = item as IOrderedLine;
                if (orderedLine != null)
                {
                    orderedLine.LineNumber = lineNumber++;
                }
                entitySet.Add((TLineImplementation)item);
                ((IPersistable)item).PrepareForInsert();
            }           
        }

        /// <summary>
        /// Sets Date to the parent's DateOccurred on each non-null tax transaction of a taxable
        /// line. The cast throws if a transaction is not a TaxTransaction.
        /// </summary>
        private void UpdateLineCache()
        {
            Lines.OfType<ITaxableLine>().Where(l => l.TaxTransaction != null).Select(l => l.TaxTransaction)
                .Cast<TaxTransaction>().ForEach(t => t.Date = ((IOccurredEvent) Parent).DateOccurred);
        }
    }
}

/*
 * Exposes the payroll categories linked to a reportable payment summary field as an editable list
 * and keeps the field's map rows in step with it. The map rows live in a set on the parent field,
 * and the list is a tracking collection built lazily from them. GetChangeListForUpdate turns the
 * list's added and removed categories into map inserts and deletes, and PrepareForInsert creates
 * maps for listed categories that have none. A map matches a category when both its id and its
 * integer type are equal.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    internal class ReportablePaymentSummaryFieldPayrollCategoryReferences<T, TInterface, TEnum> : IReportablePaymentSummaryFieldPayrollCategoryReferences<TInterface, TEnum>
        where T : class, TInterface, ICloneable<T>, new()
        where TInterface : IPayrollCategoryRef<TEnum>
        where TEnum : IConvertible
    {
        /// <summary>
        /// Stays null until TrackingLines first reads the map set or Copy clones another list.
        /// </summary>
        private IEntityTrackingCollection<TInterface> _lines;
        /// <summary>
        /// Owns the map set; every property that touches the maps goes through it, so it must be
        /// set before use.
        /// </summary>
        private ReportablePaymentSummaryField _parentReportablePaymentSummaryField;

        public ReportablePaymentSummaryFieldPayrollCategoryReferences(ReportablePaymentSummaryField reportablePaymentSummaryField)
        {
            SetParentReportablePaymentSummaryField(reportablePaymentSummaryField);
        }

        public ReportablePaymentSummaryFieldPayrollCategoryReferences( ReportablePaymentSummaryFieldPayrollCategoryReferences<T, TInterface, TEnum> other )
        {
            Copy(other);
        }

        public void SetParentReportablePaymentSummaryField(ReportablePaymentSummaryField parentReportablePaymentSummaryField)
        {
            _parentReportablePaymentSummaryField = parentReportablePaymentSummaryField;
        }

        private void Copy(ReportablePaymentSummaryFieldPayrollCategoryReferences<T, TInterface, TEnum> other)
        {
            // The copy shares the same parent, so assigning the set below also replaces the
            // collection the source reads. The ToList snapshot is what keeps the source maps
            // available for cloning.
            _parentReportablePaymentSummaryField = other._parentReportablePaymentSummaryField;

            // Reading TrackingLines first builds the source's list if it was never read.
            _lines = other.TrackingLines.Clone();
            var sourceMaps = other.ReportablePaymentSummaryFieldPayrollCategoryMapSet.ToList();
            ReportablePaymentSummaryFieldPayrollCategoryMapSet = new NotifyingHashSet<ReportablePaymentSummaryFieldPayrollCategoryMap>();
            foreach( ReportablePaymentSummaryFieldPayrollCategoryMap m in sourceMaps )
            {
                ReportablePaymentSummaryFieldPayrollCategoryMapSet.Add((ReportablePaymentSummaryFieldPayrollCategoryMap)m.Clone());
            }
        }

        public IReportablePaymentSummaryFieldPayrollCategoryReferences<TInterface,TEnum> Clone()
        {
            return new ReportablePaymentSummaryFieldPayrollCategoryReferences<T,TInterface,TEnum>(this);
        }

        /// <summary>
        /// Not stored here: it reads and writes the parent field's map collection, so a null parent
        /// throws NullReferenceException.
        /// </summary>
        protected virtual ICollection<ReportablePaymentSummaryFieldPayrollCategoryMap> ReportablePaymentSummaryFieldPayrollCategoryMapSet
        {
            get { return _parentReportablePaymentSummaryField.ReportablePaymentSummaryFieldPayrollCategoryMap; }
            set { _parentReportablePaymentSummaryField.ReportablePaymentSummaryFieldPayrollCategoryMap = value; }
        }

        public IList<TInterface> PayrollCategoriesList
        {
            // Returns the tracking collection itself, not a copy, so edits go into the collection
            // whose Added and Removed lists GetChangeListForUpdate reads.
            get { return TrackingLines; }
        }

        private IEntityTrackingCollection<TInterface> TrackingLines
        {
            get
            {
                if (_lines == null)
                {
                    // Each map becomes a new T that carries its id and type. Unboxing through
                    // object throws InvalidCastException unless the boxed value is of TEnum's type
                    // or, for an enum, its underlying type.
                    var listDtos = from e in ReportablePaymentSummaryFieldPayrollCategoryMapSet
                                   select new T { PayrollCategoryId = e.PayrollCategoryId, PayrollCategoryTypeEnum = (TEnum)(object)e.PayrollCategoryType };

                    _lines = new EntityTrackingCollection<TInterface, T, T>(listDtos.Cast<TInterface>());
                }
                return _lines;
            }
        }

        /// <summary>
        /// Only existing map rows are collected; a category without a map is attached only after
        /// PrepareForInsert or GetChangeListForUpdate creates one.
        /// </summary>
        public IEnumerable<IPersistable> GetListForAttach()
        {
            var list = new List<IPersistable>();
            foreach (var currentLine in ReportablePaymentSummaryFieldPayrollCategoryMapSet)
            {
                list.AddRange(currentLine.GetListForAttach());
            }
            return list;
        }

        public IChangeList<IPersistable> GetChangeListForDelete()
        {
            var added = new List<IPersistable>();
            var removed = new List<IPersistable>();
            foreach (var currentLine in ReportablePaymentSummaryFieldPayrollCategoryMapSet)
            {
                var changes = currentLine.GetChangeListForDelete();
                added.AddRange(changes.ItemsToInsert);
                removed.AddRange(changes.ItemsToDelete);
            }
            return new ChangeList<IPersistable>(added, removed);
        }

        public void PrepareForUpdate()
        {
            // Only existing maps are prepared; additions to and removals from the list are applied
            // by GetChangeListForUpdate.
            foreach (var currentLine in ReportablePaymentSummaryFieldPayrollCategoryMapSet)
            {
                currentLine.PrepareForUpdate();
            }
        }

        /// <summary>
        /// Adds a map row for every listed category that has none yet.
        /// </summary>
        public void PrepareForInsert()
        {
            foreach (var category in PayrollCategoriesList)
            {
                // Example: if the list holds (5,1) and (8,1) and only (5,1) has a map, one map is
                // added for (8,1), and then both maps are prepared below.
                if (FindMap(category) == null)
                {
                    AddMap(category);
                }
            }
            foreach (var currentLine in ReportablePaymentSummaryFieldPayrollCategoryMapSet)
            {
                currentLine.PrepareForInsert();
            }
        }

        /// <summary>
        /// Inserts map rows for the categories added to the list and deletes those of the
        /// categories removed from it.
        /// </summary>
        public IChangeList<IPersistable> GetChangeListForUpdate()
        {
            IChangeList<IPersistable> changes = new ChangeList<IPersistable>();
            // Removals run first. A removed category without a map is skipped, and a found map
            // leaves the parent's set before its delete changes are merged.
            foreach (var category in TrackingLines.Removed)
            {
                var map = FindMap(category);
                if (map == null)
                    continue;
                ReportablePaymentSummaryFieldPayrollCategoryMapSet.Remove(map);
                changes = changes.MergeWith(map.GetChangeListForDelete());
            }
            foreach (var category in TrackingLines.Added)
            {
                // Skipping categories that already have a map keeps a category from getting a
                // second map row.
                if (FindMap(category) != null)
                    continue;
                var map = AddMap(category);
                map.PrepareForInsert();
                changes = changes.MergeWith(map.GetChangeListForInsert());
            }
            return changes;
        }

        private ReportablePaymentSummaryFieldPayrollCategoryMap FindMap(TInterface category)
        {
            // Returns the first match or null; id 5 with type 1 does not match a map that holds id
            // 5 with type 2.
            return ReportablePaymentSummaryFieldPayrollCategoryMapSet.FirstOrDefault(m =>
                m.PayrollCategoryId == category.PayrollCategoryId && m.PayrollCategoryType == category.PayrollCategoryTypeEnumAsInt);
        }

        private ReportablePaymentSummaryFieldPayrollCategoryMap AddMap(TInterface category)
        {
            // The map goes straight into the parent's set, and callers prepare it for insert.
            var map = new ReportablePaymentSummaryFieldPayrollCategoryMap(category.PayrollCategoryId, category.PayrollCategoryTypeEnumAsInt);
            ReportablePaymentSummaryFieldPayrollCategoryMapSet.Add(map);
            return map;
        }
    }
}

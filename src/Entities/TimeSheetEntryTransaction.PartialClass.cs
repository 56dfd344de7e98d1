/*
 * Keeps a timesheet entry transaction's lines in a change-tracking collection layered over the
 * mapped line set, and turns that collection into persistence work. Callers edit lines through
 * Lines, which is the tracking collection that TrackingLines builds from the mapped set the first
 * time it is read. PrepareForInsert and PrepareForUpdate copy the tracked lines back into the
 * mapped set. The change-list and attach methods walk the kept lines and the lines in Removed,
 * collect each child's own results, and combine them with the base class result. Copy and Clone
 * duplicate an entity together with a clone of its tracking collection.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using Utilities;

#nullable enable

    public partial class TimeSheetEntryTransaction
    {
        /// <summary>
        /// Backing field for TrackingLines; stays null until TrackingLines is first read, unless
        /// Copy has already assigned a cloned collection.
        /// </summary>
        private EntityTrackingCollection<
            ITimeSheetEntryTransactionLine,
            ISAPITimeSheetEntryTransactionLine,
            TimeSheetEntryTransactionLine> _lines;

        /// <summary>
        /// Built once from the mapped TimeSheetEntryTransactionLine collection, which is read
        /// through its getter and so may trigger lazy loading; every later read returns the same
        /// instance instead of re-reading the mapped set.
        /// </summary>
        private EntityTrackingCollection<
            ITimeSheetEntryTransactionLine,
            ISAPITimeSheetEntryTransactionLine,
            TimeSheetEntryTransactionLine> TrackingLines
        {
            get
            {
                if (this._lines == null)
                {
                    this._lines = new EntityTrackingCollection<
                        ITimeSheetEntryTransactionLine,
                        ISAPITimeSheetEntryTransactionLine,
                        TimeSheetEntryTransactionLine>(
                        this.TimeSheetEntryTransactionLine.Cast<ITimeSheetEntryTransactionLine>());
                }

                return this._lines;
            }
        }

        /// <summary>
        /// Hands out the tracking collection itself, so adds and removes made by callers are
        /// recorded by it.
        /// </summary>
        public IList<ITimeSheetEntryTransactionLine> Lines => this.TrackingLines;

        public override int Id => RecordID;

        /// <summary>
        /// Chains to the parameterless constructor first, so the mapped line set and the
        /// PropertyChanged hook exist before any values are copied.
        /// </summary>
        protected TimeSheetEntryTransaction(TimeSheetEntryTransaction source) : this()
        {
            this.Copy(source);
        }

        /// <summary>
        /// Reading other.TrackingLines builds the source's tracking collection if it has not been
        /// built yet; the clone replaces this entity's own collection.
        /// </summary>
        protected void Copy(TimeSheetEntryTransaction other)
        {
            this.CopyEntity(other);
            this._lines = other.TrackingLines.Clone();
        }

        public ISAPITimeSheetEntryTransaction Clone()
        {
            return new TimeSheetEntryTransaction(this);
        }

        /// <summary>
        /// Runs the base preparation first, then puts each tracked line into the mapped set and
        /// prepares it; the casts throw InvalidCastException for any Lines entry that is not a
        /// TimeSheetEntryTransactionLine.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            foreach (var item in this.Lines)
            {
                this.TimeSheetEntryTransactionLine.Add((TimeSheetEntryTransactionLine)item);
                ((TimeSheetEntryTransactionLine)item).PrepareForInsert();
            }
        }

        /// <summary>
        /// New lines are left out and removed lines are kept in. Each selected line adds its own
        /// GetListForAttach result rather than itself. For example, with two stored lines, one new
        /// line and one removed line, three children contribute, after the base list.
        /// </summary>
        public override IEnumerable<BusinessLayer.API.Core.IPersistable> GetListForAttach()
        {
            var localList = new List<BusinessLayer.API.Core.IPersistable>();

            localList.AddRange(this.Lines.Where(l => !l.IsNew).Cast<BusinessLayer.API.Core.IPersistable>());
            localList.AddRange(this.TrackingLines.Removed.Cast<BusinessLayer.API.Core.IPersistable>());

            var children = new List<BusinessLayer.API.Core.IPersistable>();

            foreach (var item in localList)
            {
                children.AddRange(item.GetListForAttach());
            }

            return base.GetListForAttach().Concat(children);
        }

        public override BusinessLayer.API.Core.IChangeList<BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
        {
            var localInsert = new List<BusinessLayer.API.Core.IPersistable>();
            // The delete list starts with this entity, and each child's delete items are appended
            // after it.
            var localDelete = new List<BusinessLayer.API.Core.IPersistable> { this };

            foreach (var item in this.TrackingLines)
            {
                // Lines still flagged as new are skipped here, while every removed line below adds
                // its delete change list.
                if (!item.IsNew)
                {
                    var changeList = ((BusinessLayer.API.Core.IPersistable)item).GetChangeListForDelete();
                    localInsert.AddRange(changeList.ItemsToInsert);
                    localDelete.AddRange(changeList.ItemsToDelete);
                }
            }

            foreach (var item in this.TrackingLines.Removed)
            {
                var changeList = ((BusinessLayer.API.Core.IPersistable)item).GetChangeListForDelete();
                localInsert.AddRange(changeList.ItemsToInsert);
                localDelete.AddRange(changeList.ItemsToDelete);
            }

            var childrenChangeList =
                new BusinessLayer.Core.ChangeList<BusinessLayer.API.Core.IPersistable>(localInsert, localDelete);

            // Child inserts and deletes are merged with the base delete change list.
            return childrenChangeList.MergeWith(base.GetChangeListForDelete());
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            // Each current line is added to the mapped set and prepared, even when it is already
            // there.
            foreach (var item in this.Lines)
            {
                this.TimeSheetEntryTransactionLine.Add((TimeSheetEntryTransactionLine)item);
                ((BusinessLayer.API.Core.IPersistable)item).PrepareForUpdate();
            }

            foreach (var item in this.TrackingLines.Removed)
            {
                // The Contains check means Remove is only called for removed lines that are still
                // in the mapped set.
                if (this.TimeSheetEntryTransactionLine.Contains((TimeSheetEntryTransactionLine)item))
                {
                    this.TimeSheetEntryTransactionLine.Remove((TimeSheetEntryTransactionLine)item);
                }
            }
        }

        public override BusinessLayer.API.Core.IChangeList<BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
        {
            var localInsert = new List<BusinessLayer.API.Core.IPersistable>();
            var localDelete = new List<BusinessLayer.API.Core.IPersistable>();

            // Walks the backing field directly. New lines give insert lists, stored lines give
            // update lists, and removed lines give delete lists.
            foreach (var item in this._lines)
            {
                if (item.IsNew)
                {
                    var changeList = ((BusinessLayer.API.Core.IPersistable)item).GetChangeListForInsert();
                    // Only the insert items of a new line's insert change list are taken.
                    localInsert.AddRange(changeList.ItemsToInsert);
                }
                else
                {
                    var changeList = ((BusinessLayer.API.Core.IPersistable)item).GetChangeListForUpdate();
                    localInsert.AddRange(changeList.ItemsToInsert);
                    localDelete.AddRange(changeList.ItemsToDelete);
                }
            }

            foreach (var item in this._lines.Removed)
            {
                var changeList = ((BusinessLayer.API.Core.IPersistable)item).GetChangeListForDelete();
                localInsert.AddRange(changeList.ItemsToInsert);
                localDelete.AddRange(changeList.ItemsToDelete);
            }

            var childrenChangeList =
                new BusinessLayer.Core.ChangeList<BusinessLayer.API.Core.IPersistable>(localInsert, localDelete);

            // Child changes are merged with the base update change list.
            return childrenChangeList.MergeWith(base.GetChangeListForUpdate());
        }
    }

}

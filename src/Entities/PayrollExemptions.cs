/*
 * Presents a payroll category's exemption map rows as an editable list of typed lines and turns
 * edits to that list back into persistence work. The list is built lazily from the parent
 * category's map collection and then records added and removed lines. PrepareForInsert and
 * GetChangeListForUpdate read those changes. The attach, delete and update-preparation methods
 * read the parent's map rows directly. Without a parent, every read of the map rows sees an empty
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	internal class PayrollExemptions<T, TInterface, TEnum> : IPayrollExemptions<TInterface, TEnum>, ICloneable<IPayrollExemptions<TInterface, TEnum>>
		where T : class, TInterface, ICloneable<T>, new()
		where TInterface : IPayrollCategoryRef<TEnum>
		where TEnum : IConvertible
	{
		/// <summary>
		/// Built on first read of TrackingLines and cached from then on. Null means no caller has
		/// read the list yet.
		/// </summary>
		private IEntityTrackingCollection<TInterface> _lines;

		/// <summary>
		/// The category whose ExemptPayrollCategoryMap collection holds the stored map rows.
		/// </summary>
		private PayrollCategory _parentPayrollCategory;

		public PayrollExemptions(PayrollCategory parentPayrollCategory)
		{
			SetParentPayrollCategory(parentPayrollCategory);
		}

		public PayrollExemptions(PayrollExemptions<T, TInterface, TEnum> other)
		{
			Copy(other);
		}

		public void SetParentPayrollCategory(PayrollCategory parentPayrollCategory)
		{
			_parentPayrollCategory = parentPayrollCategory;
		}

		private void Copy(PayrollExemptions<T, TInterface, TEnum> other)
		{
			// The parent is assigned first because the ExemptPayrollCategoryMapSet setter writes
			// through to it. Without a parent there are no map rows to copy.
			_parentPayrollCategory = other._parentPayrollCategory;
			// Reading other.TrackingLines builds the source's list if it has not been built yet.
			_lines = ((ICloneable<IEntityTrackingCollection<TInterface>>)other.TrackingLines).Clone();
			if (_parentPayrollCategory != null)
			{
				// The source rows are listed before the parent's collection is replaced by a fresh
				// set, then each row is cloned into that set.
				List<ExemptPayrollCategoryMap> sourceMaps = other.ExemptPayrollCategoryMapSet.ToList();
				ExemptPayrollCategoryMapSet = new NotifyingHashSet<ExemptPayrollCategoryMap>();
				foreach (ExemptPayrollCategoryMap item in sourceMaps)
				{
					ExemptPayrollCategoryMapSet.Add((ExemptPayrollCategoryMap)(object)item.Clone());
				}
			}
		}

		public IPayrollExemptions<TInterface, TEnum> Clone()
		{
			return new PayrollExemptions<T, TInterface, TEnum>(this);
		}

		protected virtual ICollection<ExemptPayrollCategoryMap> ExemptPayrollCategoryMapSet
		{
			get
			{
				// Each read without a parent returns a new empty set, so anything added to it is
				// not kept.
				if (_parentPayrollCategory == null)
				{
					return new NotifyingHashSet<ExemptPayrollCategoryMap>();
				}
				return _parentPayrollCategory.ExemptPayrollCategoryMap;
			}
			set
			{
				// Needs a parent, or it throws a NullReferenceException; Copy only calls it when a
				// parent is set.
				_parentPayrollCategory.ExemptPayrollCategoryMap = value;
			}
		}

		public IList<TInterface> Exemptions => TrackingLines;

		private IEntityTrackingCollection<TInterface> TrackingLines
		{
			get
			{
				if (object.Equals(_lines, null))
				{
					// Each map row becomes a new T carrying its id and type. The lines present now
					// are the baseline against which Added and Removed are later reported.
					IEnumerable<T> items = from e in ExemptPayrollCategoryMapSet
						select new T
						{
							PayrollCategoryId = e.ExemptPayrollCategoryId,
							PayrollCategoryTypeEnum = (TEnum)(object)e.ExemptPayrollCategoryType
						};
					_lines = new EntityTrackingCollection<TInterface, T, T>(items.Cast<TInterface>());
				}
				return _lines;
			}
		}

		public IEnumerable<IPersistable> GetListForAttach()
		{
			List<IPersistable> attachList = new List<IPersistable>();
			// Gathers every map row's attach list into one list. The result is empty when there is
			// no parent.
			foreach (ExemptPayrollCategoryMap exemptPayrollCategoryMap in ExemptPayrollCategoryMapSet)
			{
				attachList.AddRange(exemptPayrollCategoryMap.GetListForAttach());
			}
			return attachList;
		}

		public IChangeList<IPersistable> GetChangeListForDelete()
		{
			List<IPersistable> list = new List<IPersistable>();
			List<IPersistable> list2 = new List<IPersistable>();
			// Works from the map rows, not the line list, merging each row's inserts and deletes
			// into one change list.
			foreach (ExemptPayrollCategoryMap exemptPayrollCategoryMap in ExemptPayrollCategoryMapSet)
			{
				IChangeList<IPersistable> changeListForDelete = exemptPayrollCategoryMap.GetChangeListForDelete();
				list.AddRange(changeListForDelete.ItemsToInsert);
				list2.AddRange(changeListForDelete.ItemsToDelete);
			}
			return new ChangeList<IPersistable>(list, list2);
		}

		/// <summary>
		/// Each line added since the list was built becomes a map row attached to the parent and
		/// prepared with it. A list never read has no added lines.
		/// </summary>
		public void PrepareForInsert()
		{
			if (object.Equals(_lines, null))
			{
				return;
			}
			foreach (TInterface addedLine in _lines.Added)
			{
				var newMap = new ExemptPayrollCategoryMap(addedLine.PayrollCategoryId, addedLine.PayrollCategoryTypeEnumAsInt);
				// Without a parent, the row lands in a throwaway set, though it is still prepared.
				ExemptPayrollCategoryMapSet.Add(newMap);
				newMap.PrepareForInsert();
			}
		}

		/// <summary>
		/// Added lines become new map rows linked to the parent by id; the map rows of removed lines
		/// are deleted. A list never read has no changes.
		/// </summary>
		public IChangeList<IPersistable> GetChangeListForUpdate()
		{
			var itemsToInsert = new List<IPersistable>();
			var itemsToDelete = new List<IPersistable>();
			if (!object.Equals(_lines, null))
			{
				foreach (TInterface addedLine in _lines.Added)
				{
					var newMap = new ExemptPayrollCategoryMap(addedLine.PayrollCategoryId, addedLine.PayrollCategoryTypeEnumAsInt);
					// Dereferences the parent, so a parent is needed whenever a line was added.
					// The new row is only returned for insertion and is not put into the set.
					newMap.SourcePayrollCategoryId = _parentPayrollCategory.RecordID;
					itemsToInsert.AddRange(newMap.GetChangeListForInsert().ItemsToInsert);
				}
				foreach (TInterface removedLine in _lines.Removed)
				{
					// Matches on both id and type as int, and every matching row is deleted. For
					// example, removing line (7, 2) deletes all rows with id 7 and type 2.
					foreach (ExemptPayrollCategoryMap map in ExemptPayrollCategoryMapSet.Where(m =>
						m.ExemptPayrollCategoryId == removedLine.PayrollCategoryId
						&& m.ExemptPayrollCategoryType == removedLine.PayrollCategoryTypeEnumAsInt))
					{
						itemsToDelete.AddRange(map.GetChangeListForDelete().ItemsToDelete);
					}
				}
			}
			return new ChangeList<IPersistable>(itemsToInsert, itemsToDelete);
		}

		public void PrepareForUpdate()
		{
			// Has no effect when there is no parent, since the set is then empty.
			foreach (ExemptPayrollCategoryMap exemptPayrollCategoryMap in ExemptPayrollCategoryMapSet)
			{
				exemptPayrollCategoryMap.PrepareForUpdate();
			}
		}
	}
}

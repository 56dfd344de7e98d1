/*
 * A general-accounting business event template that keeps its lines in two collections: the
 * mapped, notifying set BusinessEventLineTemplate that the persistence layer loads and saves, and
 * the working list Lines, which also records removed lines. OnLoaded fills Lines from the mapped
 * set, ordered by LineNumber. PrepareForInsert and PrepareForUpdate copy Lines back into the
 * mapped set, and the update path also takes out the removed lines. GetListForAttach,
 * GetChangeListForUpdate and GetChangeListForDelete walk both the current lines and the Removed
 * list to gather the entities to attach, insert and delete.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using BrightSword;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class GeneralAccountingEventTemplate : BusinessEventTemplate,
		ISAPIGeneralAccountingEventTemplate,
		IGeneralAccountingEventTemplate
	{
		#region Ctor

		public GeneralAccountingEventTemplate() : base()
		{
			// The set is given the attach and detach callbacks below, which set or clear each
			// line's BusinessEventTemplate back-reference.
			_BusinessEventLineTemplate = new NotifyingHashSet<GeneralAccountingEventLineTemplate>(
				this,
				attach_BusinessEventLineTemplate,
				detach_BusinessEventLineTemplate);

			// Stores the GeneralAccounting template type, the same value exposed as
			// GeneralAccountingEventTemplate_TypeId.
			_Type = (int) BusinessEventTemplateType.GeneralAccounting;
		}
		/// <summary>
		/// Chains to the parameterless constructor first, so the mapped set and type value are in
		/// place before the loader services are stored.
		/// </summary>
		public GeneralAccountingEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Columns

		private bool _IsCollected;

		[Mapped]
		[Column("IsCollected")]
		public bool IsCollected
		{
			get { return _IsCollected; }
			set
			{
				// Only a real change raises the notifications and forces change detection, so
				// setting the same value again is silent.
				if (_IsCollected != value)
				{
					SendPropertyChanging(); 
					_IsCollected = value;
					SendPropertyChanged("IsCollected");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Relationships

		private ICollection<GeneralAccountingEventLineTemplate> _BusinessEventLineTemplate;

		[Mapped] 
		public ICollection<GeneralAccountingEventLineTemplate> BusinessEventLineTemplate
		{
			get
			{ 
				// Both services are skipped when null, for example on an object built with the
				// parameterless constructor, and the field is then returned as it stands.
				_LazyLoader?.Load(this, "BusinessEventLineTemplate");
				_LoadInvoker?.Invoke(_BusinessEventLineTemplate);
				return _BusinessEventLineTemplate; 
			}
			set 
			{
				// The whole collection is replaced; only a NotifyingHashSet gets this entity's
				// services injected, and any other ICollection is stored as it is.
				_BusinessEventLineTemplate = value;
				(value as NotifyingHashSet<GeneralAccountingEventLineTemplate>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_BusinessEventLineTemplate(GeneralAccountingEventLineTemplate entity)
		{
			SendPropertyChanging();
			entity.BusinessEventTemplate = this;
		}
		private void detach_BusinessEventLineTemplate(GeneralAccountingEventLineTemplate entity)
		{
			SendPropertyChanging();
			entity.BusinessEventTemplate = null;
		}

		#endregion

		#region Work fields
		
		/// <summary>
		/// Created lazily by Lines or replaced in OnLoaded; TrackingLines returns the field
		/// directly, so it is null until one of those has run.
		/// </summary>
		private EntityTrackingCollection<IGeneralAccountingEventLineTemplate, ISAPIGeneralAccountingEventLineTemplate,
				GeneralAccountingEventLineTemplate> _lines;

		public IList<IGeneralAccountingEventLineTemplate> Lines
		{
			get
			{
				if (Equals(_lines, null))
					_lines = new EntityTrackingCollection<
								IGeneralAccountingEventLineTemplate, ISAPIGeneralAccountingEventLineTemplate,
									GeneralAccountingEventLineTemplate>();
				return _lines;
			}
		}

		public EntityTrackingCollection<IGeneralAccountingEventLineTemplate, ISAPIGeneralAccountingEventLineTemplate,
			GeneralAccountingEventLineTemplate> TrackingLines => _lines;

		#endregion

		#region ICloneable

		protected void Copy(GeneralAccountingEventTemplate other)
		{
			base.Copy(other);
			// Reads other._lines directly; if the source list was never created, the copy stays
			// null and Lines creates it on first access.
			this._lines = other._lines?.Clone();
		}
		/// <summary>
		/// Runs this() first, so the copy gets its own empty mapped set and type value; only the
		/// base fields and the working list come from the source.
		/// </summary>
		protected GeneralAccountingEventTemplate(GeneralAccountingEventTemplate other) : this()
		{
			this.Copy(other);
		}

		public ISAPIGeneralAccountingEventTemplate Clone()
		{
			return new GeneralAccountingEventTemplate(this);
		}

		#endregion

		#region IPersistable

		/// <summary>
		/// Each entry in Lines is cast to the concrete line type, so an entry of any other
		/// IGeneralAccountingEventLineTemplate type throws InvalidCastException.
		/// </summary>
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();

			foreach (var line in Lines)
				BusinessEventLineTemplate.Add((GeneralAccountingEventLineTemplate) line);
		}

		/// <summary>
		/// Rebuilds the working list from the mapped set, for example lines numbered 3, 1, 2 appear
		/// as 1, 2, 3; any earlier working list and its Removed record are dropped.
		/// </summary>
		public override void OnLoaded()
		{
			base.OnLoaded();
			_lines = new EntityTrackingCollection<
						IGeneralAccountingEventLineTemplate, ISAPIGeneralAccountingEventLineTemplate,
							GeneralAccountingEventLineTemplate>(BusinessEventLineTemplate.OrderBy(l => l.LineNumber).Cast<IGeneralAccountingEventLineTemplate>());
		}

		/// <summary>
		/// Reading Lines first makes sure _lines exists before _lines.Removed is read; new lines
		/// are left out and the result follows the base list.
		/// </summary>
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			var attachList = new List<IPersistable>();
			attachList.AddRange(Lines.Where(l => !l.IsNew).Cast<IPersistable>());
			attachList.AddRange(_lines.Removed.Cast<IPersistable>());

			return base.GetListForAttach().Concat(attachList);
		}

		/// <summary>
		/// Lines is read before TrackingLines, so the tracking collection exists; a removed line is
		/// taken out of the mapped set only if it is still there.
		/// </summary>
		public override void PrepareForUpdate()
		{
			foreach (var line in Lines)
			{
				BusinessEventLineTemplate.Add((GeneralAccountingEventLineTemplate) line);
				((IPersistable)line).PrepareForUpdate();
			}

			foreach (var line in TrackingLines.Removed)
			{
				if (BusinessEventLineTemplate.Contains((GeneralAccountingEventLineTemplate) line))
					BusinessEventLineTemplate.Remove((GeneralAccountingEventLineTemplate) line);
			}
		}

		/// <summary>
		/// New lines contribute their insert lists, existing lines their update inserts and
		/// deletes, and removed lines the lists from GetChangeListForDelete.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			List<IPersistable> insertChanges = new List<IPersistable>();
			List<IPersistable> deleteChanges = new List<IPersistable>();

			foreach (IGeneralAccountingEventLineTemplate line in _lines)
			{
				if (line.IsNew)
				{
					IChangeList<IPersistable> changes = (line as IPersistable).GetChangeListForInsert();
					insertChanges.AddRange(changes.ItemsToInsert);
				}
				else
				{
					IChangeList<IPersistable> changes = (line as IPersistable).GetChangeListForUpdate();
					insertChanges.AddRange(changes.ItemsToInsert);
					deleteChanges.AddRange(changes.ItemsToDelete);
				}
			}

			foreach (IGeneralAccountingEventLineTemplate removedLine in _lines.Removed)
			{
				IChangeList<IPersistable> changes = (removedLine as IPersistable).GetChangeListForDelete();
				insertChanges.AddRange(changes.ItemsToInsert);
				deleteChanges.AddRange(changes.ItemsToDelete);
			}
				
			return new ChangeList<IPersistable>(insertChanges, deleteChanges);
		}

		/// <summary>
		/// This template is the first item to delete; new lines are skipped, and the line changes
		/// are merged with the base delete list.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			List<IPersistable> insertChanges = new List<IPersistable>();
			List<IPersistable> deleteChanges = new List<IPersistable> { this };

			foreach (IGeneralAccountingEventLineTemplate line in _lines)
			{
				if (line.IsNew) continue;

				IChangeList<IPersistable> changes = (line as IPersistable).GetChangeListForDelete();
				insertChanges.AddRange(changes.ItemsToInsert);
				deleteChanges.AddRange(changes.ItemsToDelete);
			}

			foreach (IGeneralAccountingEventLineTemplate removedLine in _lines.Removed)
			{
				IChangeList<IPersistable> changes = (removedLine as IPersistable).GetChangeListForDelete();
				insertChanges.AddRange(changes.ItemsToInsert);
				deleteChanges.AddRange(changes.ItemsToDelete);
			}

			return base
				.GetChangeListForDelete()
				.MergeWith(new ChangeList<IPersistable>(insertChanges, deleteChanges));
		}

		#endregion

		#region Additional metadata

		[NonSerialized] public static int GeneralAccountingEventTemplate_TypeId = (int) BusinessEventTemplateType.GeneralAccounting;

		#endregion
	}
}

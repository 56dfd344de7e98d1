/*
 * Models a superannuation payment event: a BaseTransferEvent with type code 18 that owns a set of
 * PaySuperannuationEventLine records. Lines live in a NotifyingHashSet whose attach and detach
 * callbacks set or clear each line's back-reference, and a LineCollectionFacet wraps that set to
 * expose Lines and to take part in insert, update, delete and attach preparation. The facet reads
 * the collection and DirtyPropertyNames through delegates that capture this instance, so the
 * constructor, Copy and deserialization each bind them to the right object. Before insert, the
 * company name is copied from Memo and CachedAmount is set to the sum of line amounts.
 */
#pragma warning disable 108, 1591
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Microsoft.EntityFrameworkCore.Infrastructure;

	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;

	using System.ComponentModel.DataAnnotations.Schema;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;
	using VALNEVIK.Huxley.Utilities.Attributes;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.API;

	[Serializable]
	public class PaySuperannuationEvent : BaseTransferEvent, ISAPIPaySuperannuationEvent, IPaySuperannuationEvent, ILineCollection<IPaySuperannuationEventLine, ISAPIPaySuperannuationEventLine, PaySuperannuationEventLine> {

		

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;

			// The lambdas read the property on each use, so a collection later replaced through
			// the setter is still what the facet sees.
			_lineCollectionFacet = new LineCollectionFacet<IPaySuperannuationEventLine, ISAPIPaySuperannuationEventLine, PaySuperannuationEventLine>(this, () => PaySuperannuationEventLine, () => DirtyPropertyNames);
		}

		public PaySuperannuationEvent()
		{
			// Adding or removing a line runs the callbacks, which point that line's
			// PaySuperannuationEvent at this event or null it.
			_PaySuperannuationEventLine = new NotifyingHashSet<PaySuperannuationEventLine>(this, attach_PaySuperannuationEventLine, detach_PaySuperannuationEventLine);
			// Matches PaySuperannuationEvent_TypeId below.
			_Type = 18;
			OnCreated();
		}
		
		public PaySuperannuationEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		private string _CardFirstName;

		[MappedAttribute()]
		[StringLength(255)]
		[Column("CardFirstName")]
		public string CardFirstName
		{
			get => _CardFirstName;
			set
			{
				if (_CardFirstName != value)
				{
					SendPropertyChanging();
					_CardFirstName = value;
					SendPropertyChanged("CardFirstName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private string _CardLastName;

		[MappedAttribute()]
		[StringLength(255)]
		[Column("CardLastName")]
		public string CardLastName
		{
			get => _CardLastName;
			set
			{
				if (_CardLastName != value)
				{
					SendPropertyChanging();
					_CardLastName = value;
					SendPropertyChanged("CardLastName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		private string _CardCompanyName;

		[MappedAttribute()]
		[StringLength(255)]
		[Column("CardCompanyName")]
		public string CardCompanyName
		{
			get => _CardCompanyName;
			set
			{
				if (_CardCompanyName != value)
				{
					SendPropertyChanging();
					_CardCompanyName = value;
					SendPropertyChanged("CardCompanyName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		private ICollection<PaySuperannuationEventLine> _PaySuperannuationEventLine;

		[MappedAttribute()]		public ICollection<PaySuperannuationEventLine> PaySuperannuationEventLine
		{
			get
			{
				_LazyLoader?.Load(this, "PaySuperannuationEventLine");
				_LoadInvoker?.Invoke(_PaySuperannuationEventLine);
				return _PaySuperannuationEventLine;
			}
			set
			{
				// Only a NotifyingHashSet gets this entity's services injected; any other
				// ICollection is stored without that step.
				_PaySuperannuationEventLine = value;
				(value as NotifyingHashSet<PaySuperannuationEventLine>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		private void attach_PaySuperannuationEventLine(PaySuperannuationEventLine entity)
		{
			// PropertyChanging is raised on this event before the line's back-reference moves.
			SendPropertyChanging();
			entity.PaySuperannuationEvent = this;
		}

		private void detach_PaySuperannuationEventLine(PaySuperannuationEventLine entity)
		{
			SendPropertyChanging();
			entity.PaySuperannuationEvent = null;
		}

		#region Authored

		private LineCollectionFacet<IPaySuperannuationEventLine, ISAPIPaySuperannuationEventLine, PaySuperannuationEventLine> _lineCollectionFacet;

		public EntityTrackingCollection<IPaySuperannuationEventLine, ISAPIPaySuperannuationEventLine, PaySuperannuationEventLine> TrackingLines => _lineCollectionFacet.Lines;

		public IList<IPaySuperannuationEventLine> Lines => _lineCollectionFacet.Lines;
		#endregion

		#region IUniquelyIdentifiable Members
		public override int Id => RecordID;
		#endregion


		protected void Copy(PaySuperannuationEvent other)
		{
			base.Copy(other);
			// Builds a new facet from the source's state but bound to this instance, replacing the
			// one OnCreated made, so the clone's delegates read its own lines.
			_lineCollectionFacet = new LineCollectionFacet<IPaySuperannuationEventLine, ISAPIPaySuperannuationEventLine, PaySuperannuationEventLine>(other._lineCollectionFacet, this, () => PaySuperannuationEventLine, () => DirtyPropertyNames);
		}

		protected PaySuperannuationEvent(PaySuperannuationEvent source) : this()
		{
			Copy(source);
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// The delegates capture this and are not restored by deserialization, so they are
			// bound again here.
			_lineCollectionFacet.InjectFuncDelegates(() => PaySuperannuationEventLine, () => DirtyPropertyNames);
		}

		protected override decimal GetAmount()
		{
			// Sums each line's Amount.Value; lines of 100 and -25 give 75, and no lines give 0.
			return Lines.Sum(l => l.Amount.Value);
		}

		public void Reverse()
		{
			// Delegates to each line's own Reverse through the ISAPI interface; a line not
			// implementing it throws InvalidCastException.
			foreach (var line in Lines)
			{
				((ISAPIPaySuperannuationEventLine)line).Reverse();
			}
		}

		[MapPropertyFrom("ReversalBusinessEventId")]
		public int? ReversedPaySuperannuationEventId
		{
			// Alias over ReversalBusinessEventId; reading or writing either gives the same value.
			get => ReversalBusinessEventId;
			set => ReversalBusinessEventId = value;
		}

		/// <summary>
		/// Neither date raises change events or calls change detection.
		/// </summary>
		public DateTime DatedFrom
		{
			get;
			set;
		}

		public DateTime DatedTo
		{
			get;
			set;
		}

		public ISAPIPaySuperannuationEvent Clone()
		{
			return new PaySuperannuationEvent(this);
		}

		public override void PrepareForInsert()
		{
			// Base preparation runs first, then the company name and cached amount are set before
			// the facet prepares the lines.
			base.PrepareForInsert();
			SetPayeeName();
			CachedAmount = GetAmount();
			_lineCollectionFacet.PrepareForInsert();
		}

		private void SetPayeeName()
		{
			// The payee name is taken from Memo, overwriting any earlier CardCompanyName.
			CardCompanyName = Memo;
		}

		/// <inheritdoc />
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// Attaching the event also attaches every entity the facet reports for its lines.
			return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
		}

		/// <inheritdoc />
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			// The facet's delete list for the lines is merged with the base event's list.
			return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
		}


		/// <inheritdoc />
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			// Unlike PrepareForInsert, neither the company name nor CachedAmount is refreshed on
			// update.
			_lineCollectionFacet.PrepareForUpdate();
		}

		/// <inheritdoc />
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());

		}

		EntityTrackingCollection<IPaySuperannuationEventLine, ISAPIPaySuperannuationEventLine, PaySuperannuationEventLine> ILineCollection<IPaySuperannuationEventLine, ISAPIPaySuperannuationEventLine, PaySuperannuationEventLine>.Lines => _lineCollectionFacet.Lines;

		IEntityTrackingCollection ILineCollection.Lines => _lineCollectionFacet.Lines;

		#region Statics

		/// <summary>
		/// Same value as the _Type set in the constructor.
		/// </summary>
		[NonSerialized] public static int PaySuperannuationEvent_TypeId = 18;
		#endregion

	} //end: class
} //end: namespace
#pragma warning restore 108, 1591

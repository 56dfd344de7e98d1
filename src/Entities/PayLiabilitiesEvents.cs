/*
 * Models the lines of a pay liability event as persisted entities: a base line class plus four
 * subclasses that differ only in their stored type code and in the name under which they expose
 * the payroll category id. Each line keeps foreign-key ids in step with its lazily loaded
 * navigation properties. It owns a set of detail records, wrapped by a line-collection facet that
 * drives insert, update, delete and attach handling. The line's amount is derived by summing its
 * details. Cloning runs through protected copy constructors so that each clone keeps its runtime
 * subclass.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	#region Using

	using Enums;
	using VALNEVIK.Huxley.Core;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq;
	using System.Runtime.Serialization;
	using API;
	using API.Core;
	using Core;
	using Utilities;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.Services.API.Core;

	#endregion

	/// <summary>
	/// Base line for a pay liability event; it is also created directly with type code 80, and its
	/// details are reached both through Record and through the facet's tracked Lines.
	/// </summary>
	[Serializable]
	public class PayLiabilityEventLineBase : BusinessEventLine, ILine<PayLiabilityEvent>, ISAPIPayLiabilityEventLineBase, IPayLiabilityEventLineBase,
		ICloneable<PayLiabilityEventLineBase>, ILineCollection<IPayLiabilityDetails, ISAPIPayLiabilityDetails, PayLiabilityDetails>
	{
		private int? _ParentBusinessEventId;
		private int? _PayrollCategoryId;
		[NonSerialized]
		private PayrollCategory _PayrollCategory;
		private PayLiabilityEvent _BusinessEvent;
		private ICollection<PayLiabilityDetails> _Record;
		/// <summary>
		/// Set only through Parent and kept apart from _BusinessEvent, so setting one of Parent or
		/// BusinessEvent leaves the other unchanged.
		/// </summary>
		private PayLiabilityEvent _parent;
		/// <summary>
		/// Not serialized; OnDeserialized rebuilds it, and the explicit Amount getter also creates
		/// it when it is still null.
		/// </summary>
		[NonSerialized]
		private IAmount _amount;

		/// <summary>
		/// Reads Record and DirtyPropertyNames through delegates, so it always sees the collection
		/// currently assigned to Record, even after the setter swaps it.
		/// </summary>
		private LineCollectionFacet<IPayLiabilityDetails, ISAPIPayLiabilityDetails, PayLiabilityDetails> _detailsLineCollectionFacet;

		/// <summary>
		/// Runs at the end of the default constructor, after _Record exists, because the facet's
		/// delegate reads Record; Amount starts at 0 until PrepareForInsert stores the sum of the
		/// details.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
			_detailsLineCollectionFacet = new LineCollectionFacet<IPayLiabilityDetails, ISAPIPayLiabilityDetails, PayLiabilityDetails>(this, () => Record, () => DirtyPropertyNames);
			Amount = 0;
		}

		public PayLiabilityEventLineBase()
		{
			_PayrollCategory = null;
			_BusinessEvent = null;
			// The set calls attach_Record or detach_Record on each add or remove, so a detail's
			// back-reference follows its membership.
			_Record = new NotifyingHashSet<PayLiabilityDetails>(this, attach_Record, detach_Record);
			// Default type code for the base line; each subclass constructor runs this first and
			// then overwrites it with its own code.
			_Type = 80;
			OnCreated();
		}
		


		/// <summary>
		/// Used when lines are materialised with lazy loading; the loader and invoker are consulted
		/// each time a navigation property is read.
		/// </summary>
		public PayLiabilityEventLineBase(ILazyLoader lazyLoader,ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

#pragma warning disable 612, 618
		[Mapped]
		[Column("ParentBusinessEventId")]
		public int? ParentBusinessEventId
		{
			get { return _ParentBusinessEventId; }
			set
			{
				// Unchanged values are ignored; otherwise the change is bracketed by changing and
				// changed notifications and change detection is forced.
				if (_ParentBusinessEventId != value)
				{
					SendPropertyChanging();
					this._ParentBusinessEventId = value;
					SendPropertyChanged("ParentBusinessEventId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("PayrollCategoryId")]
		public int? PayrollCategoryId
		{
			get { return _PayrollCategoryId; }
			set
			{
				if (_PayrollCategoryId != value)
				{
					SendPropertyChanging();
					this._PayrollCategoryId = value;
					SendPropertyChanged("PayrollCategoryId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Private navigation; the public surface only exposes PayrollCategoryId.
		/// </summary>
		[Mapped]
		private PayrollCategory PayrollCategory
		{
			get
			{
				_LazyLoader?.Load(this, "PayrollCategory");
				_LoadInvoker?.Invoke(_PayrollCategory);
				return _PayrollCategory;
			}
			set
			{
				if (_PayrollCategory != value)
				{
					this.SendPropertyChanging();
					this._PayrollCategory = value;
					this.SendPropertyChanged("PayrollCategory");
					if (value != null)
					{
						// Keeps the foreign-key field in step with the navigation by writing the
						// field directly, so no PayrollCategoryId change notification is raised
						// here.
						_PayrollCategoryId = ((IEntityServices) value).RealId;
					}
					else
					{
						_PayrollCategoryId = default(int?);
					}

					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}
		[Mapped]
		public PayLiabilityEvent BusinessEvent
		{
			get
			{
				_LazyLoader?.Load(this, "BusinessEvent");
				_LoadInvoker?.Invoke(_BusinessEvent);
				return _BusinessEvent;
			}
			set
			{
				// Moves this line between parent events and keeps both sides of the relationship
				// and ParentBusinessEventId consistent.
				var inverseLine = _BusinessEvent;

				if (_BusinessEvent != value)
				{
					SendPropertyChanging();
					if (inverseLine != null)
					{
						// The field is cleared before Remove, so if the collection calls back to
						// set BusinessEvent to null, the equality check above finds no change and
						// returns.
						this._BusinessEvent = null;
						inverseLine.BusinessEventLine.Remove(this);
					}

					this._BusinessEvent = value;
					if (value != null)
					{
						// The field is already set when Add runs, so a callback that sets
						// BusinessEvent to the same event is ignored by the equality check.
						value.BusinessEventLine.Add(this);
						_ParentBusinessEventId = ((IEntityServices) value).RealId;
					}
					else
					{
						_ParentBusinessEventId = default(int?);
					}
					SendPropertyChanged("BusinessEvent");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public ICollection<PayLiabilityDetails> Record
		{
			get
			{
				_LazyLoader?.Load(this, "Record");
				_LoadInvoker?.Invoke(_Record);
				return _Record;
			}
			// Replaces the collection without detaching the old details or attaching the new ones;
			// only a NotifyingHashSet receives this entity's services.
			set
			{
				this._Record = value;
				((value as NotifyingHashSet<PayLiabilityDetails>))?.InjectEntityServices(this);
				((IEntityServices) this).ForceDetectChanges();
			}
		}

#pragma warning restore

		/// <summary>
		/// Callback for the Record set; it raises changing on this line before pointing the detail
		/// at it.
		/// </summary>
		private void attach_Record(PayLiabilityDetails entity)
		{
			this.SendPropertyChanging();
			entity.ParentBusinessEventLine = this;
		}

		private void detach_Record(PayLiabilityDetails entity)
		{
			this.SendPropertyChanging();
			entity.ParentBusinessEventLine = null;
		}

		#region IEntity Members

		/// <summary>
		/// Type codes treated as members of this line family; they include 80 for the base line and
		/// 72 to 75 for the subclasses below.
		/// </summary>
		[NonSerialized] public static IEnumerable<int> PayLiabilityEventLineBase_TypeIds = new List<int> {70, 71, 72, 73, 74, 75, 80};

		public override int Id
		{
			get { return RecordID; }
		}

		#endregion

		#region copy property

		protected PayLiabilityEventLineBase(PayLiabilityEventLineBase source)
			: this()
		{
			Copy(source);
		}

		/// <summary>
		/// Rebuilds the facet from the source's facet but binds it to this instance's Record, so
		/// the copy tracks its own details rather than the source's.
		/// </summary>
		protected void Copy(PayLiabilityEventLineBase other)
		{
			base.Copy(other);
			_detailsLineCollectionFacet = new LineCollectionFacet<IPayLiabilityDetails, ISAPIPayLiabilityDetails, PayLiabilityDetails>(other._detailsLineCollectionFacet, this, () => Record, () => DirtyPropertyNames);
		}

		#endregion


		//-----------------------------------------------------------
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// The facet's delegates are reattached to this instance after deserialization, and the
			// non-serialized amount is rebuilt.
			_detailsLineCollectionFacet.InjectFuncDelegates(() => Record,() => DirtyPropertyNames);
			InitializeAmount();
		}
		//-----------------------------------------------------------
		public virtual void Reverse()
		{
		}
		//-----------------------------------------------------------

		public virtual ISAPIPayLiabilityEventLineBase Clone()
		{
			// Subclasses override this to call their own copy constructor, so a clone keeps the
			// runtime type of the line it was made from.
			return new PayLiabilityEventLineBase(this);
		}

		//-----------------------------------------------------------
		#region implicit interface members
		public PayLiabilityEvent Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		ILineCollection ILine.Parent
		{
			get
			{
				return Parent;
			}
			set
			{
				// Throws InvalidCastException if the value is not a PayLiabilityEvent.
				Parent = (PayLiabilityEvent)value;
			}
		}
		ILine ICloneable<ILine>.Clone()
		{
			return (ILine)Clone();
		}
		#endregion

        [MapPropertyFrom("AccountId")]
        int IPayLiabilityEventLineBase.AccountId
        {
            get { return AccountId.Value; }
            set { AccountId = value; }
        }


        [MapPropertyFrom("Amount")]
        IAmount IPayLiabilityEventLineBase.Amount
        {
            get
            {
                // Created on first read; after that the same Amount object is returned, and it
                // evaluates GetAmount each time it is asked.
                if (this._amount == null)
                {
                    InitializeAmount();
                }
                return this._amount;
            }
        }

        private void InitializeAmount()
        {
            // The total is recomputed from the detail lines on each read, so Amount follows later
            // edits to the details.
            var amount = GetAmount();
            var amountForeign = GetAmountForeign();

            _amount = new Amount(() => GetAmount());
        }
        

        private decimal GetAmount()
        {
            // Sums the local-currency value of every detail in the facet's Lines; for details
            // worth 100.00 and 25.50 it returns 125.50, and with no details it returns 0.
            return PayLiabilityDetails.Sum(l => l.Amount.ValueInLocalCurrency);
        }

        private decimal GetAmountForeign()
        {
            // Same as GetAmount but sums each detail's Value instead of its local-currency value.
            return PayLiabilityDetails.Sum(l => l.Amount.Value);
        }

        #region IPayLiabilityEventLineBase Members

        PayLiabilityEventLineBase ICloneable<PayLiabilityEventLineBase>.Clone()
        {
            // Reuses the virtual Clone, so the cast result has the subclass type.
            return (PayLiabilityEventLineBase)Clone();
        }


        #endregion

		#region IAuLiabilitiyLine
		
		public EntityTrackingCollection<IPayLiabilityDetails, ISAPIPayLiabilityDetails, PayLiabilityDetails> TrackingLines
		{
			get
			{
				// The same tracked collection is returned here, by PayLiabilityDetails and by both
				// explicit Lines properties.
				return _detailsLineCollectionFacet.Lines;
			}
		}

		public IList<IPayLiabilityDetails> PayLiabilityDetails
		{
			get
			{
				return _detailsLineCollectionFacet.Lines;
			}
		}

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
			// Stores the current sum of the details in the mapped Amount before the details
			// themselves are prepared; for details of 40.00 and 60.00 the stored Amount becomes
			// 100.00.
			Amount = GetAmount();


			_detailsLineCollectionFacet.PrepareForInsert();
		}

		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// The details are attached together with the line's own entities.
			return base.GetListForAttach()
				.Concat(_detailsLineCollectionFacet.GetListForAttach());
		}

		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			// The details' delete changes are combined with the base line's, so deleting a line
			// also covers its details.
			return _detailsLineCollectionFacet.GetChangeListForDelete()
					 .MergeWith(base.GetChangeListForDelete());
		}

		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			// The base line is prepared first, then the details, just as in PrepareForInsert.
			_detailsLineCollectionFacet.PrepareForUpdate();
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			return _detailsLineCollectionFacet.GetChangeListForUpdate()
				.MergeWith(base.GetChangeListForUpdate());
		}

		EntityTrackingCollection<IPayLiabilityDetails, ISAPIPayLiabilityDetails, PayLiabilityDetails> ILineCollection<IPayLiabilityDetails, ISAPIPayLiabilityDetails, PayLiabilityDetails>.Lines
		{
			get { return _detailsLineCollectionFacet.Lines; }
		}

		IEntityTrackingCollection ILineCollection.Lines
		{
			// Routes the non-generic interface to the typed Lines, which is the facet's
			// collection.
			get { return ((ILineCollection<IPayLiabilityDetails, ISAPIPayLiabilityDetails, PayLiabilityDetails>)this).Lines; }
		}



		#endregion
	}

	/// <summary>
	/// Line type 72; it differs from the base only in its type code and in exposing the category id
	/// as a non-nullable int.
	/// </summary>
	[Serializable]
	public class PayLiabilityEventSuperannuationDeductionAfterTaxLine : PayLiabilityEventLineBase,
		ISAPIPayLiabilityEventSuperannuationDeductionAfterTaxLine, IPayLiabilityEventSuperannuationDeductionAfterTaxLine
	{
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public PayLiabilityEventSuperannuationDeductionAfterTaxLine()
		{
			// The base constructor has already run and set the code to 80, so this assignment
			// decides the stored type.
			_Type = 72;
			OnCreated();
		}

        public PayLiabilityEventSuperannuationDeductionAfterTaxLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
		}
		#region Implementation of ISAPIPayLiabilityEventSuperannuationDeductionAfterTaxLine

		[MapPropertyFrom("PayrollCategoryId")]
		public int SuperannuationDeductionAfterTaxPayrollCategoryId
		{
			get { 
				// Throws InvalidOperationException when PayrollCategoryId is null; the setter
				// always stores a value.
				return PayrollCategoryId.Value;
			}
			set
			{
				PayrollCategoryId = value;
			}
		}

		#endregion

		#region copy property

		protected PayLiabilityEventSuperannuationDeductionAfterTaxLine(PayLiabilityEventSuperannuationDeductionAfterTaxLine source)
			: this()
		{
			Copy(source);
		}

		protected void Copy(PayLiabilityEventSuperannuationDeductionAfterTaxLine other)
		{
			base.Copy(other);
		}

		#endregion

		public override ISAPIPayLiabilityEventLineBase Clone()
		{
			return new PayLiabilityEventSuperannuationDeductionAfterTaxLine(this);
		}

		/// <summary>
		/// Same value the constructor assigns to _Type.
		/// </summary>
		[NonSerialized] public static int PayLiabilityEventSuperannuationDeductionAfterTaxLine_TypeId = 72;
	}

	/// <summary>
	/// Line type 73, built the same way as type 72 but with its own category id name.
	/// </summary>
	[Serializable]
	public class PayLiabilityEventSuperannuationDeductionBeforeTaxLine : PayLiabilityEventLineBase,
		ISAPIPayLiabilityEventSuperannuationDeductionBeforeTaxLine, IPayLiabilityEventSuperannuationDeductionBeforeTaxLine
	{
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public PayLiabilityEventSuperannuationDeductionBeforeTaxLine()
		{
			_Type = 73;
			OnCreated();
		}

        public PayLiabilityEventSuperannuationDeductionBeforeTaxLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

		#region Implementation of ISAPIPayLiabilityEventSuperannuationDeductionBeforeTaxLine

		[MapPropertyFrom("PayrollCategoryId")]
		public int SuperannuationDeductionBeforeTaxPayrollCategoryId
		{
			get
			{
				// Throws InvalidOperationException while no category id is set.
				return PayrollCategoryId.Value;
			}
			set
			{
				PayrollCategoryId = value;
			}
		}

		#endregion

		#region copy property

		protected PayLiabilityEventSuperannuationDeductionBeforeTaxLine(PayLiabilityEventSuperannuationDeductionBeforeTaxLine source)
			: this()
		{
			Copy(source);
		}

		protected void Copy(PayLiabilityEventSuperannuationDeductionBeforeTaxLine other)
		{
			base.Copy(other);
		}

		#endregion

		public override ISAPIPayLiabilityEventLineBase Clone()
		{
			return new PayLiabilityEventSuperannuationDeductionBeforeTaxLine(this);
		}

		[NonSerialized] public static int PayLiabilityEventSuperannuationDeductionBeforeTaxLine_TypeId = 73;
	}

	/// <summary>
	/// Line type 74, built the same way as the other subclasses.
	/// </summary>
	[Serializable]
	public class PayLiabilityEventSuperannuationExpenseLine : PayLiabilityEventLineBase, ISAPIPayLiabilityEventSuperannuationExpenseLine,
		IPayLiabilityEventSuperannuationExpenseLine

	{
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public PayLiabilityEventSuperannuationExpenseLine()
		{
			_Type = 74;
			OnCreated();
		}

        public PayLiabilityEventSuperannuationExpenseLine(ILazyLoader lazyLoader,ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

		#region Implementation of ISAPIPayLiabilityEventSuperannuationExpenseLine

		[MapPropertyFrom("PayrollCategoryId")]
		public int SuperannuationExpensePayrollCategoryId
		{
			get
			{
				// Throws InvalidOperationException while no category id is set.
				return PayrollCategoryId.Value;
			}
			set
			{
				PayrollCategoryId = value;
			}
		}

		#endregion

		#region copy property

		protected PayLiabilityEventSuperannuationExpenseLine(PayLiabilityEventSuperannuationExpenseLine source)
			: this()
		{
			Copy(source);
		}

		protected void Copy(PayLiabilityEventSuperannuationExpenseLine other)
		{
			base.Copy(other);
		}

		#endregion

		public override ISAPIPayLiabilityEventLineBase Clone()
		{
			return new PayLiabilityEventSuperannuationExpenseLine(this);
		}

		[NonSerialized] public static int PayLiabilityEventSuperannuationExpenseLine_TypeId = 74;
	}

	/// <summary>
	/// Line type 75, built the same way as the other subclasses.
	/// </summary>
	[Serializable]
	public class PayLiabilityEventTaxLine : PayLiabilityEventLineBase, ISAPIPayLiabilityEventTaxLine, IPayLiabilityEventTaxLine
	{
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		public PayLiabilityEventTaxLine()
		{
			_Type = 75;
			OnCreated();
		}

        public PayLiabilityEventTaxLine(ILazyLoader lazyLoader,ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

		#region Implementation of ISAPIPayLiabilityEventTaxLine

		[MapPropertyFrom("PayrollCategoryId")]
		public int TaxPayrollCategoryId
		{
			get
			{
				// Throws InvalidOperationException while no category id is set.
				return PayrollCategoryId.Value;
			}
			set
			{
				PayrollCategoryId = value;
			}
		}

		#endregion

		#region copy property

		protected PayLiabilityEventTaxLine(PayLiabilityEventTaxLine source)
			: this()
		{
			Copy(source);
		}

		protected void Copy(PayLiabilityEventTaxLine other)
		{
			base.Copy(other);
		}

		#endregion

		public override ISAPIPayLiabilityEventLineBase Clone()
		{
			return new PayLiabilityEventTaxLine(this);
		}

		/// <summary>
		/// Same value the constructor assigns to _Type.
		/// </summary>
		[NonSerialized] public static int PayLiabilityEventTaxLine_TypeId = 75;
	}
}

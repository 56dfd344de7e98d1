/*
 * Represents one line of a receive-payment event, extending BusinessEventLine with a parent event
 * id, a gain/loss account id and a gain/loss amount, each mapped to its own column. Each setter
 * acts only on a real change: it raises PropertyChanging, writes the field, raises PropertyChanged
 * and then forces change detection. The BusinessEvent setter also keeps the old and new parents'
 * BusinessEventLine collections and the stored parent id in step. The explicit IAmountsLine.Amount
 * wraps the inherited Amount in a mutable adapter that is built on first use or after
 * deserialization.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.API;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.Events;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.API;

[Serializable()]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated Code")]
public class ReceivePaymentEventLineBase : BusinessEventLine, VALNEVIK.Huxley.Services.API.Events.ISAPIReceivePaymentEventLineBase, VALNEVIK.Huxley.API.Entities.Lines.IReceivePaymentEventLineBase, VALNEVIK.Huxley.API.Entities.IGainLossInfoProvider, VALNEVIK.Huxley.API.Entities.Lines.IAmountsLine, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Events.ISAPIReceivePaymentEventLineBase>, VALNEVIK.Huxley.BusinessLayer.API.IFinanceLine, VALNEVIK.Huxley.BusinessLayer.API.IDescriptionLine, VALNEVIK.Huxley.BusinessLayer.API.ILine<ReceivePaymentEvent>, VALNEVIK.Huxley.BusinessLayer.API.ILine, VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>, VALNEVIK.Huxley.API.Core.ICloneable<ReceivePaymentEventLineBase>
{
#region Variable Declarations
		private int? _ParentBusinessEventId;
		private int? _GainLossAccountId;
		private decimal? _GainLossAmount;
		private ReceivePaymentEvent _BusinessEvent;
		[NonSerialized]
		private Account _GainLossAccount;
		private ReceivePaymentEvent _parent;
		[NonSerialized]
		private IMutableAmount _amount;
#endregion
		/// <summary>
		/// Subscribes the line to its own PropertyChanged event and sets Amount to zero, so a new
		/// line starts with a value rather than null; it runs last in the parameterless
		/// constructor.
		/// </summary>
		private void OnCreated()
		{
  PropertyChanged += OnPropertyChangedEvent;
    Amount = default(decimal);
}
		/// <summary>
		/// The Static Constructor.
		/// </summary>
		static ReceivePaymentEventLineBase()
		{
		}

		#region Constructors
		public ReceivePaymentEventLineBase()
			:
			base()
		{
			this._BusinessEvent = null;
			_GainLossAccount = null;
			// 81 is one of the ids listed in ReceivePaymentEventLineBase_TypeIds at the end of the
			// class.
			_Type = 81;
OnCreated();
		}
		/// <summary>
		/// Chains to the parameterless constructor first, so OnCreated has run before the loaders
		/// that the navigation getters call are stored.
		/// </summary>
		public ReceivePaymentEventLineBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Unmapped Property ChangeLists.

		private ChangeList<IPersistable> _insertChangeList = new ChangeList<IPersistable>();

		private ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();

		private ChangeList<IPersistable> _deleteChangeList = new ChangeList<IPersistable>();


		#endregion

		#region Properties

		/// <summary>
		/// This property has property override public members defined for it.
		/// </summary>
		/// <returns></returns>
		[Mapped]
		[Column("ParentBusinessEventId")]
		public int? ParentBusinessEventId 
		{
			get
			{
				return this._ParentBusinessEventId;
		}
			set
			{
				if (this._ParentBusinessEventId != value)
				{
					SendPropertyChanging();
				this._ParentBusinessEventId = value;
						SendPropertyChanged("ParentBusinessEventId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// This property has property override public members defined for it.
		/// </summary>
		/// <returns></returns>
		[Mapped]
		[Column("GainLossAccountId")]
		public int? GainLossAccountId 
		{
			get
			{
				return this._GainLossAccountId;
		}
			set
			{
				if (this._GainLossAccountId != value)
				{
					SendPropertyChanging();
				this._GainLossAccountId = value;
						SendPropertyChanged("GainLossAccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// This property has property override public members defined for it.
		/// </summary>
		/// <returns></returns>
		[Mapped]
		[Column("GainLossAmount")]
		public decimal? GainLossAmount 
		{
			get
			{
				return this._GainLossAmount;
		}
			set
			{
				if (this._GainLossAmount != value)
				{
			// Null skips the check. Otherwise the value must fit SQL precision 19, scale 6, which
			// leaves 13 digits before the point, so 10000000000000 (14 digits) fails. The
			// exception is then wrapped as OperatingTotalOverflow before any notification, and the
			// field keeps its old value.
			if ( value != null )
			{
				try
				{
					SqlDecimal d = new SqlDecimal((decimal)value);
					SqlDecimal.ConvertToPrecScale(d, 19, 6);
				}
				catch(Exception ex)
				{
					throw new HuxleyDataException(ExceptionCodes.OperatingTotalOverflow, ex);
				}
			}
					SendPropertyChanging();
				this._GainLossAmount = value;
						SendPropertyChanged("GainLossAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Defines the many to one ReceivePaymentEvent property
		/// </summary>
		[Mapped]
		public ReceivePaymentEvent BusinessEvent
		{
            get
            {
                // Either hook may be absent; when present, the lazy loader fills the navigation
                // and the load invoker sees the field before it is returned.
                _LazyLoader?.Load(this, "BusinessEvent");
                _LoadInvoker?.Invoke(_BusinessEvent);
                return this._BusinessEvent;
            }
			set
			{
				var fwdkey = value;
				if (this._BusinessEvent != fwdkey)
				{
					SendPropertyChanging();
					// Remove this from the FK of the old value.
					var oldFwdkey = this._BusinessEvent;
					// The old parent is detached first: the field is nulled, then the line leaves
					// that parent's BusinessEventLine collection.
					if (oldFwdkey != null)
					{
						this._BusinessEvent = null;
						oldFwdkey.BusinessEventLine.Remove(this);
					}
					this._BusinessEvent = value;
					if (value != null)
					{
						value.BusinessEventLine.Add(this);
						// The parent id is copied from the new parent's RealId straight into the
						// field, so no ParentBusinessEventId notification is raised. Clearing the
						// parent sets the id to null.
						this._ParentBusinessEventId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ParentBusinessEventId = default(int?);
					}
					SendPropertyChanged("BusinessEvent");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
}
		/// <summary>
		/// The many to one ChartOfAccount class with the custom attribute
		/// </summary>
		[Mapped]
		private Account GainLossAccount
		{
            get
            {
                _LazyLoader?.Load(this, "GainLossAccount");
                _LoadInvoker?.Invoke(_GainLossAccount);
                return this._GainLossAccount;
            }
			set
			{
				if (this._GainLossAccount != value)
				{
					SendPropertyChanging();
					this._GainLossAccount = value;
					SendPropertyChanged("GainLossAccount");
					// NOTE: Setting this relation (object reference) does not update the foreign key column (because it is not a modifiable column).
					//        Therefore forcing the foreign key column to update. 
					if (value != null)
		{
						this._GainLossAccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._GainLossAccountId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				
				}
			}
		}

#endregion

		#region Copy

		/// <summary>
		/// A copy constructor. Peforms a shallow copy.
		/// </summary>
		/// <param name="source">the source object to copy</param>
		protected ReceivePaymentEventLineBase(ReceivePaymentEventLineBase source): this()
		{
			// Copy all fields on the source to this.
			this.Copy(source);
		}

		/// <summary>
		/// Performs a shallow copy.
		/// </summary>
		/// <param name="other">the other object to copy from</param>
		protected void Copy(ReceivePaymentEventLineBase other)
		{
			// Base fields are copied first, then only the three scalar fields. _BusinessEvent,
			// _GainLossAccount, _parent and the _amount adapter are not copied, so a copy has no
			// parent or account reference.
			base.Copy(other);
			this._ParentBusinessEventId = other._ParentBusinessEventId;
			this._GainLossAccountId = other._GainLossAccountId;
			this._GainLossAmount = other._GainLossAmount;
		}

		#endregion //Copy
		#region IAmountsLine Members

		IMutableAmount IAmountsLine.Amount
		{
			get
			{
				// The field is non-serialized and may be null, so the adapter is created on first
				// access.
				if ( _amount == null )
					// Initialize it here since certain constructors do not initialize it.
					InitializeAmount();
				return _amount;
			}
		}

		private void InitializeAmount()
		{
			_amount = new Huxley.BusinessLayer.Utilities.MutableAmount(
				getter: () =>
				{
					// The getter reads Amount.Value, which needs Amount to hold a value.
					return this.Amount.Value;
				},
				setter: _v =>
				{
					this.Amount = _v;
				}
			);
		}

		/// <summary>
		/// Both AccountId implementations forward to the inherited AccountId, so either interface
		/// sees the same value.
		/// </summary>
		int? IReceivePaymentEventLineBase.AccountId
{
 get
 { return AccountId; }
 set
 { AccountId = value; }
}
		int? IFinanceLine.AccountId
{
 get
 { return AccountId; }
 set
 { AccountId = value; }
}

		#endregion //IAmountsLine
		/// <summary>
		/// OnDeserialized handler.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext streamingContext)
		{
			// _amount is not serialized, so the adapter is rebuilt here after deserialization.
			InitializeAmount();
		}

		public override void OnLoaded()
		{
			base.OnLoaded();
			// Records the amount as loaded; a null Amount is stored as zero.
			FirstLoadedLineAmount = this.Amount.HasValue ? this.Amount.Value : Decimal.Zero;
		}
		
		public new virtual ISAPIReceivePaymentEventLineBase Clone()
		{
			// On this type only the ICloneable<ReceivePaymentEventLineBase> implementation
			// produces a copy.
			throw new NotSupportedException();
		}
		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
		}
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			return base.GetListForAttach();
		}
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			return base.GetChangeListForDelete();
		}
		public override void PrepareForUpdate()
		{
		}
		/// <summary>
		/// Both local lists are empty, so the merged result holds only what the base class
		/// supplies.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			var changeList = new List<IPersistable>();
			var priorityChangeList = new List<IPersistable>();
			return new ChangeList<IPersistable>(changeList, priorityChangeList)
				.MergeWith(base.GetChangeListForUpdate());
		}
		public virtual ISAPIReceivePaymentEventLineBase CreateDuplicate()
		{
			// This must be succeeded by all Derived types
			throw new Exception("This function must be overriden by all derived types");
		}
		public virtual void Reverse()
		{
			// Negates each amount and leaves null as null. For example, Amount 100, AmountForeign
			// 90 and GainLossAmount 2.5 become -100, -90 and -2.5, and a second call restores
			// them. Each change goes through its setter and raises notifications.
			Amount = Amount == null ? default(decimal?) : -Amount;
			AmountForeign = AmountForeign == null ? default(decimal?) : -AmountForeign;
			GainLossAmount = GainLossAmount == null ? default(decimal?) : -GainLossAmount;
		}
		
		public decimal FirstLoadedLineAmount { get; set; }

		#region ICloneable<ILine> Members
		ILine ICloneable<ILine>.Clone()
		{
			// this.Clone() binds to the Clone above, so on this class the call throws
			// NotSupportedException.
			return (ILine)this.Clone();
		}

		ILineCollection ILine.Parent
		{
			get
			{
				return this.Parent;
			}
			set
			{
				// The cast throws InvalidCastException for a collection that is not a
				// ReceivePaymentEvent; null passes through.
				this.Parent = (ReceivePaymentEvent)value;
			}
		}

		/// <summary>
		/// Parent is stored apart from BusinessEvent; setting it changes neither the parent id nor
		/// any collection and raises no notification.
		/// </summary>
		public new ReceivePaymentEvent Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				this._parent = value;
			}
		}

		#endregion

		#region ICloneable<ReceivePaymentEventLineBase> Members
		ReceivePaymentEventLineBase ICloneable<ReceivePaymentEventLineBase>.Clone()
		{
			// Uses the copy constructor, so the clone gets the scalar fields and a
			// zero-then-copied Amount but no parent references.
			return new ReceivePaymentEventLineBase(this);
		}

		#endregion

		
		protected static void CreateFromDynamic(ReceivePaymentEventLineBase eventLineBase, dynamic businessEventLine, TaxTransaction taxTransaction)
		{
			BusinessEventLine.CreateFromDynamic(eventLineBase, businessEventLine, taxTransaction);
			// The fields are written directly, bypassing the setters, so no notifications are
			// raised and GainLossAmount is not range-checked.
			eventLineBase._ParentBusinessEventId = businessEventLine.ParentBusinessEventId;
			eventLineBase._GainLossAmount = businessEventLine.GainLossAmount;
			eventLineBase._GainLossAccountId = businessEventLine.GainLossAccountId;
		}
		public void UpdateParent(ReceivePaymentEvent evt)
		{
			var fvl = evt;
			// The field is set without joining the event's BusinessEventLine collection or
			// updating ParentBusinessEventId; the loaded handling runs afterwards.
			this._BusinessEvent = fvl;
			this.InvokeOnLoaded();
		}

		/// <summary>
		/// The list includes 81, the type id that the constructor assigns.
		/// </summary>
		[NonSerialized]
		public static IEnumerable<int> ReceivePaymentEventLineBase_TypeIds = new List<int>() { 43, 44, 81 };
}

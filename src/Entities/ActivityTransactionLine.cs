/*
 * Holds one line of an activity transaction: bill, adjustment and cost amounts, a rate, and
 * references to an activity and to the owning ActivityTransaction. Each mapped setter returns at
 * once when the value is unchanged; otherwise it runs its range check if it has one, raises
 * PropertyChanging, stores the value, raises PropertyChanged and asks the injected detector to
 * rescan. Setting either navigation property also writes the matching foreign key field from the
 * target's RealId, and the ActivityTransaction setter keeps the parent's mapped line set in step.
 * The IActivityTransactionLine members at the end forward to the mapped properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("ActivityTransactionLine")]
	public class ActivityTransactionLine :
		BusinessObject,
		IBusinessEntity,
		INotifyPropertyChanging,
		INotifyPropertyChanged,
		IEntityServices,
		ISAPIActivityTransactionLine,
		IActivityTransactionLine
	{
		#region Private Fields

		[NonSerialized]
		private static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		private int _RecordID;
		private byte[] _ChangeCtr;
		private int? _ActivityId;
		private int? _ActivityTransactionId;
		private decimal? _BillAmount;
		private decimal? _BillUnits;
		private decimal? _AdjustmentAmount;
		private decimal? _AdjustmentUnits;
		private double? _Rate;
		private decimal? _CostOfSaleAmount;

		[NonSerialized]
		private Activity _Activity;
		/// <summary>
		/// Unlike _Activity, this reference is serialized, so serializing a line also serializes
		/// its parent transaction.
		/// </summary>
		private ActivityTransaction _ActivityTransaction;

		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion

		#region Extensibility Method Declarations

		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
		}

		#endregion

		#region Constructors

		public ActivityTransactionLine()
		{
			_Activity = null;
			_ActivityTransaction = null;
			OnCreated();
		}

		public ActivityTransactionLine(
			ILazyLoader lazyLoader,
			ILoadInvoker loadInvoker
		) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Model

		[Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				if ((_RecordID != value))
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// For a byte array, != compares references, so a new array holding the same bytes
				// still counts as a change.
				if ((_ChangeCtr != value))
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ActivityId")]
		public int? ActivityId
		{
			get { return _ActivityId; }
			set
			{
				if ((_ActivityId != value))
				{
					SendPropertyChanging();
					_ActivityId = value;
					SendPropertyChanged("ActivityId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ActivityTransactionId")]
		public int? ActivityTransactionId
		{
			get { return _ActivityTransactionId; }
			set
			{
				if ((_ActivityTransactionId != value))
				{
					SendPropertyChanging();
					_ActivityTransactionId = value;
					SendPropertyChanged("ActivityTransactionId");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("BillAmount")]
		public decimal? BillAmount
		{
			get { return _BillAmount; }
			set
			{
				if ((_BillAmount != value))
				{
					if (value.HasValue)
					{
						try
						{
							// Only checks that the value fits SQL precision 19 with scale 6, which
							// leaves 13 digits before the point; the converted result is thrown
							// away, so the stored value keeps its own scale. A value with 14
							// integer digits fails and is reported as a HuxleyDataException with
							// the original exception inside.
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.BusinessLayerErrors_OutOfRangeMoneyValue, e);
						}
					}

					SendPropertyChanging();
					_BillAmount = value;
					SendPropertyChanged("BillAmount");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("BillUnits")]
		public decimal? BillUnits
		{
			get { return _BillUnits; }
			set
			{
				if ((_BillUnits != value))
				{
					if (value.HasValue)
					{
						try
						{
							// Same precision 19, scale 6 check as BillAmount.
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.BusinessLayerErrors_OutOfRangeMoneyValue, e);
						}
					}

					SendPropertyChanging();
					_BillUnits = value;
					SendPropertyChanged("BillUnits");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("AdjustmentAmount")]
		public decimal? AdjustmentAmount
		{
			get { return _AdjustmentAmount; }
			set
			{
				if ((_AdjustmentAmount != value))
				{
					if (value.HasValue)
					{
						try
						{
							// Same precision 19, scale 6 check as BillAmount.
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.BusinessLayerErrors_OutOfRangeMoneyValue, e);
						}
					}

					SendPropertyChanging();
					_AdjustmentAmount = value;
					SendPropertyChanged("AdjustmentAmount");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("AdjustmentUnits")]
		public decimal? AdjustmentUnits
		{
			get { return _AdjustmentUnits; }
			set
			{
				if ((_AdjustmentUnits != value))
				{
					if (value.HasValue)
					{
						try
						{
							// Same precision 19, scale 6 check as BillAmount.
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.BusinessLayerErrors_OutOfRangeMoneyValue, e);
						}
					}

					SendPropertyChanging();
					_AdjustmentUnits = value;
					SendPropertyChanged("AdjustmentUnits");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Rate")]
		public double? Rate
		{
			get { return _Rate; }
			set
			{
				// Rate is a double and has no range check.
				if ((_Rate != value))
				{
					SendPropertyChanging();
					_Rate = value;
					SendPropertyChanged("Rate");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("CostOfSaleAmount")]
		public decimal? CostOfSaleAmount
		{
			get { return _CostOfSaleAmount; }
			set
			{
				if ((_CostOfSaleAmount != value))
				{
					if (value.HasValue)
					{
						try
						{
							// Uses scale 3 instead of 6, so up to 16 digits before the point are
							// accepted.
							SqlDecimal.ConvertToPrecScale(value.Value, 19, 3);
						}
						catch (Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.BusinessLayerErrors_OutOfRangeMoneyValue, e);
						}
					}

					SendPropertyChanging();
					_CostOfSaleAmount = value;
					SendPropertyChanged("CostOfSaleAmount");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Activity Activity
		{
			get
			{
				_LazyLoader?.Load(this, "Activity");
				_LoadInvoker?.Invoke(_Activity);
				return _Activity;
			}
			set
			{
				if (_Activity != value)
				{
					SendPropertyChanging();
					_Activity = value;
					SendPropertyChanged("Activity");
					if (value != null)
					{
						// Writes the field directly, so only "Activity" is announced and no
						// separate ActivityId event fires; an unsaved activity gives 0 here, not
						// null.
						_ActivityId = ((IEntityServices) value).RealId;
					}
					else
					{
						_ActivityId = default(int?);
					}
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public ActivityTransaction ActivityTransaction
		{
			get
			{
				_LazyLoader?.Load(this, "ActivityTransaction");
				_LoadInvoker?.Invoke(_ActivityTransaction);
				return _ActivityTransaction;
			}
			set
			{
				// The old parent is captured first because the field is cleared before the old set
				// is told, and the new value is stored before the new set is told.
				ActivityTransaction otherValue = _ActivityTransaction;
				if (otherValue != value)
				{
					SendPropertyChanging();
					if (otherValue != null)
					{
						// Clearing the field before Remove means that if removal calls back into
						// this setter with null, the old and new values already match and it
						// returns at once.
						_ActivityTransaction = null;
						otherValue.ActivityTransactionLine.Remove(this);
					}
					_ActivityTransaction = value;
					if (value != null)
					{
						// The field already holds value, so a callback from Add that sets
						// ActivityTransaction to this same parent finds nothing to change and
						// stops.
						value.ActivityTransactionLine.Add(this);
						// Taken from the parent's RealId, which is 0 while that parent has no
						// RecordID yet.
						_ActivityTransactionId = ((IEntityServices) value).RealId;
					}
					else
					{
						_ActivityTransactionId = default(int?);
					}
					SendPropertyChanged("ActivityTransaction");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Initialization

		void IEntityServices.SetServices(
			Func<ILazyLoader> lazyLoader,
			Func<ILoadInvoker> loadInvoker,
			Func<IForceDetectChanges> forceDetectChanges
		)
		{
			// Each factory is only called when its slot is empty, so services given to the
			// constructor are kept.
			if (_LazyLoader == null) _LazyLoader = lazyLoader();
			if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
		}

		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		int IEntityServices.RealId
		{
			// Read by other entities when they fill their foreign key fields from this line.
			get { return _RecordID; }
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no change events fire and no rescan is requested.
			_RecordID = default(int);
		}

		public override int Id
		{
			get { return RecordID; }
		}

		#endregion
		
		#region INotifyPropertyChanging Members

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				// Sends one shared argument with an empty property name for every property.
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		#endregion

		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Copy

		protected ActivityTransactionLine(ActivityTransactionLine source) : this()
		{
			Copy(source);
		}

		protected void Copy(ActivityTransactionLine other)
		{
			// Only the base copy runs here; there is no collection to clone on a line.
			CopyEntity(other);
		}

		#endregion

		#region Clone

		public ISAPIActivityTransactionLine Clone()
		{
			return new ActivityTransactionLine(this);
		}

		#endregion

		#region IActivityTransactionLine Members

		/// <summary>
		/// Forwards to BillAmount, so the same range check and events apply.
		/// </summary>
		public decimal? SalesAmount
		{
			get { return BillAmount; }
			set { BillAmount = value; }
		}

		decimal? IActivityTransactionLine.BillUnits
		{
			get { return BillUnits; }
			set { BillUnits = value; }
		}

		decimal? IActivityTransactionLine.CostOfSaleAmount
		{
			// Returns 0 instead of null when no cost is set, unlike the public CostOfSaleAmount
			// property.
			get { return CostOfSaleAmount ?? default(decimal); }
			set { CostOfSaleAmount = value; }
		}

		int? IActivityTransactionLine.ActivityId
		{
			// Read-only through this interface; the value is changed through the public ActivityId
			// property or the Activity reference.
			get { return ActivityId; }
		}
		#endregion
	}
}

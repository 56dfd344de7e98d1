/*
 * Maps one row of the PayRunEmployeeClassification table, which links an EmploymentClassification
 * to a ProcessPayrollEmployeeFilter by id, with both id columns and both navigation references. A
 * column setter acts only on a changed value: it raises PropertyChanging, stores the value, raises
 * PropertyChanged with the name, then asks the attached change-detection service to run. The
 * navigation setters also update the partner's PayRunEmployeeClassification collection and the
 * matching id column. The navigation getters let the EF Core lazy loader and the load invoker act
 * before returning the field. Services come from the lazy-loading constructor or SetServices, and
 * ClearServices removes them.
 */
#pragma warning disable 1591
#region PayRunEmployeeClassification Specifications
// Not Projected To Dto
#endregion
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	#region Using Directives
	using System;
	using System.Linq;
	using System.ComponentModel;
	using System.Collections.Generic;

	using VALNEVIK.Huxley.Utilities.Context;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore.ChangeTracking;

	using IDomainObject = VALNEVIK.Huxley.API.Core.IDomainObject;
	using INotifyObjectPropertyChanged = VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged;

	#endregion
	

	[Serializable]
	[Table("PayRunEmployeeClassification")]
	public partial class PayRunEmployeeClassification : global::VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPIPayRunEmployeeClassification, VALNEVIK.Huxley.API.Entities.IIntPayRunEmployeeClassification, VALNEVIK.Huxley.API.Entities.PayrollAU.IPayRunEmployeeClassification, VALNEVIK.Huxley.BusinessLayer.API.ILine<ProcessPayrollEmployeeFilter>, VALNEVIK.Huxley.BusinessLayer.API.ILine {

		#region Fields

		/// <summary>
		/// Primary key value, also exposed as RealId and Id; ResetEntityId zeroes it silently.
		/// </summary>
		private Int32   _RecordID;
		private Byte[]  _ChangeCtr;
		private Int32   _EmploymentClassificationId;
		private Int32   _ProcessPayrollEmployeeFilterId;
		private EmploymentClassification _EmploymentClassification;
		private ProcessPayrollEmployeeFilter _ProcessPayrollEmployeeFilter;
		/// <summary>
		/// Not serialized, so after deserialization no lazy loading or change detection happens
		/// until SetServices runs.
		/// </summary>
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion
		public PayRunEmployeeClassification() {
			// InitializePartial runs first, so the null assignments after it override any
			// navigation it sets.
			InitializePartial();
			_EmploymentClassification = null;
			_ProcessPayrollEmployeeFilter = null;
			
		}
		/// <summary>
		/// Stores the loader and invoker after the parameterless constructor has run. Change
		/// detection stays off until SetServices provides _ForceDetectChanges.
		/// </summary>
		public PayRunEmployeeClassification(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Properties
		
		// ##### Columns

		[Mapped, Key()]
		[Column("RecordID")]
		public Int32 RecordID {
			get {
				return _RecordID;
			}
			set {
				if (_RecordID != value) {
					SendPropertyChanging(); 
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped, Timestamp()]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr {
			get {
				return _ChangeCtr;
			}
			set {
				// Array comparison is by reference, so an equal-content new array still raises
				// events.
				if (_ChangeCtr != value) {
					SendPropertyChanging(); 
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("EmploymentClassificationId")]
		public Int32 EmploymentClassificationId {
			get {
				return _EmploymentClassificationId;
			}
			set {
				// Setting the id alone does not load or replace the EmploymentClassification
				// reference, nor update the partner's collection.
				if (_EmploymentClassificationId != value) {
					SendPropertyChanging(); 
					_EmploymentClassificationId = value;
					SendPropertyChanged("EmploymentClassificationId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ProcessPayrollEmployeeFilterId")]
		public Int32 ProcessPayrollEmployeeFilterId {
			get {
				return _ProcessPayrollEmployeeFilterId;
			}
			set {
				if (_ProcessPayrollEmployeeFilterId != value) {
					SendPropertyChanging(); 
					_ProcessPayrollEmployeeFilterId = value;
					SendPropertyChanged("ProcessPayrollEmployeeFilterId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		
		// ##### Associations

		[Mapped]
		public EmploymentClassification EmploymentClassification {
			get {
				// With a loader attached, the navigation is loaded from the context on first read.
				// Otherwise the stored field is returned as it is.
				_LazyLoader?.Load(this, "EmploymentClassification");
				_LoadInvoker?.Invoke(_EmploymentClassification);
				return _EmploymentClassification;
			}
			set {
				var thisEmploymentClassification = _EmploymentClassification; // prior value for comparison + update.
				// Only a different object reference triggers the update; reassigning the same
				// instance does nothing.
				if (!ReferenceEquals(thisEmploymentClassification, value)) {
					SendPropertyChanging();
					// Remove myself from prior association.
					if (thisEmploymentClassification != null) {
						// Nulled before Remove so that, during the call, this line already has no
						// classification.
						_EmploymentClassification = null;
						thisEmploymentClassification.PayRunEmployeeClassification.Remove(this);
					}
					// Attach 'value'.
					_EmploymentClassification = value;
					if (value != null) {
						value.PayRunEmployeeClassification.Add(this);
						// Example: a classification whose RealId is 7 sets
						// EmploymentClassificationId to 7 through the field. No separate change
						// event is raised for the id.
						_EmploymentClassificationId = ((IEntityServices)value).RealId;
					} else {
						// Detaching resets the id column to 0.
						_EmploymentClassificationId = default(Int32);
					}
					SendPropertyChanged("EmploymentClassification");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public ProcessPayrollEmployeeFilter ProcessPayrollEmployeeFilter {
			get {
				_LazyLoader?.Load(this, "ProcessPayrollEmployeeFilter");
				_LoadInvoker?.Invoke(_ProcessPayrollEmployeeFilter);
				return _ProcessPayrollEmployeeFilter;
			}
			set {
				var thisProcessPayrollEmployeeFilter = _ProcessPayrollEmployeeFilter; // prior value for comparison + update.
				if (!ReferenceEquals(thisProcessPayrollEmployeeFilter, value)) {
					SendPropertyChanging();
					// Remove myself from prior association.
					if (thisProcessPayrollEmployeeFilter != null) {
						_ProcessPayrollEmployeeFilter = null;
						thisProcessPayrollEmployeeFilter.PayRunEmployeeClassification.Remove(this);
					}
					// Attach 'value'.
					_ProcessPayrollEmployeeFilter = value;
					if (value != null) {
						value.PayRunEmployeeClassification.Add(this);
						// Mirrors the EmploymentClassification setter against the filter's
						// PayRunEmployeeClassification collection and its RealId.
						_ProcessPayrollEmployeeFilterId = ((IEntityServices)value).RealId;
					} else {
						_ProcessPayrollEmployeeFilterId = default(Int32);
					}
					SendPropertyChanged("ProcessPayrollEmployeeFilter");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion

		#region Services

		/// <summary>
		/// A single empty-name argument is shared by every PropertyChanging event, so listeners
		/// learn only that something will change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		int IEntityServices.RealId {
			get {
				return _RecordID;
			}
		}

		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
			// This should not be necessary, but include for completeness.
			// https://docs.microsoft.com/en-us/ef/core/querying/related-data#lazy-loading-without-proxies
			if(this._LazyLoader == null) {
				// Only null slots are filled, so loader and invoker from the constructor are kept.
				this._LazyLoader = lazyLoader();
			}
			if(this._LoadInvoker == null) {
				this._LoadInvoker = loadInvoker();
			}
			if(this._ForceDetectChanges == null) {
				this._ForceDetectChanges = forceDetectChanges();
			}
		}
		void IEntityServices.ClearServices() {
			// Afterwards getters skip lazy loading and setters skip change detection.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}
		void IEntityServices.ForceDetectChanges() {
			// No-op when no service is attached; every setter calls this after PropertyChanged,
			// and only when the value changed.
			if(this._ForceDetectChanges != null) {
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}
		void IEntityServices.ResetEntityId() {
			// Bypasses the RecordID setter, so no events or change detection follow.
			this._RecordID = 0;
		}

		#endregion
		#region Partial Methods
		partial void InitializePartial();
		#endregion

		public override int Id => _RecordID;
		public PayRunEmployeeClassification(PayRunEmployeeClassification other) {
			// Skips the parameterless constructor, so InitializePartial does not run for the copy.
			// The base class CopyEntity does the copying.
			CopyEntity(other);
		}

		public VALNEVIK.Huxley.Services.API.Entities.ISAPIPayRunEmployeeClassification Clone() {
			return new PayRunEmployeeClassification(this);
		}
		/// <summary>
		/// Independent of the ProcessPayrollEmployeeFilter association; neither setter updates the
		/// other.
		/// </summary>
		public ProcessPayrollEmployeeFilter Parent { get; set; }
		/// <summary>
		/// Casting in the setter means any other ILineCollection type throws InvalidCastException.
		/// </summary>
		VALNEVIK.Huxley.BusinessLayer.API.ILineCollection VALNEVIK.Huxley.BusinessLayer.API.ILine.Parent { get => Parent; set => Parent = (ProcessPayrollEmployeeFilter)value; }
		VALNEVIK.Huxley.BusinessLayer.API.ILine VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>.Clone() {
			// The clone is a PayRunEmployeeClassification, which implements ILine, so the cast
			// holds.
			return (VALNEVIK.Huxley.BusinessLayer.API.ILine)this.Clone();
		}
	}

}
#pragma warning restore 1591

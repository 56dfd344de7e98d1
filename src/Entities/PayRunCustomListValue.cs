/*
 * Maps one row of the PayRunCustomListValue table, which links a CustomListValue to a
 * ProcessPayrollEmployeeFilter by id and holds both the id columns and the two navigation
 * references. A column setter acts only when the value differs: it raises PropertyChanging, stores
 * the value, raises PropertyChanged with the property name, then asks the attached
 * change-detection service to run. The navigation setters also keep the partner's
 * PayRunCustomListValue collection and the matching id column in step. The navigation getters
 * first let the EF Core lazy loader and the load invoker act. Services come from the lazy-loading
 * constructor or SetServices, and ClearServices removes them.
 */
#pragma warning disable 1591
#region PayRunCustomListValue Specifications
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
	[Table("PayRunCustomListValue")]
	public partial class PayRunCustomListValue : global::VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPIPayRunCustomListValue, VALNEVIK.Huxley.API.Entities.IIntPayRunCustomListValue, VALNEVIK.Huxley.API.Entities.PayrollAU.IPayRunCustomListValue, VALNEVIK.Huxley.BusinessLayer.API.ILine<ProcessPayrollEmployeeFilter>, VALNEVIK.Huxley.BusinessLayer.API.ILine {

		#region Fields

		/// <summary>
		/// Primary key value, also returned by RealId and Id; ResetEntityId zeroes it without
		/// raising events.
		/// </summary>
		private Int32   _RecordID;
		private Byte[]  _ChangeCtr;
		private Int32   _FieldIndex;
		private Int32   _ProcessPayrollEmployeeFilterId;
		private Int32   _CustomListValueId;
		private CustomListValue _CustomListValue;
		private ProcessPayrollEmployeeFilter _ProcessPayrollEmployeeFilter;
		/// <summary>
		/// These services are not serialized, so a deserialized instance has none until SetServices
		/// attaches them. Without them, getters do not lazy load and setters skip change detection.
		/// </summary>
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion
		public PayRunCustomListValue() {
			// This runs before the navigation fields are set to null, so any navigation assigned
			// inside InitializePartial is overwritten.
			InitializePartial();
			_CustomListValue = null;
			_ProcessPayrollEmployeeFilter = null;
			
		}
		/// <summary>
		/// Chains to the parameterless constructor, then keeps the loader and invoker.
		/// _ForceDetectChanges stays null until SetServices supplies it.
		/// </summary>
		public PayRunCustomListValue(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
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
				// Assigning the same key raises no events and triggers no change detection.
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
				// Byte arrays compare by reference here, so a new array with identical bytes still
				// counts as a change.
				if (_ChangeCtr != value) {
					SendPropertyChanging(); 
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("FieldIndex")]
		public Int32 FieldIndex {
			get {
				return _FieldIndex;
			}
			set {
				if (_FieldIndex != value) {
					SendPropertyChanging(); 
					_FieldIndex = value;
					SendPropertyChanged("FieldIndex");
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

		[Mapped]
		[Column("CustomListValueId")]
		public Int32 CustomListValueId {
			get {
				return _CustomListValueId;
			}
			set {
				// Changing the id directly leaves the CustomListValue reference and the partner's
				// collection untouched. Only the navigation setter keeps all three in step.
				if (_CustomListValueId != value) {
					SendPropertyChanging(); 
					_CustomListValueId = value;
					SendPropertyChanged("CustomListValueId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		
		// ##### Associations

		[Mapped]
		public CustomListValue CustomListValue {
			get {
				// ILazyLoader.Load fills the navigation from the context if it is not loaded yet.
				// With no loader or invoker attached, the getter just returns the field.
				_LazyLoader?.Load(this, "CustomListValue");
				_LoadInvoker?.Invoke(_CustomListValue);
				return _CustomListValue;
			}
			set {
				var thisCustomListValue = _CustomListValue; // prior value for comparison + update.
				// Reference identity, not Equals, decides whether anything changes.
				if (!ReferenceEquals(thisCustomListValue, value)) {
					SendPropertyChanging();
					// Remove myself from prior association.
					if (thisCustomListValue != null) {
						// The field is cleared before Remove is called, so during that call this
						// entity already points at nothing.
						_CustomListValue = null;
						thisCustomListValue.PayRunCustomListValue.Remove(this);
					}
					// Attach 'value'.
					_CustomListValue = value;
					if (value != null) {
						value.PayRunCustomListValue.Add(this);
						// Example: assigning a CustomListValue whose RealId is 42 writes 42
						// straight into the field. Only the CustomListValue change is announced,
						// not CustomListValueId.
						_CustomListValueId = ((IEntityServices)value).RealId;
					} else {
						// Clearing the association resets the id column to 0.
						_CustomListValueId = default(Int32);
					}
					SendPropertyChanged("CustomListValue");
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
						thisProcessPayrollEmployeeFilter.PayRunCustomListValue.Remove(this);
					}
					// Attach 'value'.
					_ProcessPayrollEmployeeFilter = value;
					if (value != null) {
						value.PayRunCustomListValue.Add(this);
						// Same pattern as CustomListValue: the filter's PayRunCustomListValue
						// collection gains this entity, and the id column copies the filter's
						// RealId.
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
		/// One shared argument with an empty name serves every PropertyChanging event, so listeners
		/// cannot tell which property is about to change. PropertyChanged does carry the name.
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
				// Only empty slots are filled, so services given to the constructor are kept and
				// their factories are not called.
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
			// After this, navigation getters return the stored fields as they are, and setters run
			// no change detection.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}
		void IEntityServices.ForceDetectChanges() {
			if(this._ForceDetectChanges != null) {
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}
		void IEntityServices.ResetEntityId() {
			// Writes the field directly, bypassing the RecordID setter, so no events fire and no
			// change detection runs.
			this._RecordID = 0;
		}

		#endregion
		#region Partial Methods
		partial void InitializePartial();
		#endregion

		public override int Id => _RecordID;
		public PayRunCustomListValue(PayRunCustomListValue other) {
			// Does not chain to the parameterless constructor, so InitializePartial is not run for
			// the copy. Copying is left to CopyEntity in the base class.
			CopyEntity(other);
		}

		public VALNEVIK.Huxley.Services.API.Entities.ISAPIPayRunCustomListValue Clone() {
			return new PayRunCustomListValue(this);
		}
		/// <summary>
		/// A plain property, separate from the ProcessPayrollEmployeeFilter association; setting
		/// one does not change the other.
		/// </summary>
		public ProcessPayrollEmployeeFilter Parent { get; set; }
		/// <summary>
		/// The setter casts, so a parent of any other ILineCollection type throws
		/// InvalidCastException.
		/// </summary>
		VALNEVIK.Huxley.BusinessLayer.API.ILineCollection VALNEVIK.Huxley.BusinessLayer.API.ILine.Parent { get => Parent; set => Parent = (ProcessPayrollEmployeeFilter)value; }
		VALNEVIK.Huxley.BusinessLayer.API.ILine VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.BusinessLayer.API.ILine>.Clone() {
			// Clone returns a PayRunCustomListValue, which implements ILine, so this cast
			// succeeds.
			return (VALNEVIK.Huxley.BusinessLayer.API.ILine)this.Clone();
		}
	}

}
#pragma warning restore 1591

/*
 * Maps one row of the PayRunDocument table: a key, a concurrency token and two text columns,
 * ActivePayRun and ReferenceData, with no navigations. Each setter acts only on a changed value.
 * It raises PropertyChanging, stores the value, raises PropertyChanged with the property name,
 * then asks the attached change-detection service to run. It has no base class and no copy
 * constructor; RealId exposes the key to IEntityServices callers.
 */
#pragma warning disable 1591
#region PayRunDocument Specifications
// Not Projected To Dto
#endregion
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	#region Using Directives
	using System;
	using System.ComponentModel;

	using VALNEVIK.Huxley.Utilities.Context;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore.ChangeTracking;

	using IDomainObject = VALNEVIK.Huxley.API.Core.IDomainObject;
	using INotifyObjectPropertyChanged = VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged;

	#endregion

	[Serializable]
	[Table("PayRunDocument")]
	public partial class PayRunDocument : IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices {

		#region Fields

		private Int32  _RecordID;
		private Byte[] _ChangeCtr;
		private string _ActivePayRun;
		private string _ReferenceData;
		/// <summary>
		/// Not serialized, so a deserialized document has no services until SetServices attaches
		/// them.
		/// </summary>
		[NonSerialized]
		protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion
		public PayRunDocument() {
			InitializePartial();
			
		}
		/// <summary>
		/// _ForceDetectChanges is left null here. Until SetServices supplies it, setters raise
		/// events but run no change detection.
		/// </summary>
		public PayRunDocument(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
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
				// Byte arrays compare by reference, so assigning a new array with identical bytes
				// still raises both events.
				if (_ChangeCtr != value) {
					SendPropertyChanging(); 
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ActivePayRun")]
		public string ActivePayRun {
			get {
				return _ActivePayRun;
			}
			set {
				// String inequality compares contents, so assigning an equal string, or null over
				// null, does nothing.
				if (_ActivePayRun != value) {
					SendPropertyChanging(); 
					_ActivePayRun = value;
					SendPropertyChanged("ActivePayRun");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ReferenceData")]
		public string ReferenceData {
			get {
				return _ReferenceData;
			}
			set {
				if (_ReferenceData != value) {
					SendPropertyChanging(); 
					_ReferenceData = value;
					SendPropertyChanged("ReferenceData");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		#endregion

		#region Services

		/// <summary>
		/// One empty-name argument is shared by all PropertyChanging events, so only
		/// PropertyChanged identifies the property.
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
				// Factories are invoked only for slots that are still null, so services set by the
				// constructor survive.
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
			// Once cleared, setters still raise events but no longer trigger change detection.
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
			// Bypasses the RecordID setter, so no events or change detection follow the reset to
			// 0.
			this._RecordID = 0;
		}

		#endregion
		#region Partial Methods
		partial void InitializePartial();
		#endregion

	}

}
#pragma warning restore 1591

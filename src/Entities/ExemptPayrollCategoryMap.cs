/*
 * Represents one persisted row that links a source payroll category to an exempt payroll category,
 * together with an integer type code. Each scalar setter does nothing when the value is unchanged;
 * otherwise it raises PropertyChanging, stores the value, raises PropertyChanged and then asks the
 * injected change-detection service to run. On read, the two navigation properties first let the
 * injected loaders fill the field. On write, they move this map between the related
 * PayrollCategoryBase collections and copy the related entity's RealId into the matching
 * foreign-key field. Services come from the constructor or from SetServices, and ClearServices
 * removes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[System.ComponentModel.DataAnnotations.Schema.Table("ExemptPayrollCategoryMap")]
	public class ExemptPayrollCategoryMap : BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIExemptPayrollCategoryMap
	{
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _SourcePayrollCategoryId;
		private int _ExemptPayrollCategoryId;
		private int _ExemptPayrollCategoryType;
		private PayrollCategoryBase _PayrollCategoryBase;
		private PayrollCategoryBase _ExemptPayrollCategory;

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event, so listeners are not told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// The services are not serialized, so a deserialized instance has none until SetServices
		/// runs; until then, loading and change detection are skipped.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Subscribing to its own event means every SendPropertyChanged call also reaches
		/// OnPropertyChangedEvent.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		public ExemptPayrollCategoryMap()
			: base()
		{
			this._PayrollCategoryBase = null;
			this._ExemptPayrollCategory = null;
			OnCreated();
		}

		/// <summary>
		/// Chains to the default constructor so that OnCreated still runs; _ForceDetectChanges
		/// stays null until SetServices supplies it.
		/// </summary>
		public ExemptPayrollCategoryMap(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}



        [MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return this._RecordID;
			}
			set
			{
				// An unchanged value raises no events and triggers no change detection.
				if (this._RecordID != value)
				{
					SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        [MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				// Arrays are compared by reference, so a new array with the same bytes still
				// counts as a change.
				if (this._ChangeCtr != value)
				{
					SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        [MappedAttribute]
		[Column("SourcePayrollCategoryId")]
		public int SourcePayrollCategoryId
		{
			get
			{
				return this._SourcePayrollCategoryId;
			}
			set
			{
				if (this._SourcePayrollCategoryId != value)
				{
					SendPropertyChanging();
					this._SourcePayrollCategoryId = value;
					this.SendPropertyChanged("SourcePayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        [MappedAttribute]
		[Column("ExemptPayrollCategoryId")]
		public int ExemptPayrollCategoryId
		{
			get
			{
				return this._ExemptPayrollCategoryId;
			}
			set
			{
				if (this._ExemptPayrollCategoryId != value)
				{
					SendPropertyChanging();
					this._ExemptPayrollCategoryId = value;
					this.SendPropertyChanged("ExemptPayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        [MappedAttribute]
		[Column("ExemptPayrollCategoryType")]
		public int ExemptPayrollCategoryType
		{
			get
			{
				return this._ExemptPayrollCategoryType;
			}
			set
			{
				if (this._ExemptPayrollCategoryType != value)
				{
					SendPropertyChanging();
					this._ExemptPayrollCategoryType = value;
					this.SendPropertyChanged("ExemptPayrollCategoryType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        [MappedAttribute]
		public PayrollCategoryBase PayrollCategoryBase
		{
			get
			{
				// The named navigation is loaded first and the invoker then receives whatever the
				// field holds; with neither service set, the stored field is returned unchanged.
				_LazyLoader?.Load(this, "PayrollCategoryBase");
				_LoadInvoker?.Invoke(_PayrollCategoryBase);
				return this._PayrollCategoryBase;
			}
			set
			{
				var entity = this._PayrollCategoryBase;
				if (entity != value)
				{
					SendPropertyChanging();

					// The field is cleared before this map is removed from the old parent's
					// collection, so it is already null while that collection changes.
					if (entity != null)
					{
						this._PayrollCategoryBase = null;
						entity.ExemptPayrollCategoryMap.Remove(this);
					}

					this._PayrollCategoryBase = value;

					if (value != null)
					{
						value.ExemptPayrollCategoryMap.Add(this);
						// The foreign key is written to the field directly, so
						// SourcePayrollCategoryId raises no events of its own; a parent with
						// RecordID 42 sets it to 42, and null resets it to 0.
						this._SourcePayrollCategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._SourcePayrollCategoryId = 0;
					}

					this.SendPropertyChanged("PayrollCategoryBase");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        [MappedAttribute]
		public PayrollCategoryBase ExemptPayrollCategory
		{
			get
			{
				_LazyLoader?.Load(this, "ExemptPayrollCategory");
				_LoadInvoker?.Invoke(_ExemptPayrollCategory);
				return this._ExemptPayrollCategory;
			}
			set
			{
				var entity = this._ExemptPayrollCategory;
				if (entity != value)
				{
					SendPropertyChanging();

					if (entity != null)
					{
						this._ExemptPayrollCategory = null;
						// This relation uses a separate collection on PayrollCategoryBase from the
						// one used by PayrollCategoryBase above, so one category can appear on
						// either side of a map.
						entity.ExemptPayrollCategoryMap_ExemptPayrollCategoryId.Remove(this);
					}

					this._ExemptPayrollCategory = value;

					if (value != null)
					{
						value.ExemptPayrollCategoryMap_ExemptPayrollCategoryId.Add(this);
						this._ExemptPayrollCategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ExemptPayrollCategoryId = 0;
					}

					this.SendPropertyChanged("ExemptPayrollCategory");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        /// <summary>
        /// Returns the raw field without going through any loader.
        /// </summary>
        int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}

		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Each factory is called only when its service is still null, so services passed to the
		/// constructor are kept.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (this._LazyLoader == null)
			{
				this._LazyLoader = lazyLoader();
			}

			if (this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}

			if (this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}

		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// The key is reset directly, without events or change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			this._RecordID = 0;
		}

		public override int Id
		{
			get
			{
				return RecordID;
			}
		}

		/// <summary>
		/// The values go through the setters, so change events fire; a value of 0 fires nothing
		/// because the fields start at 0, and detection is a no-op while no service is set.
		/// </summary>
		public ExemptPayrollCategoryMap(int exemptPayrollCategoryId, int exemptPayrollCategoryType)
			: this()
		{
			this.ExemptPayrollCategoryId = exemptPayrollCategoryId;
			this.ExemptPayrollCategoryType = exemptPayrollCategoryType;
		}

		/// <summary>
		/// The content comes from the base CopyEntity.
		/// </summary>
		protected ExemptPayrollCategoryMap(ExemptPayrollCategoryMap source)
			: this()
		{
			this.Copy(source);
		}

		protected void Copy(ExemptPayrollCategoryMap other)
		{
			base.CopyEntity(other);
		}

		/// <summary>
		/// The clone is built through the protected copy constructor, so it goes through the
		/// default constructor and OnCreated.
		/// </summary>
		public ISAPIExemptPayrollCategoryMap Clone()
		{
			return new ExemptPayrollCategoryMap(this);
		}

		/// <summary>
		/// These overrides only delegate to the base implementation.
		/// </summary>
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
			base.PrepareForUpdate();
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			return base.GetChangeListForUpdate();
		}

		/// <summary>
		/// Fields are set directly, so no events fire, change detection does not run, both
		/// navigations stay null and no services are attached. Members are bound at run time, so a
		/// member the object lacks, or a value that cannot convert to the field's type, fails only
		/// when this runs.
		/// </summary>
		public static ExemptPayrollCategoryMap CreateFromDynamic(dynamic map)
		{
			var item = new ExemptPayrollCategoryMap();
			item._ChangeCtr = map.ChangeCtr;
			item._RecordID = map.RecordID;
			item._SourcePayrollCategoryId = map.SourcePayrollCategoryId;
			item._ExemptPayrollCategoryId = map.ExemptPayrollCategoryId;
			item._ExemptPayrollCategoryType = map.ExemptPayrollCategoryType;
			return item;
		}
	}
}

/*
 * Maps one row of the StatePayrollTaxPayrollCategory table, linking a state payroll tax record to
 * a payroll category by id and type, and reports every edit to change tracking. Each mapped setter
 * follows one pattern: it does nothing when the value is unchanged, and otherwise raises
 * PropertyChanging, stores the value, raises PropertyChanged and asks the injected
 * IForceDetectChanges service to run detection. The two navigation properties lazy-load through
 * ILazyLoader and ILoadInvoker before returning. Setting one writes its foreign key from the
 * related entity's RealId. Services arrive through the constructor or SetServices and are dropped
 * by ClearServices; without them, loads and detection do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	[Table("StatePayrollTaxPayrollCategory")]
	public class StatePayrollTaxPayrollCategory : BusinessObject, IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIStatePayrollTaxPayrollCategory
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// listeners learn that something is changing but not which property.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary><seealso cref="RecordId"/></summary>
		int _RecordId;
		/// <summary><seealso cref="ChangeCtr"/></summary>
		byte[] _ChangeCtr;
		/// <summary><seealso cref="StatePayrollTaxId"/></summary>
		int _StatePayrollTaxId;
		/// <summary><seealso cref="PayrollCategoryType"/></summary>
		int _PayrollCategoryType;
		/// <summary><seealso cref="PayrollCategoryId"/></summary>
		int _PayrollCategoryId;
		/// <summary><seealso cref="PayrollCategory"/></summary>
		[NonSerialized]
		PayrollCategory _PayrollCategory;
		/// <summary><seealso cref="StatePayrollTax"/></summary>
		StatePayrollTax _StatePayrollTax;

		/// <summary>
		/// Loader, load invoker and change detector are excluded from serialization; after
		/// deserialization they stay null until SetServices supplies them.
		/// </summary>
		[NonSerialized] protected ILazyLoader _LazyLoader;
		[NonSerialized] protected ILoadInvoker _LoadInvoker;
		[NonSerialized] protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Subscribes OnPropertyChangedEvent, which is defined outside this class, to this object's
		/// own PropertyChanged event; it is called from the parameterless constructor, which every
		/// other constructor chains to.
		/// </summary>
		void OnCreated()
		{
			this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
		}

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="StatePayrollTaxPayrollCategory"/> class.
		/// </summary>
		public StatePayrollTaxPayrollCategory()
		{
			this._PayrollCategory = null;
			this._StatePayrollTax = null;
			OnCreated();
		}

		/// <summary>
		/// Only the loader and invoker are injected here; _ForceDetectChanges stays null until
		/// SetServices runs, so setters called before then trigger no change detection.
		/// </summary>
		public StatePayrollTaxPayrollCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		#endregion

		#region Properties definitions

		#region RecordId property.

		/// <summary>
		/// Primary key; RealId and Id both read it.
		/// </summary>
		[MappedAttribute, Key, Column("RecordId")]
		public int RecordId
		{
			get { return this._RecordId; }
			set
			{
				if (this._RecordId != value)
				{
					this.SendPropertyChanging();
					this._RecordId = value;
					this.SendPropertyChanged("RecordId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region ChangeCtr property.

		/// <summary>
		/// Concurrency control using timestamps
		/// </summary>
		[MappedAttribute, Timestamp, Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return this._ChangeCtr; }
			set
			{
				// != on byte[] compares references, so assigning a new array with identical bytes
				// still counts as a change and raises both events.
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region StatePayrollTaxId property.

		[MappedAttribute, Column("StatePayrollTaxId")]
		public int StatePayrollTaxId
		{
			get { return this._StatePayrollTaxId; }
			set
			{
				if (this._StatePayrollTaxId != value)
				{
					this.SendPropertyChanging();
					this._StatePayrollTaxId = value;
					this.SendPropertyChanged("StatePayrollTaxId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region PayrollCategoryType property.

		[MappedAttribute, Column("PayrollCategoryType")]
		public int PayrollCategoryType
		{
			get { return this._PayrollCategoryType; }
			set
			{
				if (this._PayrollCategoryType != value)
				{
					this.SendPropertyChanging();
					this._PayrollCategoryType = value;
					this.SendPropertyChanged("PayrollCategoryType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region PayrollCategoryId property.

		[MappedAttribute, Column("PayrollCategoryId")]
		public int PayrollCategoryId
		{
			get { return this._PayrollCategoryId; }
			set
			{
				if (this._PayrollCategoryId != value)
				{
					this.SendPropertyChanging();
					this._PayrollCategoryId = value;
					this.SendPropertyChanged("PayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region PayrollCategory property.

		[MappedAttribute]
		private PayrollCategory PayrollCategory
		{
			get
			{
				// Both calls are null-conditional: without services the getter returns whatever
				// the field already holds, possibly null.
				_LazyLoader?.Load(this, "PayrollCategory");
				_LoadInvoker?.Invoke(_PayrollCategory);
				return this._PayrollCategory;
			}
			set
			{
				if (this._PayrollCategory != value)
				{
					this.SendPropertyChanging();
					this._PayrollCategory = value;
					// PropertyChanged fires before the foreign key is written, and the key is
					// written through its field, so no PayrollCategoryId notification is raised
					// and a handler reading PayrollCategoryId during this event still sees the old
					// id.
					this.SendPropertyChanged("PayrollCategory");
					if (value != null)
					{
						// Copies the related entity's RealId: a category whose RealId is 42 sets
						// PayrollCategoryId to 42, and clearing the reference resets it to 0.
						this._PayrollCategoryId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._PayrollCategoryId = default(int);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region StatePayrollTax property.

		[MappedAttribute]
		public StatePayrollTax StatePayrollTax
		{
			get
			{
				_LazyLoader?.Load(this, "StatePayrollTax");
				_LoadInvoker?.Invoke(_StatePayrollTax);
				return this._StatePayrollTax;
			}
			set
			{
                // Keeps both ends of the relation in step: this entity leaves the old parent's
                // StatePayrollTaxPayrollCategory collection and joins the new one's, and the
                // foreign key follows the new parent's RealId or falls back to 0.
                var oldValue = this._StatePayrollTax;
                if (oldValue != value)
                {
                    this.SendPropertyChanging();
                    if (oldValue != null)
                    {
                        // The field is cleared before Remove runs, so during the removal this
                        // entity no longer points at the old parent.
                        this._StatePayrollTax = null;
                        oldValue.StatePayrollTaxPayrollCategory.Remove(this);
                    }
                    this._StatePayrollTax = value;
                    if (value != null)
                    {
                        value.StatePayrollTaxPayrollCategory.Add(this);
                        this._StatePayrollTaxId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._StatePayrollTaxId = default(int);
                    }
                    // Unlike the PayrollCategory setter, this one raises PropertyChanged only
                    // after the collections and the foreign key are updated.
                    this.SendPropertyChanged("StatePayrollTax");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region IEntityServices Implementation

		int IEntityServices.RealId
		{
			get { return _RecordId; }
		}	
		#endregion

		#region INotifyPropertyChanging/Ed Implementation
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging((object)this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged((object)this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IEntityServices Methods
		/// <summary>
		/// Fills only the slots that are still null, so services passed to the constructor are kept
		/// and their factories are not called.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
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

		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}

		/// <summary>
		/// Zeroes the key field directly, without raising events or running change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordId = default(int);
		}

        public override int Id
        {
            get { return RecordId; }
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Sets both values through their properties, so change events fire for non-zero arguments;
        /// passing 0 leaves the default in place and raises nothing.
        /// </summary>
        public StatePayrollTaxPayrollCategory(int payrollCategoryId, int payrollCategoryType)
            : this()
        {
            PayrollCategoryId = payrollCategoryId;
            PayrollCategoryType = payrollCategoryType;
        }

        /// <summary>
        /// Used by Clone; the copying itself is left to the base class's CopyEntity.
        /// </summary>
        protected StatePayrollTaxPayrollCategory(StatePayrollTaxPayrollCategory source)
            : this()
        {
            Copy(source);
        }

        #endregion Constructors

        #region CopyMethods

        protected void Copy(StatePayrollTaxPayrollCategory other)
        {
            base.CopyEntity(other);
        }

        #endregion CopyMethods

        #region ISAPIStatePayrollTaxPayrollCategory

        public ISAPIStatePayrollTaxPayrollCategory Clone()
        {
            return new StatePayrollTaxPayrollCategory(this);
        }
        
        #endregion ISAPIStatePayrollTaxPayrollCategory

        /// <summary>
        /// These overrides add nothing to the base behaviour and simply forward to it.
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


    }
}

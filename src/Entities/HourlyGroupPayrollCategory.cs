/*
 * A payroll category subtype that adds one string column, GroupCalculatorKey, and sets its type to
 * HourlyGroupPayrollCategory. Every constructor ends up in the parameterless one, which subscribes
 * OnPropertyChangedEvent to this instance's own PropertyChanged event. Cloning goes through a copy
 * constructor that copies the base fields and the key. The persistence overrides pass straight
 * through to the base class.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class HourlyGroupPayrollCategory : PayrollCategoryBase,
		ISAPIHourlyGroupPayrollCategory,
		IHourlyGroupPayrollCategory
	{
		#region Ctor

		public HourlyGroupPayrollCategory() : base()
		{
			_Type = (int) PayrollCategoryType.HourlyGroupPayrollCategory;

            // Because the other constructors chain to this one, each instance subscribes exactly
            // once, clones included.
            this.OnCreated();
		}

        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

	  
		  
		public HourlyGroupPayrollCategory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Columns

		private string _GroupCalculatorKey;

		[Mapped]
		[StringLength(255)]
		[Column("GroupCalculatorKey")]
		public string GroupCalculatorKey
		{
			get { return _GroupCalculatorKey; }
			set
			{
				// String comparison is by value, so assigning an equal string raises nothing.
				if (_GroupCalculatorKey != value)
				{
					SendPropertyChanging(); 
					_GroupCalculatorKey = value;
					SendPropertyChanged("GroupCalculatorKey");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        #endregion

        #region Additional metadata

        [NonSerialized] public static int HourlyGroupPayrollCategory_TypeId = (int) PayrollCategoryType.HourlyGroupPayrollCategory;

		public static string GrossHoursCalcKey = "GrossHoursAmount";
		public static string FederalHoursCalcKey = "FederalHoursAmount";

		#endregion

		#region ICloneable 

		/// <summary>
		/// Runs this() first, so the copy has its own subscription and type value before the fields
		/// are copied.
		/// </summary>
		protected HourlyGroupPayrollCategory(HourlyGroupPayrollCategory source) : this()
		{
			this.Copy((HourlyGroupPayrollCategory) source);
		}
		
		/// <summary>
		/// Copies the base fields and GroupCalculatorKey, the only field of this class.
		/// </summary>
		protected void Copy(HourlyGroupPayrollCategory other)
		{
			base.Copy(other);
			_GroupCalculatorKey = other._GroupCalculatorKey;
		}

		/// <summary>
		/// Returns the same type that the constructor stores in _Type.
		/// </summary>
		public override PayrollCategoryType GetPayrollCategoryType()
		{
			return PayrollCategoryType.HourlyGroupPayrollCategory;
		}

		public ISAPIHourlyGroupPayrollCategory Clone()
		{
			return new HourlyGroupPayrollCategory(this);
		}

		#endregion
		
		#region IPersistable

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
		}

		public override IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetListForAttach()
		{
			return base.GetListForAttach();
		}
		
		public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
		{
			return base.GetChangeListForDelete();
		}

		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
		}

		public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
		{
			return base.GetChangeListForUpdate();
		}

		#endregion
	}
}

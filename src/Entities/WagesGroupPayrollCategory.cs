/*
 * Payroll category of the WagesGroup type that adds a GroupCalculatorKey column of up to 255
 * characters. Every constructor chains to the default one, which sets the base type field and
 * subscribes OnPropertyChangedEvent to this instance's own PropertyChanged, so each change
 * notification, including GroupCalculatorKey's, reaches that handler. Cloning goes through the
 * protected copy constructor, which runs the default constructor and then Copy. The persistence
 * overrides pass straight through to the base class.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
	public class WagesGroupPayrollCategory : PayrollCategoryBase, ISAPIWagesGroupPayrollCategory
	{
        [NonSerialized]
        public static int WagesGroupPayrollCategory_TypeId = (int)VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType.WagesGroup; // 6

        private string _GroupCalculatorKey;

        #region Custom Calculator Fields
        public static string GrossWagesCalcKey = "GrossWagesAmount";
        public static string FederalWagesCalcKey = "FederalWagesAmount";
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs once per construction, so each instance, clones included, subscribes the handler
        /// exactly once.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);
         }

        #endregion

        #region Constructor

        public WagesGroupPayrollCategory()
        {
            _Type = (int)VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType.WagesGroup; // 6
            OnCreated();
        }

        #endregion

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("GroupCalculatorKey")]
        [System.ComponentModel.DataAnnotations.StringLength(255)]
        public string GroupCalculatorKey
        {
            get
            {
                return this._GroupCalculatorKey;
            }
            set
            {
                // Strings compare by value here, so assigning an equal string, or null over null,
                // raises no events and triggers no change detection.
                if (_GroupCalculatorKey != value)
                {
                    this.SendPropertyChanging();
                    this._GroupCalculatorKey = value;
                    this.SendPropertyChanged("GroupCalculatorKey");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #region Constructors

        /// <summary>
        /// The lazy loader and load invoker fields belong to the base class; this() has already set
        /// the type and subscribed the handler.
        /// </summary>
        public WagesGroupPayrollCategory(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
                                         ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// this() runs before Copy, so the new instance has its own handler subscription before the
        /// source's fields are copied in.
        /// </summary>
        protected WagesGroupPayrollCategory(WagesGroupPayrollCategory source) : this()
        {
            this.Copy(source);
        }

        #endregion

        #region Copy, Clone and Reset

        /// <summary>
        /// Copies the base class fields and GroupCalculatorKey, so a clone keeps the same key.
        /// </summary>
        protected void Copy(WagesGroupPayrollCategory other)
        {
            base.Copy(other);
            this._GroupCalculatorKey = other._GroupCalculatorKey;
        }

        public override PayrollCategoryType GetPayrollCategoryType()
        {
            return PayrollCategoryType.WagesGroup;
        }

        /// <summary>
        /// The clone carries the same GroupCalculatorKey and base fields but is a separate instance
        /// with its own subscription.
        /// </summary>
        public ISAPIWagesGroupPayrollCategory Clone()
        {
            return new WagesGroupPayrollCategory(this);
        }
        #endregion

        #region IBusinessObject members


        /// <summary>
        /// Each of these overrides runs or returns the base behaviour unchanged, so a wages group
        /// is inserted, attached, updated and deleted exactly as the base category is.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var objectList = base.GetListForAttach();
            return objectList;
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var objectChangeList = base.GetChangeListForDelete();
            return objectChangeList;
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var changeList = base.GetChangeListForUpdate();
            return changeList;
        }

        #endregion
    }
}

/*
 * Extends ReportableEmployeePaymentSummaryField with a Description string. Every constructor path
 * writes 2 into the inherited _Type field and subscribes the instance's PropertyChanged to
 * OnPropertyChangedEvent. Clone builds a copy through the protected copy constructor. That
 * constructor runs base.Copy and then copies Description, so a clone is a
 * NameableEmployeePaymentSummaryField carrying the source's Description.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Extensions;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// There are no comments for Huxley.BusinessLayer.Payroll.NameableEmployeePaymentSummaryField in the schema.
    /// </summary>
    [Serializable]
    public class NameableEmployeePaymentSummaryField : VALNEVIK.Huxley.BusinessLayer.Entities.ReportableEmployeePaymentSummaryField, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPINameableEmployeePaymentSummaryField, VALNEVIK.Huxley.API.Entities.PayrollAU.INameableEmployeePaymentSummaryField
    {
        private string _Description;

        #region OnCreated

        private void OnCreated()
        {
            // Subscribes the inherited handler to this instance's own PropertyChanged, so
            // Description changes also reach OnPropertyChangedEvent.
            PropertyChanged += OnPropertyChangedEvent;
        }

        #endregion

        public NameableEmployeePaymentSummaryField()
        {
            // The inherited field is written directly, so setting the type raises no events. The
            // value 2 matches NameableEmployeePaymentSummaryField_TypeId.
            _Type = 2;

            OnCreated();
        }

        public NameableEmployeePaymentSummaryField(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        [MappedAttribute]
        [StringLength(255)]
        [Column("Description")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                // String != compares contents, so only a real text change raises the events. A
                // switch between null and "" counts as a change.
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// this() runs first, so the type is set and the handler is subscribed before Copy
        /// overwrites fields from the source.
        /// </summary>
        protected NameableEmployeePaymentSummaryField(NameableEmployeePaymentSummaryField source) : this()
        {
            Copy(source);
        }

        /// <summary>
        /// base.Copy copies the base fields, then Description is copied so a clone keeps the
        /// source's Description.
        /// </summary>
        protected void Copy(NameableEmployeePaymentSummaryField other)
        {
            base.Copy(other);
            // Description is copied into the field, not through the setter, so copying raises no
            // Description events.
            _Description = other._Description;
        }

        public override ISAPIReportableEmployeePaymentSummaryField Clone()
        {
            return new NameableEmployeePaymentSummaryField(this);
        }


        /// <summary>
        /// Holds the same value 2 that the constructors write to _Type.
        /// </summary>
        [NonSerialized]
        public static int NameableEmployeePaymentSummaryField_TypeId = 2;
    }
}

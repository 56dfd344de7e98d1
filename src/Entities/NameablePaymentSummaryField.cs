/*
 * Extends StandardPaymentSummaryField with a Description string and writes 2 into the inherited
 * _Type field on construction. Clone returns a NameablePaymentSummaryField built by the protected
 * copy constructor. That constructor calls Copy, which runs base.Copy and then copies Description,
 * so the clone keeps the source's text. Unlike the employee variant, no constructor here
 * subscribes to PropertyChanged.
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
    /// There are no comments for Huxley.BusinessLayer.NameablePaymentSummaryField in the schema.
    /// </summary>
    [Serializable]
    public class NameablePaymentSummaryField : VALNEVIK.Huxley.BusinessLayer.Entities.StandardPaymentSummaryField, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPINameablePaymentSummaryField, VALNEVIK.Huxley.API.Entities.PayrollAU.INameablePaymentSummaryField
    {
        private string _Description;

        public NameablePaymentSummaryField()
        {
            // The inherited field is written directly, so no change events fire. The value 2
            // matches NameablePaymentSummaryField_TypeId.
            _Type = 2;
        }

        public NameablePaymentSummaryField(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // The change-detection service is not supplied here, so Description changes request no
            // change detection until it is set.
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
                // String comparison is by value; reassigning equal text does nothing, while null
                // versus "" counts as a change.
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        protected NameablePaymentSummaryField(NameablePaymentSummaryField source) : this()
        {
            // The parameterless constructor runs first to set the type before Copy overwrites
            // fields from the source.
            Copy(source);
        }

        /// <summary>
        /// Description is copied here along with the base fields, so Clone keeps the Description.
        /// </summary>
        protected void Copy(NameablePaymentSummaryField other)
        {
            base.Copy(other);
            // Written to the field directly, so copying raises no Description events.
            _Description = other._Description;
        }

        public override ISAPIReportablePaymentSummaryField Clone()
        {
            return new NameablePaymentSummaryField(this);
        }


        /// <summary>
        /// Holds the same value 2 that the constructor assigns to _Type.
        /// </summary>
        [NonSerialized]
        public static int NameablePaymentSummaryField_TypeId = 2;
    }
}

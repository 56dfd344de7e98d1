/*
 * Models a mapped action entity, derived from CreateFromTemplateAction, that refers to a cash
 * payment event template in two ways: the EventTemplateId column and a private navigation
 * property. Setting the navigation rewrites the id from the template's RealId, while TemplateId is
 * just a pass-through to EventTemplateId. Each setter that sees a change raises PropertyChanging,
 * writes the field, raises PropertyChanged and then forces change detection. Cloning runs the
 * default constructor first and then CopyEntity on the new instance.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EfCore = Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;




using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;






namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Represents an Action entity
    /// </summary>
    [Serializable]
    public class CreateCashPaymentEventFromTemplateAction : CreateFromTemplateAction, ISAPICreateCashPaymentEventFromTemplateAction
    {
        #region Private Fields
        private int _EventTemplateId;


        /// <summary>
        /// Left out of serialization, so a deserialized instance keeps only _EventTemplateId, not
        /// the loaded template object.
        /// </summary>
        [NonSerialized]
        private CashPaymentEventTemplate _CashPaymentEventTemplate;

        #endregion

        /// <summary>
        /// CreateCashPaymentEventFromTemplateActionTypeIds
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [NonSerialized]
        public static IEnumerable<int> CreateCashPaymentEventFromTemplateAction_TypeIds = new List<int> { 13, 14 };


        /// <summary>
        /// Initializes a new instance of the <see cref="CreateCashPaymentEventFromTemplateAction"/> class.
        /// </summary>
        public CreateCashPaymentEventFromTemplateAction()
        {
            _CashPaymentEventTemplate = null;
            // The default type is 13, the first of the two ids in
            // CreateCashPaymentEventFromTemplateAction_TypeIds.
            _Type = 13;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateCashPaymentEventFromTemplateAction"/> class.
        /// </summary>
        /// <param name="lazyLoader">The <see cref="ILazyLoader"/> instance.</param>
        /// <param name="loadInvoker">The <see cref="ILoadInvoker"/> instance.</param>
        public CreateCashPaymentEventFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // These are assigned after this() has run, so the default field setup is done first.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }




        /// <summary>
        /// Gets or sets the ActionEventTemplateId.
        /// </summary>
        [Mapped]
        [Column("EventTemplateId")]
        public int EventTemplateId
        {
            get
            {
                return _EventTemplateId;
            }
            set
            {
                // Assigning the value the field already holds raises no events and forces no
                // change detection.
                if (_EventTemplateId != value)
                {
                    SendPropertyChanging();
                    _EventTemplateId = value;
                    SendPropertyChanged("EventTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		[Mapped]
		private CashPaymentEventTemplate CashPaymentEventTemplate
		{
			get
			{
				// The lazy loader fills the navigation first, then the load invoker gets the
				// loaded value; with neither service set, this returns only what was assigned
				// directly, possibly null.
				if (_LazyLoader != null) { _LazyLoader.Load(this, "CashPaymentEventTemplate"); }
                if (_LoadInvoker != null) { _LoadInvoker.Invoke(this._CashPaymentEventTemplate); }
                return _CashPaymentEventTemplate;
			}
			set
			{
				// The comparison is by reference, so a different instance with equal data still
				// counts as a change.
				if (!ReferenceEquals(_CashPaymentEventTemplate, value))
				{
					SendPropertyChanging();
					_CashPaymentEventTemplate = value;
					SendPropertyChanged("CashPaymentEventTemplate");
                    if (value != null) {
                        // This writes the backing field directly, so only the
                        // "CashPaymentEventTemplate" change is announced. For example, a template
                        // whose RealId is 42 sets the id to 42.
                        _EventTemplateId = ((IEntityServices)value).RealId;
                        ((IEntityServices)this).ForceDetectChanges();
                    }
                    else
                    {
                        // Clearing the template resets the foreign key to 0.
                        _EventTemplateId = 0;
                        ((IEntityServices)this).ForceDetectChanges();
                    }
				}
			}
		}


        /// <summary>
        /// TemplateId 
        /// </summary>
        public override int TemplateId
        {
            get
            {
                return EventTemplateId;
            }
            set
            {
                // Setting the id through EventTemplateId keeps the equality check, the change
                // events and change detection for callers that go through the base TemplateId.
                EventTemplateId = value;
            }
        }

        /// <summary>
        /// Copy constructor - meets the requirements of the <see cref="IBusinessObject"/> interface.
        /// </summary>
        /// <param name="source">A source object.</param>
        protected CreateCashPaymentEventFromTemplateAction(CreateCashPaymentEventFromTemplateAction source)
            : this()
        {
            CopyEntity(source);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>An ISAPICreateCashPaymentEventFromTemplateAction cloned from this instance.</returns>
        public new ISAPICreateCashPaymentEventFromTemplateAction Clone()
        {
            // Because this method is declared with new, a call made through a base-class reference
            // runs the base Clone, not this one.
            return new CreateCashPaymentEventFromTemplateAction(this);
        }
    }
}

/*
 * Entity for an action that creates a sale event from a template stored in the EventTemplateId
 * column. A public id property and a private lazily loaded SaleEventTemplate navigation hold the
 * same link, with the navigation setter writing the template's RealId into the id field. Every
 * setter wraps its write in changing and changed notices and then forces change detection, but
 * only when the value differs. TemplateId exposes EventTemplateId through the base contract, and
 * Clone builds a copy through the protected constructor.
 */
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Core;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <exclude/>
    [Serializable]
    public class CreateSaleEventFromTemplateAction : CreateFromTemplateAction, ISAPICreateSaleEventFromTemplateAction
    {
        /// <exclude/>
        [NonSerialized]
        public static IEnumerable<int> CreateSaleEventFromTemplateAction_TypeIds =
            new List<int> { 9, 10 };

        /// <summary>
        /// Backing id of the sale event template; 0 once the navigation is set to null.
        /// </summary>
        private int _EventTemplateId;

        [NonSerialized]
        private SaleEventTemplate _SaleEventTemplate;

        /// <exclude/>
        public CreateSaleEventFromTemplateAction()
        {
            _SaleEventTemplate = null;
            // Uses 9, the first entry of CreateSaleEventFromTemplateAction_TypeIds, over the base
            // value 22.
            _Type = 9;
        }

        /// <exclude/>
        public CreateSaleEventFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <exclude/>
        [Mapped]
        [Column("EventTemplateId")]
        public int EventTemplateId
        {
            get { return _EventTemplateId; }
            set
            {
                // Returns silently on an equal id, with no notices and no forced change detection.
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
        private SaleEventTemplate SaleEventTemplate
        {
            get
            {
                // Requests a lazy load of the navigation by name before the field is returned; the
                // name must match the property.
                _LazyLoader?.Load(this, "SaleEventTemplate");
                _LoadInvoker?.Invoke(_SaleEventTemplate);
                return _SaleEventTemplate;
            }
            set
            {
                if (!ReferenceEquals(_SaleEventTemplate, value))
                {
                    SendPropertyChanging();
                    _SaleEventTemplate = value;
                    SendPropertyChanged("SaleEventTemplate");
                    // Sets the id field directly, so the EventTemplateId notice is not raised. A
                    // template with RealId 5 stores 5, and null stores 0.
                    _EventTemplateId = value != null ? ((IEntityServices)value).RealId : 0;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        public override int TemplateId { get => EventTemplateId; set => EventTemplateId = value; }

        /// <exclude/>
        protected CreateSaleEventFromTemplateAction(CreateSaleEventFromTemplateAction source) : this()
        {
            // Chaining to this() leaves type 9 and a null template in place before
            // CopyEntity(source).
            CopyEntity(source);
        }

        /// <exclude/>
        public ISAPICreateSaleEventFromTemplateAction Clone()
        {
            // A CreateFromTemplateAction-typed reference dispatches to the base Clone, which
            // throws, not to this method.
            return new CreateSaleEventFromTemplateAction(this);
        }
    }   
}

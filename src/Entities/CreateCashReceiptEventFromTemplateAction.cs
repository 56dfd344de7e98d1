/*
 * Entity for an action that builds a cash receipt event from a template, linked to that template
 * by the EventTemplateId column. Two properties hold the link: the public id and a private lazily
 * loaded template navigation whose setter keeps the id in step. Both setters follow the base
 * pattern of raising a changing notice, writing the field, raising a changed notice and then
 * forcing change detection. TemplateId sends the generic base contract to EventTemplateId, and
 * Clone builds a copy through the protected copy constructor.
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
    public class CreateCashReceiptEventFromTemplateAction : CreateFromTemplateAction, ISAPICreateCashReceiptEventFromTemplateAction
    {
        /// <exclude/>
        [NonSerialized]
        public static IEnumerable<int> CreateCashReceiptEventFromTemplateAction_TypeIds =
            new List<int> { 15, 16 };

        /// <summary>
        /// Backing value for EventTemplateId; it becomes 0 when the navigation setter receives
        /// null.
        /// </summary>
        private int _EventTemplateId;

        [NonSerialized]
        private CashReceiptEventTemplate _CashReceiptEventTemplate;

        /// <exclude/>
        public CreateCashReceiptEventFromTemplateAction()
        {
            _CashReceiptEventTemplate = null;
            // Overwrites the 22 set by the base constructor with 15, the first entry of
            // CreateCashReceiptEventFromTemplateAction_TypeIds.
            _Type = 15;
        }

        /// <exclude/>
        public CreateCashReceiptEventFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
                // Equal values return early, so writing the same id again raises no notices and
                // forces no change detection.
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
        private CashReceiptEventTemplate CashReceiptEventTemplate
        {
            get
            {
                // The EF Core lazy loader fetches the navigation by name before the field is read,
                // so the string must match the property name exactly.
                _LazyLoader?.Load(this, "CashReceiptEventTemplate");
                _LoadInvoker?.Invoke(_CashReceiptEventTemplate);
                return _CashReceiptEventTemplate;
            }
            set
            {
                if (!ReferenceEquals(_CashReceiptEventTemplate, value))
                {
                    SendPropertyChanging();
                    _CashReceiptEventTemplate = value;
                    SendPropertyChanged("CashReceiptEventTemplate");
                    // Writes the field directly and not through EventTemplateId, so only the
                    // template notice fires for the pair; a template whose RealId is 42 stores 42,
                    // and null stores 0.
                    _EventTemplateId = value != null ? ((IEntityServices)value).RealId : 0;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        public override int TemplateId { get => EventTemplateId; set => EventTemplateId = value; }

        /// <exclude/>
        protected CreateCashReceiptEventFromTemplateAction(CreateCashReceiptEventFromTemplateAction source) : this()
        {
            // Because this() runs first, _Type is 15 and the template field is null before
            // CopyEntity(source) runs.
            CopyEntity(source);
        }

        /// <exclude/>
        public ISAPICreateCashReceiptEventFromTemplateAction Clone()
        {
            // A caller holding a CreateFromTemplateAction reference reaches the base Clone, which
            // throws NotSupportedException, and not this method.
            return new CreateCashReceiptEventFromTemplateAction(this);
        }
    }   
}

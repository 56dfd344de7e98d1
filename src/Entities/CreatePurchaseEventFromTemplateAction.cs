/*
 * Entity for an action that makes a purchase event from a template identified by the
 * EventTemplateId column. A public id property and a private lazily loaded template navigation
 * share the same backing id, and the navigation setter derives the id from the assigned template.
 * Setters raise changing and changed notices and then force change detection, but only when the
 * value really changes. TemplateId maps the base contract onto EventTemplateId, and Clone returns
 * a copy built by the protected copy constructor.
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
    public class CreatePurchaseEventFromTemplateAction : CreateFromTemplateAction, ISAPICreatePurchaseEventFromTemplateAction
    {
        /// <exclude/>
        [NonSerialized]
        public static IEnumerable<int> CreatePurchaseEventFromTemplateAction_TypeIds =
            new List<int> { 11, 12 };

        /// <summary>
        /// Id of the linked purchase event template; 0 when the navigation is cleared.
        /// </summary>
        private int _EventTemplateId;

        [NonSerialized]
        private PurchaseEventTemplate _PurchaseEventTemplate;

        /// <exclude/>
        public CreatePurchaseEventFromTemplateAction()
        {
            _PurchaseEventTemplate = null;
            // Replaces the base default of 22 with 11, the first entry of
            // CreatePurchaseEventFromTemplateAction_TypeIds.
            _Type = 11;
        }

        /// <exclude/>
        public CreatePurchaseEventFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
                // Skips notices and change detection when the new id equals the current one.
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
        private PurchaseEventTemplate PurchaseEventTemplate
        {
            get
            {
                // Asks the EF Core lazy loader to fill the navigation by name before returning the
                // field; renaming the property needs the string changed too.
                _LazyLoader?.Load(this, "PurchaseEventTemplate");
                _LoadInvoker?.Invoke(_PurchaseEventTemplate);
                return _PurchaseEventTemplate;
            }
            set
            {
                if (!ReferenceEquals(_PurchaseEventTemplate, value))
                {
                    SendPropertyChanging();
                    _PurchaseEventTemplate = value;
                    SendPropertyChanged("PurchaseEventTemplate");
                    // Assigns the id field directly, so no separate EventTemplateId notice fires.
                    // RealId 15 on the template stores 15, and a null template stores 0.
                    _EventTemplateId = value != null ? ((IEntityServices)value).RealId : 0;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        public override int TemplateId { get => EventTemplateId; set => EventTemplateId = value; }

        /// <exclude/>
        protected CreatePurchaseEventFromTemplateAction(CreatePurchaseEventFromTemplateAction source) : this()
        {
            // The chained this() sets type 11 and a null template before CopyEntity(source) runs.
            CopyEntity(source);
        }

        /// <exclude/>
        public ISAPICreatePurchaseEventFromTemplateAction Clone()
        {
            // Hides the base Clone rather than overriding it, so calling Clone on a
            // CreateFromTemplateAction reference still throws.
            return new CreatePurchaseEventFromTemplateAction(this);
        }
    }   
}

/*
 * Entity for an action that creates a purchase quote from a purchase quote template, linked by the
 * PurchaseQuoteTemplateId column. The public id and a private lazily loaded navigation are two
 * views of one link: assigning a template stores its RealId, and a null template stores 0. Setters
 * raise a changing notice, write, raise a changed notice and force change detection, and skip all
 * of it for unchanged values. TemplateId maps the base contract onto PurchaseQuoteTemplateId, and
 * Clone copies through a protected constructor.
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
    public class CreatePurchaseQuoteFromTemplateAction : CreateFromTemplateAction, ISAPICreatePurchaseQuoteFromTemplateAction
    {
        /// <exclude/>
        [NonSerialized]
        public static IEnumerable<int> CreatePurchaseQuoteFromTemplateAction_TypeIds =
            new List<int> { 7, 8 };

        /// <summary>
        /// Backing id of the linked quote template, reset to 0 when the navigation is cleared.
        /// </summary>
        private int _PurchaseQuoteTemplateId;

        [NonSerialized]
        private PurchaseQuoteTemplate _PurchaseQuoteTemplate;

        /// <exclude/>
        public CreatePurchaseQuoteFromTemplateAction()
        {
            _PurchaseQuoteTemplate = null;
            // 7 is the first id in CreatePurchaseQuoteFromTemplateAction_TypeIds and overwrites
            // the 22 set by the base constructor.
            _Type = 7;
        }

        /// <exclude/>
        public CreatePurchaseQuoteFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <exclude/>
        [Mapped]
        [Column("PurchaseQuoteTemplateId")]
        public int PurchaseQuoteTemplateId
        {
            get { return _PurchaseQuoteTemplateId; }
            set
            {
                // When the id is unchanged, no notices fire and no change detection is forced.
                if (_PurchaseQuoteTemplateId != value)
                {
                    SendPropertyChanging();
                    _PurchaseQuoteTemplateId = value;
                    SendPropertyChanged("PurchaseQuoteTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private PurchaseQuoteTemplate PurchaseQuoteTemplate
        {
            get
            {
                // Each read triggers the lazy loader for the named navigation first, so the string
                // must match the property name.
                _LazyLoader?.Load(this, "PurchaseQuoteTemplate");
                _LoadInvoker?.Invoke(_PurchaseQuoteTemplate);
                return _PurchaseQuoteTemplate;
            }
            set
            {
                if (!ReferenceEquals(_PurchaseQuoteTemplate, value))
                {
                    SendPropertyChanging();
                    _PurchaseQuoteTemplate = value;
                    SendPropertyChanged("PurchaseQuoteTemplate");
                    // Writes the field rather than the id property, so only the template notice is
                    // raised. RealId 12 yields 12, and null yields 0.
                    _PurchaseQuoteTemplateId = value != null ? ((IEntityServices)value).RealId : 0;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        public override int TemplateId { get => PurchaseQuoteTemplateId; set => PurchaseQuoteTemplateId = value; }

        /// <exclude/>
        protected CreatePurchaseQuoteFromTemplateAction(CreatePurchaseQuoteFromTemplateAction source) : this()
        {
            // this() sets type 7 and a null template first, and CopyEntity(source) then runs on
            // that fresh instance.
            CopyEntity(source);
        }

        /// <exclude/>
        public ISAPICreatePurchaseQuoteFromTemplateAction Clone()
        {
            // Hides the base Clone; a base-typed call still reaches the version that throws.
            return new CreatePurchaseQuoteFromTemplateAction(this);
        }
    }   
}

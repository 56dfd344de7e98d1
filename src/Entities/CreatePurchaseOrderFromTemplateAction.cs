/*
 * Entity for an action that creates a purchase order from a purchase order template, linked by the
 * PurchaseOrderTemplateId column. The id property and the private template navigation refer to one
 * link, and setting the navigation rewrites the id from the template's RealId. Each setter
 * notifies before and after the write and forces change detection, but only on a real change.
 * TemplateId forwards the base contract to PurchaseOrderTemplateId, and Clone builds a copy by
 * running the default constructor and then CopyEntity.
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
    public class CreatePurchaseOrderFromTemplateAction : CreateFromTemplateAction, ISAPICreatePurchaseOrderFromTemplateAction
    {
        /// <exclude/>
        [NonSerialized]
        public static IEnumerable<int> CreatePurchaseOrderFromTemplateAction_TypeIds =
            new List<int> { 5, 6 };

        /// <summary>
        /// Backing id for the purchase order template; 0 after the navigation is set to null.
        /// </summary>
        private int _PurchaseOrderTemplateId;

        [NonSerialized]
        private PurchaseOrderTemplate _PurchaseOrderTemplate;

        /// <exclude/>
        public CreatePurchaseOrderFromTemplateAction()
        {
            _PurchaseOrderTemplate = null;
            // Sets 5, the first of the ids 5 and 6 listed for this class, replacing the base
            // default of 22.
            _Type = 5;
        }

        /// <exclude/>
        public CreatePurchaseOrderFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <exclude/>
        [Mapped]
        [Column("PurchaseOrderTemplateId")]
        public int PurchaseOrderTemplateId
        {
            get { return _PurchaseOrderTemplateId; }
            set
            {
                // Equal ids return without notices, so repeated assignment causes no change
                // detection.
                if (_PurchaseOrderTemplateId != value)
                {
                    SendPropertyChanging();
                    _PurchaseOrderTemplateId = value;
                    SendPropertyChanged("PurchaseOrderTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private PurchaseOrderTemplate PurchaseOrderTemplate
        {
            get
            {
                // Lazy-loads the navigation by its property name before reading the field; the
                // string and the property name must stay identical.
                _LazyLoader?.Load(this, "PurchaseOrderTemplate");
                _LoadInvoker?.Invoke(_PurchaseOrderTemplate);
                return _PurchaseOrderTemplate;
            }
            set
            {
                if (!ReferenceEquals(_PurchaseOrderTemplate, value))
                {
                    SendPropertyChanging();
                    _PurchaseOrderTemplate = value;
                    SendPropertyChanged("PurchaseOrderTemplate");
                    // Updates the id field directly, skipping the PurchaseOrderTemplateId setter
                    // and its notice. A template with RealId 30 stores 30, and null stores 0.
                    _PurchaseOrderTemplateId = value != null ? ((IEntityServices)value).RealId : 0;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        public override int TemplateId { get => PurchaseOrderTemplateId; set => PurchaseOrderTemplateId = value; }

        /// <exclude/>
        protected CreatePurchaseOrderFromTemplateAction(CreatePurchaseOrderFromTemplateAction source) : this()
        {
            // Runs this() so _Type is 5 and the template field is null before CopyEntity(source).
            CopyEntity(source);
        }

        /// <exclude/>
        public ISAPICreatePurchaseOrderFromTemplateAction Clone()
        {
            // Called through a CreateFromTemplateAction reference, the base Clone runs instead and
            // throws NotSupportedException.
            return new CreatePurchaseOrderFromTemplateAction(this);
        }
    }   
}

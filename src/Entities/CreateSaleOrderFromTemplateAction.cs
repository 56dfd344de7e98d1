/*
 * Entity for an action that creates a sale order from a sale order template, linked by the
 * SaleOrderTemplateId column. The public id and a private template navigation share one link:
 * reading the navigation lazy-loads it, and setting it writes the template's RealId, or 0 for
 * null, into the id field. Setters notify before and after each real change and then force change
 * detection. TemplateId forwards the base contract to SaleOrderTemplateId, and Clone returns a
 * copy made by the default constructor followed by CopyEntity.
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
    public class CreateSaleOrderFromTemplateAction : CreateFromTemplateAction, ISAPICreateSaleOrderFromTemplateAction
    {
        /// <exclude/>
        [NonSerialized]
        public static IEnumerable<int> CreateSaleOrderFromTemplateAction_TypeIds =
            new List<int> { 1, 2 };

        /// <summary>
        /// Backing id of the sale order template; set to 0 when the navigation receives null.
        /// </summary>
        private int _SaleOrderTemplateId;

        [NonSerialized]
        private SaleOrderTemplate _SaleOrderTemplate;

        /// <exclude/>
        public CreateSaleOrderFromTemplateAction()
        {
            _SaleOrderTemplate = null;
            // 1 is the first of the ids 1 and 2 listed for this class and replaces the base
            // default of 22.
            _Type = 1;
        }

        /// <exclude/>
        public CreateSaleOrderFromTemplateAction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <exclude/>
        [Mapped]
        [Column("SaleOrderTemplateId")]
        public int SaleOrderTemplateId
        {
            get { return _SaleOrderTemplateId; }
            set
            {
                // An unchanged id skips the notices and the forced change detection.
                if (_SaleOrderTemplateId != value)
                {
                    SendPropertyChanging();
                    _SaleOrderTemplateId = value;
                    SendPropertyChanged("SaleOrderTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private SaleOrderTemplate SaleOrderTemplate
        {
            get
            {
                // The navigation is lazy-loaded by its property name before the field is read, so
                // renaming the property means changing the string.
                _LazyLoader?.Load(this, "SaleOrderTemplate");
                _LoadInvoker?.Invoke(_SaleOrderTemplate);
                return _SaleOrderTemplate;
            }
            set
            {
                if (!ReferenceEquals(_SaleOrderTemplate, value))
                {
                    SendPropertyChanging();
                    _SaleOrderTemplate = value;
                    SendPropertyChanged("SaleOrderTemplate");
                    // Writes the id field directly, so only the SaleOrderTemplate notice fires.
                    // RealId 3 on the template stores 3, and null stores 0.
                    _SaleOrderTemplateId = value != null ? ((IEntityServices)value).RealId : 0;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <exclude/>
        public override int TemplateId { get => SaleOrderTemplateId; set => SaleOrderTemplateId = value; }

        /// <exclude/>
        protected CreateSaleOrderFromTemplateAction(CreateSaleOrderFromTemplateAction source) : this()
        {
            // this() sets type 1 and a null template before CopyEntity(source) runs.
            CopyEntity(source);
        }

        /// <exclude/>
        public ISAPICreateSaleOrderFromTemplateAction Clone()
        {
            // This Clone hides the base one, so a call through a base reference throws
            // NotSupportedException.
            return new CreateSaleOrderFromTemplateAction(this);
        }
    }   
}

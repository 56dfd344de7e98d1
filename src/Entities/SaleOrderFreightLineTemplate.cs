using System;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// SaleOrderFreightLineTemplate
    /// </summary>
    [Serializable]
    public partial class SaleOrderFreightLineTemplate : SaleOrderFinancialLineTemplate, ISAPISaleOrderFreightLineTemplate
    {
        /// <summary>
        /// Subscribes this instance to its own change events; the financial template base also
        /// subscribes and zeroes Amount.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderFreightLineTemplate" /> class.
        /// </summary>
        public SaleOrderFreightLineTemplate()
        {
            // Runs after the SaleOrderFinancialLineTemplate constructor and replaces its
            // HeaderFinancial type with HeaderFreight.
            _Type = (int)SaleOrderLineType.HeaderFreight;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderFreightLineTemplate" /> class.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">The load invoker.</param>
        public SaleOrderFreightLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Create a copy of the current instance (prior to data being modified).
        /// </summary>
        protected SaleOrderFreightLineTemplate(SaleOrderFreightLineTemplate source) : this()
        {
            // Unlike the financial template copy constructor, Parent is not copied here; only
            // entity data comes from the source.
            CopyEntity(source);
        }

        public override ISAPISaleOrderLineTemplateBase Clone()
        {
            return new SaleOrderFreightLineTemplate(this);
        }

        /// <summary>
        /// Single type code for freight templates, one of the codes in the base class's
        /// SaleOrderFinancialLineTemplate_TypeIds.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderFreightLineTemplate_TypeId = (int)SaleOrderLineType.HeaderFreight;
    }
}

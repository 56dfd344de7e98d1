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
    /// SaleOrderHeaderLineTemplate
    /// </summary>
    [Serializable]
    public partial class SaleOrderHeaderLineTemplate : SaleOrderLineTemplateBase, ISAPISaleOrderHeaderLineTemplate
    {
        /// <summary>
        /// Subscribes this instance to its own change events.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderHeaderLineTemplate" /> class.
        /// </summary>
        public SaleOrderHeaderLineTemplate()
        {
            // Same HeaderQuote code as SaleOrderHeaderLine, so a template line and an order line
            // of this kind share one type value.
            _Type = (int)SaleOrderLineType.HeaderQuote;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderHeaderLineTemplate" /> class.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">The load invoker.</param>
        public SaleOrderHeaderLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            // Stores the loaders after this() has set the type and wired the change event.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Create a copy of the current instance (prior to data being modified).
        /// </summary>
        protected SaleOrderHeaderLineTemplate(SaleOrderHeaderLineTemplate source) : this()
        {
            // Only entity data is copied; Parent is not set from the source here.
            CopyEntity(source);
        }

        public override ISAPISaleOrderLineTemplateBase Clone()
        {
            return new SaleOrderHeaderLineTemplate(this);
        }

        /// <summary>
        /// Type code for header templates; equal to SaleOrderHeaderLine_TypeId.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderHeaderLineTemplate_TypeId = (int)SaleOrderLineType.HeaderQuote;
    }
}

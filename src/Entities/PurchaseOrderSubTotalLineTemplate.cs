using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseOrderSubTotalLineTemplate : PurchaseOrderLineTemplateBase,
        ISAPIPurchaseOrderSubTotalLineTemplate,
        IPurchaseOrderSubTotalLineTemplate,
        ISubTotalLine<IPurchaseOrderLineTemplateBase>,
        ISubTotalLine,
        IDescriptionLine
    {
        /// <summary>
        /// The <see cref="PurchaseOrderSubTotalLineTemplate_TypeId" /> id value for the <see cref="PurchaseOrderSubTotalLineTemplate" /> entity
        /// </summary>
        [NonSerialized]
        public static int PurchaseOrderSubTotalLineTemplate_TypeId = 3;

        #region Constructors

        /// <summary>
        /// Executes custom logic after the constructor has run.
        /// Also sets event handlers.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderSubTotalLineTemplate" /> class.
        /// </summary>
        public PurchaseOrderSubTotalLineTemplate()
        {
            // This matches PurchaseOrderSubTotalLineTemplate_TypeId and must change with it.
            _Type = 3;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderSubTotalLineTemplate" /> class.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">The load invoker.</param>
        public PurchaseOrderSubTotalLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected IList<IPurchaseOrderLineTemplateBase> _lines { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderSubTotalLineTemplate" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        protected PurchaseOrderSubTotalLineTemplate(PurchaseOrderSubTotalLineTemplate source)
            : this()
        {
            // CopyEntity does not carry over _lines, so a cloned template starts with no lines
            // until SetLines is called.
            CopyEntity(source);
        }

        #endregion
        
        public override ISAPIPurchaseOrderLineTemplateBase Clone()
        {
            return new PurchaseOrderSubTotalLineTemplate(this);
        }

        #region Implementation of IPurchaseOrderSubTotalLineTemplate

        /// <summary>
        /// The subtotal amount; the sum amount of combined template lines.
        /// Subtotal amounts are those that include the amounts of all lines beginning after the previous subtotal line.
        /// </summary>
        /// <remarks>
        /// Templates contain no financial data, therefore none is present here.
        /// </remarks>
        /// <value>The sub total amount.</value>
        IAmount IPurchaseOrderSubTotalLineTemplate.SubTotal => throw new NotSupportedException();

        #endregion

        #region Implementation of ISubTotalLine

        /// <summary>
        /// The subtotal amount; the sum amount of combined template lines.
        /// Subtotal amounts are those that include the amounts of all lines beginning after the previous subtotal line.
        /// </summary>
        /// <remarks>
        /// Templates contain no financial data, therefore none is present here.
        /// </remarks>
        /// <value>The sub total amount.</value>
        IAmount ISubTotalLine.SubTotal => throw new NotSupportedException();

        /// <summary>
        /// The subtotal amount; the sum amount of combined template lines.
        /// Subtotal amounts are those that include the amounts of all lines beginning after the previous subtotal line.
        /// </summary>
        /// <remarks>
        /// Templates contain no financial data, therefore none is present here.
        /// </remarks>
        /// <value>The sub total amount.</value>
        decimal ISubTotalLine.SubTotalForeign => throw new NotSupportedException();

        #endregion

        /// <summary>
        /// The lines are held only for the template's own bookkeeping. No total is ever calculated
        /// from them, since every total member throws.
        /// </summary>
        public void SetLines(IList<IPurchaseOrderLineTemplateBase> collection)
        {
            _lines = collection;
        }
    }
}

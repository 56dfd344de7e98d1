using Microsoft.CSharp.RuntimeBinder;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// SaleOrderFreightLine
    /// </summary>
    [Serializable]
    public partial class SaleOrderFreightLine : SaleOrderFinancialLine, ISAPISaleOrderFreightLine
    {
        /// <summary>
        /// Type code stored in _Type for every freight line, including those built by
        /// CreateFromDynamic.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderFreightLine_TypeId = (int)SaleOrderLineType.HeaderFreight;

        #region Fields
        #endregion

        /// <summary>
        /// Subscribes this instance to its own change events; the base class constructor does the
        /// same on its side.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderFreightLine" /> class.
        /// </summary>
        public SaleOrderFreightLine()
        {
            // Runs after the SaleOrderFinancialLine constructor, so it replaces any type set there
            // with HeaderFreight.
            _Type = (int) SaleOrderLineType.HeaderFreight;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderFreightLine" /> class.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">The load invoker.</param>
        public SaleOrderFreightLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Create a copy of the current instance (prior to data being modified).
        /// </summary>
        protected SaleOrderFreightLine(SaleOrderFreightLine source) : this()
        {
            // Copies the data fields from the source line; the copy keeps the freight type set by
            // this().
            Copy(source);
        }

        public override ISAPISaleOrderLineBase Clone()
        {
            return new SaleOrderFreightLine(this);
        }

        #region Implementation of ISaleOrderFreightLine

        /// <summary>
        /// Hides the base factory so callers get a SaleOrderFreightLine; the base static method
        /// fills it in from the dynamic quote line.
        /// </summary>
        public new static SaleOrderFreightLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            SaleOrderFreightLine saleOrderFreightLine = new SaleOrderFreightLine();
            SaleOrderFinancialLine.CreateFromDynamic(saleOrderFreightLine, dynamicQuoteLine);
            return saleOrderFreightLine;
        }
        #endregion
    }
}

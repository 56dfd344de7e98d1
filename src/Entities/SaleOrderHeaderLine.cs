using Microsoft.CSharp.RuntimeBinder;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// SaleOrderHeaderLine
    /// </summary>
    [Serializable]
    public partial class SaleOrderHeaderLine : SaleOrderLineBase, ISAPISaleOrderHeaderLine
    {
        /// <summary>
        /// Header lines use the HeaderQuote type code; the template counterpart uses the same
        /// value.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderHeaderLine_TypeId = (int)SaleOrderLineType.HeaderQuote;

        #region Fields
        #endregion

        /// <summary>
        /// Subscribes this instance to its own change events.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderHeaderLine" /> class.
        /// </summary>
        public SaleOrderHeaderLine()
        {
            // Type is fixed at construction; CreateFromDynamic and the copy constructor both go
            // through here.
            _Type = (int) SaleOrderLineType.HeaderQuote;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaleOrderHeaderLine" /> class.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">The load invoker.</param>
        public SaleOrderHeaderLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Create a copy of the current instance (prior to data being modified).
        /// </summary>
        protected SaleOrderHeaderLine(SaleOrderHeaderLine source) : this()
        {
            // Copies the data fields from the source line; the clone keeps the HeaderQuote type
            // set by this().
            Copy(source);
        }

        public override ISAPISaleOrderLineBase Clone()
        {
            return new SaleOrderHeaderLine(this);
        }

        #region Implementation of ISaleOrderHeaderLine

        /// <summary>
        /// Hides the base factory so callers get a SaleOrderHeaderLine; the base static method
        /// fills the common line fields from the dynamic quote line.
        /// </summary>
        public new static SaleOrderHeaderLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            SaleOrderHeaderLine saleOrderHeaderLine = new SaleOrderHeaderLine();
            SaleOrderLineBase.CreateFromDynamic(saleOrderHeaderLine, dynamicQuoteLine);
            return saleOrderHeaderLine;
        }
        #endregion
    }
}

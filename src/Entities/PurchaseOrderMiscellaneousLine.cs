/*
 * A miscellaneous purchase order line with type id 10, built on PurchaseOrderFinancialLine. Its
 * constructors set _Type and subscribe OnPropertyChangedEvent, and the lazy-loading one then
 * stores the loader and invoker. Clone copies through the protected constructor. CreateFromDynamic
 * builds an empty typed instance, passes it to the financial-line helper along with the dynamic
 * input, and returns that same instance.
 */
using System;
using System.Data.Common;
using System.ServiceModel;
using VALNEVIK.Huxley.Utilities.Cryptography;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseOrderMiscellaneousLine : PurchaseOrderFinancialLine, ISAPIPurchaseOrderMiscellaneousLine, IPurchaseOrderMiscellaneousLine
    {
        /// <summary>
        /// Parameterless Constructor
        /// </summary>
        public PurchaseOrderMiscellaneousLine()
        {
            // Assigned after the base constructor has run, so this value replaces whatever type
            // the base set.
            _Type = PurchaseOrderMiscellaneousLine_TypeId;

            OnCreated();
        }

        public PurchaseOrderMiscellaneousLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
        : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        private void OnCreated()
        {
             PropertyChanged += OnPropertyChangedEvent;
        }

        #region Copy

        protected PurchaseOrderMiscellaneousLine(PurchaseOrderMiscellaneousLine source)
            : this()
        {
            // Copy receives the source only after this() has set the type and the handler
            // subscription.
            Copy(source);
        }

        public override ISAPIPurchaseOrderLineBase Clone()
        {
            return new PurchaseOrderMiscellaneousLine(this);
        }
        #endregion Copy

        #region Dynamic Constructors

        public static PurchaseOrderMiscellaneousLine CreateFromDynamic(dynamic dynamicOrderLine)
        {
            var purchaseOrderMiscellaneousLine = new PurchaseOrderMiscellaneousLine();
            PurchaseOrderFinancialLine.CreateFromDynamic(purchaseOrderMiscellaneousLine, dynamicOrderLine);
            return purchaseOrderMiscellaneousLine;
        }

        #endregion Dynamic Constructors

        [NonSerialized]
        public static int PurchaseOrderMiscellaneousLine_TypeId = 10;
    } // end Entity Base Class
}

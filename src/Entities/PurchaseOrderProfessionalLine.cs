/*
 * A professional purchase order line with type id 11, built on PurchaseOrderFinancialLine. Its
 * constructors set _Type and subscribe OnPropertyChangedEvent, and the lazy-loading one then
 * stores the loader and invoker. Clone copies through the protected constructor. CreateFromDynamic
 * creates an empty typed instance, hands it to the financial-line helper with the dynamic input,
 * and returns that same instance.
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
    public class PurchaseOrderProfessionalLine : PurchaseOrderFinancialLine, ISAPIPurchaseOrderProfessionalLine, IPurchaseOrderProfessionalLine
    {
        /// <summary>
        /// Parameterless Constructor
        /// </summary>
        public PurchaseOrderProfessionalLine()
        {
            // Assigned after the base constructor has run, so this value replaces whatever type
            // the base set.
            _Type = PurchaseOrderProfessionalLine_TypeId;

            OnCreated();
        }

        public PurchaseOrderProfessionalLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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

        protected PurchaseOrderProfessionalLine(PurchaseOrderProfessionalLine source)
            : this()
        {
            // Copy receives the source only after this() has set the type and the handler
            // subscription.
            Copy(source);
        }

        public override ISAPIPurchaseOrderLineBase Clone()
        {
            return new PurchaseOrderProfessionalLine(this);
        }
        #endregion Copy

        #region Dynamic Constructors

        public static PurchaseOrderProfessionalLine CreateFromDynamic(dynamic dynamicOrderLine)
        {
            var dynamicPurchaseOrderLine = new PurchaseOrderProfessionalLine();
            PurchaseOrderFinancialLine.CreateFromDynamic(dynamicPurchaseOrderLine, dynamicOrderLine);
            return dynamicPurchaseOrderLine;
        }

        #endregion Dynamic Constructors

        [NonSerialized]
        public static int PurchaseOrderProfessionalLine_TypeId = 11;
    } // end Entity Base Class
}

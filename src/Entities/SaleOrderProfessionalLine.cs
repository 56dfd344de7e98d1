/*
 * Order-line entity of the professional kind, with discriminator 12, adding construction, cloning
 * and a factory from a dynamic quote line to the financial line it derives from.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using Core;
    using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.Utilities.Context;

    [Serializable]
    public partial class SaleOrderProfessionalLine : SaleOrderFinancialLine, ISAPISaleOrderProfessionalLine
    {
        /// <summary>
        /// Same value as the constructor writes into _Type.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderProfessionalLine_TypeId = 12;

        public SaleOrderProfessionalLine()
        {
            // This body runs after the base constructors, so 12 replaces any discriminator they
            // stored.
            _Type = 12;
        }

        /// <summary>
        /// The default setup runs first, then the inherited loader and invoker fields are set.
        /// </summary>
        public SaleOrderProfessionalLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this()
        {
            base._LazyLoader = lazyLoader;
            base._LoadInvoker = loadInvoker;
        }

        protected SaleOrderProfessionalLine(SaleOrderProfessionalLine other): this()
        {
            Copy(other);
        }

        public override ISAPISaleOrderLineBase Clone()
        {
            return new SaleOrderProfessionalLine(this);
        }

        /// <summary>
        /// The dynamic argument makes the inner CreateFromDynamic call bind at run time to the
        /// two-argument overload that fills the new line.
        /// </summary>
        public static SaleOrderProfessionalLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            var result = new SaleOrderProfessionalLine();
            CreateFromDynamic(result, dynamicQuoteLine);

            return result;
        }
    }
}

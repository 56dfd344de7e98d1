/*
 * Order-line entity of the miscellaneous kind, with discriminator 11, adding construction, cloning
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
    public partial class SaleOrderMiscellaneousLine : SaleOrderFinancialLine, ISAPISaleOrderMiscellaneousLine
    {
        /// <summary>
        /// Same value as the constructor writes into _Type.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderMiscellaneousLine_TypeId = 11;

        public SaleOrderMiscellaneousLine()
        {
            // This body runs after the base constructors, so 11 replaces any discriminator they
            // stored.
            _Type = 11;
        }

        /// <summary>
        /// The default setup runs first, then the inherited loader and invoker fields are set.
        /// </summary>
        public SaleOrderMiscellaneousLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this()
        {
            base._LazyLoader = lazyLoader;
            base._LoadInvoker = loadInvoker;
        }

        protected SaleOrderMiscellaneousLine(SaleOrderMiscellaneousLine other): this()
        {
            Copy(other);
        }

        public override ISAPISaleOrderLineBase Clone()
        {
            return new SaleOrderMiscellaneousLine(this);
        }

        /// <summary>
        /// Because the argument is dynamic, the inner CreateFromDynamic call binds at run time to
        /// the two-argument overload, which fills the new line.
        /// </summary>
        public static SaleOrderMiscellaneousLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            var result = new SaleOrderMiscellaneousLine();
            CreateFromDynamic(result, dynamicQuoteLine);

            return result;
        }
    }
}

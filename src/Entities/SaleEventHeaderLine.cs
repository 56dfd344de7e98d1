/*
 * Sale event header line of type 20, built directly on SaleEventLineBase without the amount and
 * tax facet of the financial lines. It adds cloning and creation from a dynamic record.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleEventHeaderLine : SaleEventLineBase,
        ISAPISaleEventHeaderLine,
        ISaleEventHeaderLine
    {
        /// <summary> (Serializable) type identifier for the header line type.</summary>
        [NonSerialized] public static int SaleEventHeaderLine_TypeId = 20;

        /// <summary> The no argument constructor. </summary>
        public SaleEventHeaderLine()
        {
            // Fixed header type, the same value as the static SaleEventHeaderLine_TypeId.
            this._Type = 20;
        }

        /// <summary> The 2 argument constructor. </summary>
        /// <param name="lazyLoader">          The lazy loader. </param>
        /// <param name="loadInvoker"> The load invoker. </param>
        public SaleEventHeaderLine(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        protected SaleEventHeaderLine(SaleEventHeaderLine other) : this()
        {
            // Copy here comes from SaleEventLineBase, since this class defines none of its own.
            Copy(other);
        }

        public override ISAPISaleEventLineBase Clone()
        {
            // Cloning goes through the copy constructor and returns a new header line.
            return new SaleEventHeaderLine(this);
        }

        internal static SaleEventHeaderLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            // A fresh instance supplies type 20, and the base helper then fills it from the
            // dynamic line and the tax transaction.
            var result = new SaleEventHeaderLine();

            SaleEventLineBase.CreateFromDynamic(result, businessEventLine, taxTransaction);

            return result;
        }
    }
}

/*
 * Financial sale event line of freight type 22. It adds cloning and creation from a dynamic record
 * on top of the amount and tax handling it inherits from SaleEventFinancialLine.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleEventFreightLine : SaleEventFinancialLine,
        ISAPISaleEventFreightLine,
        ISaleEventFreightLine
    {
        /// <summary> (Serializable) identifier for the sale event freight line type. type.</summary>
        [NonSerialized] public static int SaleEventFreightLine_TypeId = 22;

        /// <summary> The no argument constructor. </summary>
        public SaleEventFreightLine()
        {
            // The base constructor has already set type 85 and a zero amount; this line overwrites
            // only the type.
            this._Type = 22;
        }

        /// <summary> The 2 argument constructor. </summary>
        /// <param name="lazyLoader">          The lazy loader. </param>
        /// <param name="loadInvoker"> The load invoker. </param>
        public SaleEventFreightLine(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        protected SaleEventFreightLine(SaleEventFreightLine other) : this()
        {
            // Copy is the inherited financial-line copy, so the parent, the tax facet and the
            // entity values all come from the source.
            Copy(other);
        }

        public override ISAPISaleEventLineBase Clone()
        {
            // Cloning goes through the copy constructor, so the clone gets its own tax facet bound
            // to itself.
            return new SaleEventFreightLine(this);
        }

        internal static SaleEventFreightLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            // A fresh instance supplies the freight type, and the shared base helper then fills it
            // from the dynamic line and the tax transaction.
            var result = new SaleEventFreightLine();

            SaleEventLineBase.CreateFromDynamic(result, businessEventLine, taxTransaction);

            return result;
        }
    }
}

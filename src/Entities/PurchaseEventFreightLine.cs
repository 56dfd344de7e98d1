/*
 * Defines the freight purchase event line, a financial line with type id 16. It adds only cloning
 * and a factory that builds a line from a dynamic source record.
 */
using System;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entity class PurchaseEventFreightLine.  
    /// </summary>
    [Serializable]
    public class PurchaseEventFreightLine : PurchaseEventFinancialLine,
                                                    ISAPIPurchaseEventFreightLine
    {
        [NonSerialized]
        public static int PurchaseEventFreightLine_TypeId = 16;

        #region Constructors

        public PurchaseEventFreightLine()
        {
            // Runs after the financial line constructor, so 84 is replaced with 16 and Amount is
            // left at 0.
            _Type = PurchaseEventFreightLine_TypeId;
        }

        public PurchaseEventFreightLine(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, 
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region Copy Constructor / Clone

        protected PurchaseEventFreightLine(PurchaseEventFreightLine other)
            : this()
        {
            Copy(other);
        }

        /// <summary>
        /// The copy constructor calls this() and then Copy, so the clone starts as a fresh freight
        /// line. It is then filled from this one, including a tax facet bound to the clone.
        /// </summary>
        public override ISAPIPurchaseEventLineBase Clone()
        {
            return new PurchaseEventFreightLine(this);
        }
        #endregion

        internal static PurchaseEventFreightLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            // Default construction supplies type 16 and a zero amount. The shared financial helper
            // then sets IsReimbursed and passes the rest to the base line's CreateFromDynamic.
            var newPurchaseEventLineBase = new PurchaseEventFreightLine();
            PurchaseEventFinancialLine.CreateFromDynamic(newPurchaseEventLineBase, businessEventLine, taxTransaction);

            return newPurchaseEventLineBase;
        }
    }
}

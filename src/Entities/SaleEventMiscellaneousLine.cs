/*
 * A miscellaneous sale event line with type id 39 and no fields of its own; it is copied through
 * its copy constructor or built from a dynamic record.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleEventMiscellaneousLine : SaleEventFinancialLine, ISaleEventMiscellaneousLine, ISAPISaleEventMiscellaneousLine
    {
        [NonSerialized] public static int SaleEventMiscellaneousLine_TypeId = 39;

        #region Constructors
        public SaleEventMiscellaneousLine()
        {
            _Type = 39;
        }

        public SaleEventMiscellaneousLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion

        #region Fields
        #endregion

        #region Mapped Properties
        #endregion

        #region Constructors, Clone

        /// <summary>
        /// this() sets type 39 before Copy takes the source's state.
        /// </summary>
        protected SaleEventMiscellaneousLine(SaleEventMiscellaneousLine other) : this()
        {
            Copy(other);
        }

        public override ISAPISaleEventLineBase Clone()
        {
            return new SaleEventMiscellaneousLine(this);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Builds the line with the parameterless constructor, so it has no lazy loader or load
        /// invoker. The base then sets ParentBusinessEventId and the remaining fields from the
        /// dynamic record and the tax transaction.
        /// </summary>
        internal static SaleEventMiscellaneousLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            SaleEventMiscellaneousLine newSaleEventLineMiscellaneous = new SaleEventMiscellaneousLine();
            SaleEventLineBase.CreateFromDynamic(newSaleEventLineMiscellaneous, businessEventLine, taxTransaction);

            return newSaleEventLineMiscellaneous;
        }
        #endregion

    }

}

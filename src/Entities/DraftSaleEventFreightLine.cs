/*
 * Defines the freight kind of draft sale event line, built on the financial line base. Every way
 * of making one (the default, lazy-loading, copy and dynamic-source paths) runs the parameterless
 * constructor first, so the freight line type is set before any other state is applied.
 */
using System;

using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.ValidationFramework;
using VALNEVIK.Huxley.Services.API.Entities;

using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    #region DraftSaleEventFreightLine
    [Serializable]
    public class DraftSaleEventFreightLine : DraftSaleEventFinancialLine,
        ISAPIDraftSaleEventFreightLine,
        IDraftSaleEventFreightLine,
        IDraftSaleEventFinancialLine,
        IDraftSaleEventLineBase,
        IDraftEntityLine,
        IBusinessObjectLine,
        IBusinessObject,
        IDomainObject,
        IEquatable<IDomainObject>,
        INotifyObjectPropertyChanged,
        VALNEVIK.Huxley.API.Core.IEntity,
        IRowVersion,
        ISAPIDraftSaleEventFinancialLine,
        ISAPIDraftSaleEventLineBase,
        ISAPIDraftEntityLine,
        VALNEVIK.Huxley.API.Core.ICloneable<ISAPIDraftSaleEventLineBase>
    {
        protected DraftSaleEventFreightLine(DraftSaleEventFreightLine other)
            : this()
        {
            // The chained constructor runs first, then Copy fills in this instance's state from
            // other.
            this.Copy(other);
        }

        public override ISAPIDraftSaleEventLineBase Clone()
        {
            // The copy is returned through the base line interface, so callers cloning any line
            // base get a freight line back.
            return new DraftSaleEventFreightLine(this);
        }

        internal static DraftSaleEventFreightLine CreateFromDynamic(dynamic draftEntityLine)
        {
            var result = new DraftSaleEventFreightLine();
            // The instance is built first, with its freight type set, and then the shared base
            // routine fills it from the dynamic source.
            DraftSaleEventLineBase.CreateFromDynamic(result, draftEntityLine);
            return result;
        }

        #region Constructors
        /// <summary>
        /// Integer form of the same freight line type that the constructor assigns to _Type.
        /// </summary>
        [NonSerialized]
        public static int DraftSaleEventFreightLine_TypeId = (int)DraftEntityLineType.DraftSaleEventFreightLine;

        public DraftSaleEventFreightLine()
        {
            _Type = DraftEntityLineType.DraftSaleEventFreightLine;
        }

        public DraftSaleEventFreightLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // These are stored after the type is set and give Entity Framework Core's lazy loading
            // its hooks.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion
    }
    #endregion
}

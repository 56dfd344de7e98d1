using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary> Freight Line template concrete. </summary>
    [Serializable]
    public class SaleEventFreightLineTemplate : SaleEventFinancialLineTemplate,
        ISAPISaleEventFreightLineTemplate,
        ISaleEventFreightLineTemplate
    {
        /// <summary> (Serializable) the type identifier for the entity. </summary>
        [NonSerialized] public static int SaleEventFreightLineTemplate_TypeId = 22;

        /// <summary> The no argument constructor. </summary>
        public SaleEventFreightLineTemplate()
        {
            // Overwrites the 32 set by the base template constructor.
            this._Type = 22;
        }

        /// <summary> The 2 argument constructor. </summary>
        /// <param name="lazyLoader">          The lazy loader. </param>
        /// <param name="loadInvoker"> The load invoker. </param>
        public SaleEventFreightLineTemplate(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Copy runs after this(), so the clone keeps type id 22 whatever the source's type is.
        /// </summary>
        protected SaleEventFreightLineTemplate(SaleEventFreightLineTemplate other) : this()
        {
            Copy(other);
        }

        public override ISAPISaleEventLineTemplateBase Clone()
        {
            // The clone has no amount wrapper of its own until its Amount is first read.
            return new SaleEventFreightLineTemplate(this);
        }
    }
}

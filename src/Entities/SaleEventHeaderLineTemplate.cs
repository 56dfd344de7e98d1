using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary> Header Line template concrete. </summary>
    [Serializable]
    public class SaleEventHeaderLineTemplate : SaleEventLineTemplateBase,
        ISAPISaleEventHeaderLineTemplate,
        ISaleEventHeaderLineTemplate
    {

        /// <summary> (Serializable) the type identifier for the entity. </summary>
        [NonSerialized] public static int SaleEventHeaderLineTemplate_TypeId = 20;

        /// <summary> The no argument constructor. </summary>
        public SaleEventHeaderLineTemplate()
        {
            // Id 20 is not in the financial template id list.
            this._Type = 20;
        }

        /// <summary> The 2 argument constructor. </summary>
        /// <param name="lazyLoader">          The lazy loader. </param>
        /// <param name="loadInvoker"> The load invoker. </param>
        public SaleEventHeaderLineTemplate(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Copy runs after this(), so the clone keeps type id 20.
        /// </summary>
        protected SaleEventHeaderLineTemplate(SaleEventHeaderLineTemplate other) : this()
        {
            Copy(other);
        }

        public override ISAPISaleEventLineTemplateBase Clone()
        {
            // Creates a new instance through the copy constructor, so the clone keeps this runtime
            // type.
            return new SaleEventHeaderLineTemplate(this);
        }
    }
}

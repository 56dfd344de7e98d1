/*
 * Defines the freight line template, a financial line template with type id 16 that adds only
 * cloning.
 */
using System;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entity class PurchaseEventFreightLineTemplate.  
    /// </summary>
    [Serializable]
    public class PurchaseEventFreightLineTemplate : PurchaseEventFinancialLineTemplate,
                                                            ISAPIPurchaseEventFreightLineTemplate
    {
        [NonSerialized]
        public static int PurchaseEventFreightLineTemplate_TypeId = 16;

        #region Constructors

        public PurchaseEventFreightLineTemplate()
        {
            // Replaces the 31 set by the base template constructor and keeps the zero Amount from
            // that constructor.
            _Type = PurchaseEventFreightLineTemplate_TypeId;
        }

        /// <summary>
        /// Chains to the default constructor first, so type and amount are set before the lazy
        /// loader and load invoker are stored.
        /// </summary>
        public PurchaseEventFreightLineTemplate(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, 
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region Copy Constructor / Clone

        protected PurchaseEventFreightLineTemplate(PurchaseEventFreightLineTemplate other)
            : this()
        {
            Copy(other);
        }

        /// <summary>
        /// Builds the clone by default construction followed by Copy from this instance.
        /// </summary>
        public override ISAPIPurchaseEventLineTemplateBase Clone()
        {
            return new PurchaseEventFreightLineTemplate(this);
        }

        #endregion
    }
}

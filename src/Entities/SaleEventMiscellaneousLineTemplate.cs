/*
 * A miscellaneous sale event line template with type id 26 and no fields of its own; Clone copies
 * it through the copy constructor, which sets the type before copying the source.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleEventMiscellaneousLineTemplate : SaleEventFinancialLineTemplate, ISaleEventMiscellaneousLineTemplate, ISAPISaleEventMiscellaneousLineTemplate
    {
        [NonSerialized] public static int SaleEventMiscellaneousLineTemplate_TypeId = 26;

        #region Constructors

        public SaleEventMiscellaneousLineTemplate()
        {
            _Type = 26;
        }

        /// <summary>
        /// Chains to this() so type 26 is set before the loader services are stored for lazy
        /// loading of navigations.
        /// </summary>
        public SaleEventMiscellaneousLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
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

        protected SaleEventMiscellaneousLineTemplate(SaleEventMiscellaneousLineTemplate other) : this()
        {
            Copy(other);
        }

        /// <summary>
        /// Returns the new copy as ISAPISaleEventLineTemplateBase while keeping the miscellaneous
        /// runtime type.
        /// </summary>
        public override ISAPISaleEventLineTemplateBase Clone()
        {
            return new SaleEventMiscellaneousLineTemplate(this);
        }
        #endregion
    }
}

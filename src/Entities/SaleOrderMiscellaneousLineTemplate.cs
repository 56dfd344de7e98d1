/*
 * Template-line entity of the miscellaneous kind, with discriminator 9, adding construction and
 * cloning to the financial template line it derives from.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using Core;
    using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.Services.API.Templates;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.Utilities.Context;

    [Serializable]
    public partial class SaleOrderMiscellaneousLineTemplate : SaleOrderFinancialLineTemplate, ISAPISaleOrderMiscellaneousLineTemplate
    {
        /// <summary>
        /// Same value as the constructor writes into _Type.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderMiscellaneousLineTemplate_TypeId = 9;

        public SaleOrderMiscellaneousLineTemplate()
        {
            // Runs after the base constructors, so 9 replaces their value; the Type setter rejects
            // any later change.
            _Type = 9;
        }

        public SaleOrderMiscellaneousLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this()
        {
            base._LazyLoader = lazyLoader;
            base._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// The default setup runs before CopyEntity copies the source's values.
        /// </summary>
        protected SaleOrderMiscellaneousLineTemplate(SaleOrderMiscellaneousLineTemplate source): this()
        {
            CopyEntity(source);
        }

        /// <summary>
        /// Overriding makes Clone produce this derived type, not a base instance.
        /// </summary>
        public override ISAPISaleOrderLineTemplateBase Clone()
        {
            return new SaleOrderMiscellaneousLineTemplate(this);
        }
    }
}

using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// CashReceiptEventLineTemplate entity type
    /// </summary>
    [Serializable]
    public class CashReceiptEventLineTemplate : CashReceiptEventLineTemplateBase,
        ISAPICashReceiptEventLineTemplate,
        ICashReceiptEventLineTemplate
    {
        #region Fields
        [NonSerialized]
        public static int CashReceiptEventLineTemplate_TypeId = 6;
        #endregion



        /// <summary>
        /// Initializes a new instance of the <see cref="CashReceiptEventLineTemplate" /> class.
        /// </summary>
        public CashReceiptEventLineTemplate()
            : base()
        {
            // Overrides the base type id 3 set by the base constructor, since that constructor
            // runs first.
            _Type = 6;
        }

        public CashReceiptEventLineTemplate(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Copy constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CashReceiptEventLineTemplate" /> class.
        /// </summary>
        /// <param name="other">The other instance.</param>
        protected CashReceiptEventLineTemplate(CashReceiptEventLineTemplate other)
            : this()
        {
            // Defaults are set by this() first, and the copy then replaces them.
            Copy(other);
        }

        /// <summary>
        /// Copies the specified instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        protected void Copy(CashReceiptEventLineTemplate other)
        {
            base.Copy(other);
        }

        /// <summary>
        /// Clones the entitiy
        /// </summary>
        /// <returns>ISAPICashReceiptEventLineTemplate</returns>
        public override ISAPICashReceiptEventLineTemplateBase Clone()
        {
            // Returns the concrete template type, so the clone keeps type id 6.
            return new CashReceiptEventLineTemplate(this);
        }

        #endregion
    }
}

using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseEventHeaderLineTemplate : PurchaseEventLineTemplateBase, Services.API.Events.ISAPIPurchaseEventHeaderLineTemplate, IPurchaseEventHeaderLineTemplate
    {
        #region Constructors

        [NonSerialized]
        public static int PurchaseEventHeaderLineTemplate_TypeId = 14;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PurchaseEventHeaderLineTemplate()
        {
            // The template uses the same type code as the header line; keep it in step with
            // PurchaseEventHeaderLineTemplate_TypeId.
            _Type = 14;           
        }
        
        /// <summary>
        /// Used while loading children.
        /// Do not call this constructor directly: see the Create or Load and
        /// the EntityFactory classes.
        /// </summary>
        /// <param name="lazyLoader">Used to load child objects</param>
        /// <param name="loadInvoker">Used to indirectly invoke load methods, e.g. number generation, SaleNumberOfferedCount calculation</param>
        public PurchaseEventHeaderLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            // Set after this() so the default constructor's type code is in place before the
            // loader fields are stored.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }


        /// <summary>
        /// Used to create a new object in copy mode
        /// The new object will have an empty Id
        /// Use the Clone method to call this indirectly
        /// This constructor only copies non-navigable properties
        /// </summary>
        /// <param name="other">The original object we wish to copy in copy mode</param>
        protected PurchaseEventHeaderLineTemplate(PurchaseEventHeaderLineTemplate other) : this()
        {
            // Only non-navigable properties are copied; the clone gets an empty Id and is saved as
            // a new template.
            Copy(other);
        }

        #endregion Constructors

        #region Clone Methods

        public override Services.API.Templates.ISAPIPurchaseEventLineTemplateBase Clone()
        {
            // Returns a fresh copy rather than this instance, so edits to the clone leave the
            // source template unchanged.
            return new PurchaseEventHeaderLineTemplate(this);
        }

        #endregion Clone Methods
    }
}

using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Validation;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseEventHeaderLine : PurchaseEventLineBase, Services.API.Entities.ISAPIPurchaseEventHeaderLine
    {
        #region Constructors

        [NonSerialized]
        public static int PurchaseEventHeaderLine_TypeId = 14;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PurchaseEventHeaderLine()
        {
            // The type code set here must match PurchaseEventHeaderLine_TypeId; both carry the
            // same literal, so changing one without the other splits them.
            _Type = 14;           
        }
        
        /// <summary>
        /// Used while loading children.
        /// Do not call this constructor directly: see the Create or Load and
        /// the EntityFactory classes.
        /// </summary>
        /// <param name="lazyLoader">Used to load child objects</param>
        /// <param name="loadInvoker">Used to indirectly invoke load methods, e.g. number generation, SaleNumberOfferedCount calculation</param>
        public PurchaseEventHeaderLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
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
        protected PurchaseEventHeaderLine(PurchaseEventHeaderLine other) : this()
        {
            // Copy runs after the default constructor, so the type code is already set before
            // copied fields land.
            Copy(other);
        }

        #endregion Constructors

        #region Public Static Methods

        internal static PurchaseEventHeaderLine CreateFromDynamic(
            object businessEventLine,
            TaxTransaction taxTransaction)
        {
            // The line is created first and then filled in place, so the shared builder can serve
            // every line kind.
            var result = new PurchaseEventHeaderLine();
            // The cast to dynamic defers member binding to run time; a source object missing an
            // expected member fails here with a runtime binder exception, not at compile time.
            PurchaseEventFinancialLine.CreateFromDynamic(
                result,
                (dynamic)businessEventLine,
                taxTransaction);
            return result;
        }

        #endregion

        #region Clone Methods

        public override Services.API.Entities.ISAPIPurchaseEventLineBase Clone()
        {
            // The clone goes through the copy constructor, so it shares non-navigable values but
            // gets a new empty Id.
            return new PurchaseEventHeaderLine(this);
        }

        #endregion Clone Methods
    }
}

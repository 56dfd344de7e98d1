/*
 * A miscellaneous purchase order line template with type id 8, built on
 * PurchaseOrderFinancialLineTemplate. Construction sets _Type directly and subscribes
 * OnPropertyChangedEvent, and the lazy-loading constructor then stores the loader and invoker.
 * Clone makes a copy through the protected constructor, which calls CopyEntity once the defaults
 * are in place.
 */
using System;
using System.Data.Common;
using System.ServiceModel;
using VALNEVIK.Huxley.Utilities.Cryptography;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseOrderMiscellaneousLineTemplate : PurchaseOrderFinancialLineTemplate, ISAPIPurchaseOrderMiscellaneousLineTemplate, IPurchaseOrderMiscellaneousLineTemplate
    {
        /// <summary>
        /// Parameterless Constructor
        /// </summary>
        public PurchaseOrderMiscellaneousLineTemplate()
        {
            // Set on the field directly after the base constructor has run, replacing the type
            // value the base assigned.
            _Type = PurchaseOrderMiscellaneousLineTemplate_TypeId;

            OnCreated();
        }

        public PurchaseOrderMiscellaneousLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
        : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        private void OnCreated()
        {
             PropertyChanged += OnPropertyChangedEvent;
        }

        #region Copy

        protected PurchaseOrderMiscellaneousLineTemplate(PurchaseOrderMiscellaneousLineTemplate source)
            : this()
        {
            CopyEntity(source);
        }

        public override ISAPIPurchaseOrderLineTemplateBase Clone()
        {
            return new PurchaseOrderMiscellaneousLineTemplate(this);
        }
        #endregion Copy

        [NonSerialized]
        public static int PurchaseOrderMiscellaneousLineTemplate_TypeId = 8;
    } // end Entity Base Class
}

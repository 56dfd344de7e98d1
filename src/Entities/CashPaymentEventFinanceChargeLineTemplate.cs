/*
 * Template counterpart of the finance charge cash payment line, with the same type code 7. It
 * derives from CashPaymentEventLineTemplateBase, and Clone builds a new template through a copy
 * constructor that copies both template and entity state.
 */
using System;
using API_Lines = VALNEVIK.Huxley.API.Entities;
using ISAPIType = VALNEVIK.Huxley.Services.API.Templates.ISAPICashPaymentEventFinanceChargeLineTemplate;

using APIType = VALNEVIK.Huxley.API.Entities.ICashPaymentEventFinanceChargeLineTemplate;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashPaymentEventFinanceChargeLineTemplate : CashPaymentEventLineTemplateBase, ISAPIType, APIType
    {
        public CashPaymentEventFinanceChargeLineTemplate() : base()
        {
            // Uses the same 7 as CashPaymentEventFinanceChargeLine_TypeId.
            this._Type = 7;
        }

        public CashPaymentEventFinanceChargeLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// this() sets the type code first; Copy then runs before CopyEntity, so both copies apply
        /// to an already initialised template.
        /// </summary>
        protected CashPaymentEventFinanceChargeLineTemplate(CashPaymentEventFinanceChargeLineTemplate other) : this()
        {
            this.Copy(other);
            this.CopyEntity(other);
        }

        /// <summary>
        /// Returns the concrete template type behind the template base interface.
        /// </summary>
        public override  VALNEVIK.Huxley.Services.API.Templates.ISAPICashPaymentEventLineTemplateBase Clone()
        {
            return new CashPaymentEventFinanceChargeLineTemplate(this);
        }

        [System.NonSerialized]
        public static new int CashPaymentEventFinanceChargeLineTemplate_TypeId = 7;
    }
}

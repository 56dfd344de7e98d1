/*
 * A template counterpart of the cash-payment line, tagged with the CheckLine type, that adds no
 * properties of its own. Clone goes through the protected copy constructor, which runs the default
 * constructor and then Copy; Copy first applies the BusinessEventLineTemplate copy and then
 * CopyEntity.
 */
using System;
using Microsoft.CSharp.RuntimeBinder;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Template.
    /// </summary>
    [Serializable]
    public class CashPaymentEventLineTemplate : global::VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEventLineTemplateBase, ISAPICashPaymentEventLineTemplate, ICashPaymentEventLineTemplate
    {
        #region fields
        [NonSerialized]
        public static int CashPaymentEventLineTemplate_TypeId = (int)(BusinessEventLineType.CheckLine);

        #endregion fields

        #region constructors
        public CashPaymentEventLineTemplate() : base()
        {
            // Overwrites the type the base constructor set, so CheckLine is final.
            _Type = (int)(BusinessEventLineType.CheckLine);
        }

        public CashPaymentEventLineTemplate(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            // The loaders are stored after this() has set the type.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #endregion constructors

        #region copy
		/// <summary>
        /// Clone copy constructor.
        /// </summary>
        /// <param name="other">Other entity.</param>
        protected CashPaymentEventLineTemplate(CashPaymentEventLineTemplate other) : this()
        {
            Copy(other);
        }
        
		protected void Copy(CashPaymentEventLineTemplate other)
		{
			// The cast selects the Copy overload that takes a BusinessEventLineTemplate.
			base.Copy((BusinessEventLineTemplate)other);
			CopyEntity(other);
		}

        public override ISAPICashPaymentEventLineTemplateBase Clone()
        {
             // Uses the copy constructor, so the clone keeps the CashPaymentEventLineTemplate
             // runtime type.
             ISAPICashPaymentEventLineTemplateBase clone = new VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEventLineTemplate(this);
             return clone;
        }
        #endregion
    }
}

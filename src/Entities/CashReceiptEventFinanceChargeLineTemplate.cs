/*
 * Defines the template counterpart of the finance-charge line, with the same type code 5 as that
 * line and no fields of its own. The constructors, Copy and Clone follow the same pattern as the
 * line classes, but are built on the template base class.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashReceiptEventFinanceChargeLineTemplate : CashReceiptEventLineTemplateBase, ISAPICashReceiptEventFinanceChargeLineTemplate
    {
        [NonSerialized]
        public static int CashReceiptEventFinanceChargeLineTemplate_TypeId = 5;

		public CashReceiptEventFinanceChargeLineTemplate()
        {
			_Type = 5;
        }

		/// <summary>
		/// Chaining to this() sets the type code before the loader and invoker are stored.
		/// </summary>
		public CashReceiptEventFinanceChargeLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Constructors

        protected CashReceiptEventFinanceChargeLineTemplate(CashReceiptEventFinanceChargeLineTemplate other)
            : this()
        {
            Copy(other);
        }

        /// <summary>
        /// Adds nothing beyond the base copy, so every copied value comes from
        /// CashReceiptEventLineTemplateBase.Copy.
        /// </summary>
        protected void Copy(CashReceiptEventFinanceChargeLineTemplate other)
        {
            base.Copy(other);
        }

		#endregion Constructors

		/// <summary>
		/// The copy constructor sets type 5 and then calls Copy, so the clone has the source's
		/// state under the finance-charge code.
		/// </summary>
		public override ISAPICashReceiptEventLineTemplateBase Clone()
		{
			return new CashReceiptEventFinanceChargeLineTemplate(this);
		}

	}

}

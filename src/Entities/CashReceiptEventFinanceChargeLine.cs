/*
 * Defines the finance-charge cash receipt line, identified by type code 5 and adding no fields of
 * its own. Both constructors set that code. The lazy-loading constructor then stores the loader
 * and load invoker. Clone goes through a copy constructor, and the import helper hands all field
 * setting to the shared base routine.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Context;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashReceiptEventFinanceChargeLine : CashReceiptEventLineBase, ISAPICashReceiptEventFinanceChargeLine
    {
        /// <summary>
        /// Holds 5, the same code the parameterless constructor writes into _Type.
        /// </summary>
        [NonSerialized]
        public static int CashReceiptEventFinanceChargeLine_TypeId = 5;

		public CashReceiptEventFinanceChargeLine()
        {
			_Type = 5;
        }

		/// <summary>
		/// Chaining to this() fixes the type code before the loader and invoker are stored.
		/// </summary>
		public CashReceiptEventFinanceChargeLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Constructors

        protected CashReceiptEventFinanceChargeLine(CashReceiptEventFinanceChargeLine other)
            : this()
        {
            Copy(other);
        }

		#endregion Constructors

		/// <summary>
		/// The copy constructor sets type 5 and then copies the shared state from this line.
		/// </summary>
		public override ISAPICashReceiptEventLineBase Clone()
		{
			return new CashReceiptEventFinanceChargeLine(this);
		}

		#region Import Code

		#region Helper methods for Import

		/// <summary>
		/// The type is fixed at 5 by the constructor. Everything else is filled from the dynamic
		/// object and tax transaction by the base routine.
		/// </summary>
		public static CashReceiptEventFinanceChargeLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
		{
			var cashReceiptEventFinanceChargeLine = new CashReceiptEventFinanceChargeLine();
			CashReceiptEventLineBase.CreateFromDynamic(cashReceiptEventFinanceChargeLine, newDynamicObject, taxTransaction);
			return cashReceiptEventFinanceChargeLine;
		}

		#endregion Helper methods for Import

		#endregion Import Code

		#region BusinessLayer.ImportService.MapPropertyToAttribute Properties

		#endregion BusinessLayer.ImportService.MapPropertyToAttribute Properties

	}

}

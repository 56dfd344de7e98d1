/*
 * Defines the general bank-deposit cash receipt line and its default type code of 23. It also
 * defines the list of type codes, including those of derived lines, that count as bank deposits.
 * Each construction path sets the type before anything else. Clone uses a copy constructor, and
 * the import helper delegates all field setting to the shared base routine.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashReceiptEventBankDepositLine : CashReceiptEventLineBase, ISAPICashReceiptEventBankDepositLine
	{
        /// <summary>
        /// The list is meant for checking whether a line's type code belongs to the bank-deposit
        /// family. Besides 23, which this class assigns, it holds 78, the code the transfer-money
        /// subclass assigns.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> CashReceiptEventBankDepositLine_TypeIds = new List<int> { 
            23, // Deposit to Bank Account
            48,
            49,
            50,
            51,
            52,
            53,
            54,
            55,
            56,
            65,
            68,
            78  // Bank Deposit From Transfer Money Line
        };


		/// <summary>
		/// Derived classes call this first and then overwrite the 23 with their own code.
		/// </summary>
		public CashReceiptEventBankDepositLine()
        {
			_Type = 23;
        }

		public CashReceiptEventBankDepositLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Constructors

        /// <summary>
        /// Chaining to this() sets the type before Copy runs, so Copy can take the remaining state
        /// from the source.
        /// </summary>
        protected CashReceiptEventBankDepositLine(CashReceiptEventBankDepositLine other)
            : this()
        {
            Copy(other);
        }

		#endregion Constructors

		public override ISAPICashReceiptEventLineBase Clone()
		{
			return new CashReceiptEventBankDepositLine(this);
		}

		#region Import Code

		#region Helper methods for Import

		/// <summary>
		/// The line is built with the parameterless constructor, so an imported line always has
		/// type 23. Every other field comes from the base CreateFromDynamic.
		/// </summary>
		public static CashReceiptEventBankDepositLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
		{
			var cashReceiptEventBankDepositLine = new CashReceiptEventBankDepositLine();
			CashReceiptEventLineBase.CreateFromDynamic(cashReceiptEventBankDepositLine, newDynamicObject, taxTransaction);
			return cashReceiptEventBankDepositLine;
		}

		#endregion Helper methods for Import

		#endregion Import Code

		#region BusinessLayer.ImportService.MapPropertyToAttribute Properties

		#endregion BusinessLayer.ImportService.MapPropertyToAttribute Properties

	}

}

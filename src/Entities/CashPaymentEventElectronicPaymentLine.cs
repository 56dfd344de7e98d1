/*
 * Base class for electronic cash payment lines. It sets type code 24, and its pay-bill and
 * pay-liability subclasses overwrite that code after calling this constructor. Its constructors
 * and Clone follow the same chaining pattern as the derived lines.
 */
using System.Xml.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using ISAPIType = VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventElectronicPaymentLine;

using APIType = VALNEVIK.Huxley.API.Entities.Lines.ICashPaymentEventElectronicPaymentLine;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashPaymentEventElectronicPaymentLine : CashPaymentEventLineBase, ISAPIType, APIType
    {
        public CashPaymentEventElectronicPaymentLine() : base()
        {
            // Derived constructors run this first and then replace _Type with their own code.
            this._Type = 24;
        }

        public CashPaymentEventElectronicPaymentLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected CashPaymentEventElectronicPaymentLine(CashPaymentEventElectronicPaymentLine other) : this()
        {
            this.Copy(other);
        }

        public override  VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventLineBase Clone()
        {
            return new CashPaymentEventElectronicPaymentLine(this);
        }

        /// <summary>
        /// The codes treated as electronic payment lines: this class's 24, the 63 and 77 set by the
        /// pay-bill and pay-liability subclasses, plus 57 and 64.
        /// </summary>
        [System.NonSerialized]
        public static new IEnumerable<int> CashPaymentEventElectronicPaymentLine_TypeIds = new List<int> { 24, 57, 63, 64, 77 };
    }
}

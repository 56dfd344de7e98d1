/*
 * Models a finance charge cash payment line with type code 7. It adds no persisted fields to the
 * base line and only supplies its own construction, cloning and dynamic-creation entry points.
 */
using System.Xml.Serialization;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using ISAPIType = VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventFinanceChargeLine;

using APIType = VALNEVIK.Huxley.API.Entities.Lines.ICashPaymentEventFinanceChargeLine;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashPaymentEventFinanceChargeLine : CashPaymentEventLineBase, ISAPIType, APIType
    {
        public CashPaymentEventFinanceChargeLine() : base()
        {
            // The template class CashPaymentEventFinanceChargeLineTemplate uses the same code 7,
            // in its own hierarchy.
            this._Type = 7;
        }

        public CashPaymentEventFinanceChargeLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Runs this() before Copy, so the clone's type code is set before other's values are
        /// copied.
        /// </summary>
        protected CashPaymentEventFinanceChargeLine(CashPaymentEventFinanceChargeLine other) : this()
        {
            this.Copy(other);
        }

        /// <summary>
        /// Returns the concrete finance charge type behind the base line interface.
        /// </summary>
        public override  VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventLineBase Clone()
        {
            return new CashPaymentEventFinanceChargeLine(this);
        }
        public void OnInsertItem()
        {
        }

        [System.NonSerialized]
        public static new int CashPaymentEventFinanceChargeLine_TypeId = 7;

        /// <summary>
        /// Only the shared base fields are read from the dynamic source; no type-specific value is
        /// taken from it.
        /// </summary>
        public static CashPaymentEventFinanceChargeLine CreateFromDynamic(dynamic cashPaymentLineBase, TaxTransaction taxTransaction)
        {
            CashPaymentEventFinanceChargeLine cashPaymentEventFinanceChargeLine = new CashPaymentEventFinanceChargeLine();
            CashPaymentEventLineBase.CreateFromDynamic(cashPaymentEventFinanceChargeLine, cashPaymentLineBase, taxTransaction);

            return cashPaymentEventFinanceChargeLine;
        }
    }
}

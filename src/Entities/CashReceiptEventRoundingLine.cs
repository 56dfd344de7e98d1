/*
 * Defines a cash receipt event line that differs from its base only by type code 35, one of the
 * codes listed in CashReceiptEventLineBase_TypeIds.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashReceiptEventRoundingLine : CashReceiptEventLineBase
    {
        [NonSerialized]
        public static int CashReceiptEventRoundingLine_TypeId = 35;

        public CashReceiptEventRoundingLine() : base()
        {
            // Runs after the base constructor and replaces its default code 3. By then the base
            // has already set the amount to zero.
            _Type = 35;
        }

        public CashReceiptEventRoundingLine(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
    }
}

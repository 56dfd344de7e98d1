namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;    
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.Core;

    /// <summary>
    /// A object for cash payment rounding line table.
    /// </summary>
    [Serializable]
    public class CashPaymentEventRoundingLine : CashPaymentEventLineBase
    {

        /// <summary>
        /// Type id stored for rounding lines, distinct from the ordinary cash payment line type.
        /// </summary>
        [NonSerialized]
        public static int CashPaymentEventRoundingLine_TypeId = (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.CashPaymentEventRoundingLine;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CashPaymentEventRoundingLine" /> class.
        /// </summary>
        /// <summary>
        /// You must supply a LazyLoader if you want lazy loading to work.
        /// </summary>
        public CashPaymentEventRoundingLine()
            : base()
        {
            // Overrides the type set by the base constructor, so this assignment must stay after
            // base() runs.
            _Type = (int)VALNEVIK.Huxley.Services.API.Enums.BusinessEventType.CashPaymentEventRoundingLine;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CashPaymentEventRoundingLine" /> class.
        /// </summary>
        /// <param name="lazyLoader">Takes a lazyLoader.</param>
        /// <param name="loadInvoker">Takes an ILoadInvoker.</param>
        /// <summary>
        /// You must supply a LazyLoader if you want lazy loading to work.
        /// </summary>
        public CashPaymentEventRoundingLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            :this()
        {
            // Loader and invoker are set only after the parameterless constructor has finished
            // initialising the entity.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

    }
}

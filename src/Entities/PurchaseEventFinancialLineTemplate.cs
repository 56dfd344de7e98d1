/*
 * Defines the template counterpart of a financial purchase event line, with a default type id of
 * 31, a zero starting amount and a cached MutableAmount wrapper. The wrapper is exposed through
 * two interfaces that share one instance. It is rebuilt after deserialization because it is not
 * serialized.
 */
using System;
using System.Collections.Generic;

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entity class PurchaseEventFinancialLineTemplate.  
    /// </summary>
    [Serializable]
    public class PurchaseEventFinancialLineTemplate : PurchaseEventLineTemplateBase,
        ISAPIPurchaseEventFinancialLineTemplate,
        IFinanceTaxCodeLine
    {
        /// <summary>
        /// Ids treated as financial line templates. Both 31, which this class's constructor sets,
        /// and 16, set by PurchaseEventFreightLineTemplate, are listed.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> PurchaseEventFinancialLineTemplate_TypeIds = new List<int>()
        {
            11,
            13,
            16,
            27,
            29,
            31,
        };

        [NonSerialized]
        private IMutableAmount _amount;

        #region Constructors

        private void OnCreated()
        {
            Amount = 0m;
        }

        public PurchaseEventFinancialLineTemplate()
        {
            // Subclass constructors run this first and then overwrite _Type; Amount stays 0.
            _Type = 31;
            // Place our OnCreated in here to make sure we don't do anything and then get clobbered.
            OnCreated();
        }

        public PurchaseEventFinancialLineTemplate(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, 
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        IMutableAmount IPurchaseEventFinancialLineTemplate.Amount
        {
            get
            {
                // Created once per instance. Its getter reads Amount.Value, which has a value
                // because OnCreated set it to 0.
                if (_amount == null) { InitializeAmount(); }
                return _amount;
            }
        }

        private void InitializeAmount()
        {
            _amount = new MutableAmount(() => Amount.Value, _v => Amount = _v);
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            InitializeAmount();
        }

        IMutableAmount IAmountsLine.Amount
        {
            // Forwards to the template interface, so both interfaces return the same cached
            // wrapper.
            get { return ((IPurchaseEventFinancialLineTemplate) this).Amount; }
        }

        #region Obsoleted: Only available until we stop the software upload for repeating.  Release 3.0

        int?  IFinanceLine.AccountId
        {
            // Forwards to the template interface's AccountId in both directions.
            get { return ((IPurchaseEventFinancialLineTemplate) this).AccountId; }
            set { ((IPurchaseEventFinancialLineTemplate) this).AccountId = value; }
        }

        #endregion
    }
}

/*
 * Template form of a sale event financial line. It exposes its nullable Amount through a
 * MutableAmount wrapper that is built lazily. Its account is exposed through several interfaces
 * that all forward to the one AccountId property. The no-argument constructor sets type 32 and a
 * zero amount, and subclasses such as the freight template then overwrite the type.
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
    [Serializable]
    public class SaleEventFinancialLineTemplate : SaleEventLineTemplateBase,
        ISAPISaleEventFinancialLineTemplate,
        ISaleEventFinancialLineTemplate,
        IFinanceTaxCodeLine,
        IFinanceLine,
        IDescriptionLine,
        IAmountsLine
    {
        /// <summary>
        /// Type identifiers handled as financial line templates; 32 is this class's default type
        /// and 22 is the freight template's.
        /// </summary>
        [NonSerialized] public static IEnumerable<int> SaleEventFinancialLineTemplate_TypeIds = new List<int>
        {
            17, 18,
            19, 22,
            26, 28,
            32
        };

        /// <summary>
        /// Not serialized; it is rebuilt on the first Amount read or after deserialization.
        /// </summary>
        [NonSerialized] private IMutableAmount _amount;

        /// <summary> The no argument constructor. </summary>
        public SaleEventFinancialLineTemplate()
        {
            this._Type = 32;
            OnCreated();
        }

        /// <summary> The 2 argument constructor. </summary>
        /// <param name="lazyLoader">          The lazy loader. </param>
        /// <param name="loadInvoker"> The load invoker. </param>
        public SaleEventFinancialLineTemplate(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        #region ISaleEventFinancialLineTemplate implementation

        int? ISaleEventFinancialLineTemplate.AccountId
        {
            get => AccountId;
            set => AccountId = value;
        }

        IMutableAmount ISaleEventFinancialLineTemplate.Amount
        {
            get
            {
                // The wrapper is built once and then reused, unlike SaleEventFinancialLine, which
                // builds a new one on each read.
                if (_amount == null) InitializeAmount();

                return _amount;
            }
        }

        #endregion ISaleEventFinancialLineTemplate implementation

        private void OnCreated()
        {
            // Starting at zero keeps the wrapper's Amount.Value read from throwing on a null
            // amount.
            Amount = new decimal?(default);
        }

        /// <summary> Initializes the amount. </summary>
        private void InitializeAmount()
        {
            // The lambdas capture this instance, so the wrapper reads and writes this template's
            // Amount.
            _amount = new MutableAmount(() => Amount.Value, _v => Amount = _v);
        }

        /// <summary> Called when [deserialized]. </summary>
        /// <param name="streamingContext"> Context for the streaming. </param>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // Rebuilds the wrapper, which is not serialized.
            InitializeAmount();
        }

        #region IAmountsLine implementation

        /// <summary>
        /// Both Amount interfaces share the same cached wrapper.
        /// </summary>
        IMutableAmount IAmountsLine.Amount => ((ISaleEventFinancialLineTemplate) this).Amount;

        #endregion IAmountsLine implementation

        #region IFinanceLine implementation

        int? IFinanceLine.AccountId
        {
            // Routed through ISaleEventFinancialLineTemplate, so every account interface resolves
            // to AccountId.
            get => ((ISaleEventFinancialLineTemplate) this).AccountId;
            set => ((ISaleEventFinancialLineTemplate) this).AccountId = value;
        }

        #endregion IFinanceLine implementation
    }
}

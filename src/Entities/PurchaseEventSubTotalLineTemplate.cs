/*
 * Provides the template form of a subtotal line, tagged with type code 15 like the event subtotal
 * line. Unlike that class, its subtotal is not summed from other lines: both SubTotal views return
 * an Amount wrapping the template's own Amount, and the foreign subtotal is its own AmountForeign.
 * The list given to SetLines is kept in _eventLines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    [System.Serializable()]
    public class PurchaseEventSubTotalLineTemplate : PurchaseEventLineTemplateBase, VALNEVIK.Huxley.Services.API.Events.ISAPIPurchaseEventSubTotalLineTemplate, ISubTotalLine<IPurchaseEventLineTemplateBase> {

        [System.NonSerialized()]
        public static int PurchaseEventSubTotalLineTemplate_TypeId = 15;

        [NonSerialized]
        private IAmount _subTotalAmount;

        private void OnCreated()
        {
            InitializeSubTotalAmount();
        }

        public PurchaseEventSubTotalLineTemplate() : 
                base()
        {
            _Type = 15;
            OnCreated();
        }

        protected IList<IPurchaseEventLineTemplateBase> _eventLines { get; set; }

        public PurchaseEventSubTotalLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) :
                this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected PurchaseEventSubTotalLineTemplate(PurchaseEventSubTotalLineTemplate other) : 
                this()
        {
            Copy(other);
        }

        private void InitializeSubTotalAmount() {
            // The delegate reads this template's Amount property, so the subtotal follows that
            // value rather than a cached copy.
            this._subTotalAmount = new Amount(() => Amount.Value);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // _subTotalAmount is NonSerialized, so it is rebuilt after deserialization.
            InitializeSubTotalAmount();
        }

        public void SetLines(IList<IPurchaseEventLineTemplateBase> collection) {
            _eventLines = collection;
        }

        public override VALNEVIK.Huxley.Services.API.Templates.ISAPIPurchaseEventLineTemplateBase Clone() {
            return new PurchaseEventSubTotalLineTemplate(this);
        }

        /// <summary>
        /// Both interface views return the same Amount instance.
        /// </summary>
        IAmount IPurchaseEventSubTotalLineTemplate.SubTotal => _subTotalAmount;
        IAmount ISubTotalLine.SubTotal => _subTotalAmount;
        /// <summary>
        /// A missing foreign amount is reported as zero.
        /// </summary>
        decimal ISubTotalLine.SubTotalForeign => AmountForeign.GetValueOrDefault();
    }
}

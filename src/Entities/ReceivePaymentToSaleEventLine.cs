/*
 * Links a receive-payment line to a sale event through a nullable SaleEventId column and a lazily
 * loaded SaleEvent navigation, and keeps the id in step when the navigation is set. Both setters
 * raise changing and changed notifications and then call ForceDetectChanges, but only when the
 * value really differs. The interfaces expose the id as a plain int, so reading it through
 * IReceivePaymentToSaleEventLine or as TransactionEventId throws while the column is null. Clone,
 * CreateDuplicate and CreateFromDynamic each build a new line whose navigation stays unset.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.DataAccessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Utilities.Context;

    [Serializable]
    public class ReceivePaymentToSaleEventLine : VALNEVIK.Huxley.BusinessLayer.Entities.ReceivePaymentEventLineBase, ISAPIReceivePaymentToSaleEventLine, IReceivePaymentToSaleEventLine, IBusinessEventLineToTransactionEvent
    {
        private int? _SaleEventId;
        [NonSerialized()]
        private VALNEVIK.Huxley.BusinessLayer.Entities.SaleEvent _SaleEvent;

        /// <summary>
        /// Only the parameterless constructor calls this, and the other constructors chain to it,
        /// so every construction path attaches the handler once.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }

        public ReceivePaymentToSaleEventLine () : 
                base()
        {
            _SaleEvent = null;
            _Type = 43;
            OnCreated();
        }

        public ReceivePaymentToSaleEventLine (ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
                this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("SaleEventId")]
        public int? SaleEventId
        {
            get
            {
                return _SaleEventId;
            }
            set
            {
                int? old = this._SaleEventId;
                int? @new = value;

                // Both presence and value are compared. Going from null to 0 counts as a change
                // even though GetValueOrDefault gives 0 for each, while 5 to 5 or null to null
                // raises nothing.
                if (old.GetValueOrDefault() != @new.GetValueOrDefault() || old.HasValue != @new.HasValue)
                {
                    this.SendPropertyChanging();
                    _SaleEventId = value;
                    this.SendPropertyChanged("SaleEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the related SaleEvent.
        /// </summary>
        [MappedAttribute()]
        private VALNEVIK.Huxley.BusinessLayer.Entities.SaleEvent SaleEvent
        {
            get
            {
                // The loader is asked on every read, not just the first, and the field is then
                // handed to the invoker. With neither set, the plain field is returned.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "SaleEvent");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_SaleEvent);
                }

                return _SaleEvent;
            }
            set
            {
                // This is a reference comparison, so assigning the same instance again raises no
                // events.
                if (!ReferenceEquals(_SaleEvent, value))
                {
                    this.SendPropertyChanging();
                    _SaleEvent = value;
                    this.SendPropertyChanged("SaleEvent");

                    if (value != null)
                    {

                        // The backing field is written directly, bypassing the SaleEventId setter,
                        // so the id follows the entity's RealId without a separate SaleEventId
                        // notification.
                        this._SaleEventId = ((IEntityServices)(value)).RealId;

                    }
                    else
                    {
                        this._SaleEventId = ((int?)(null));
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        protected ReceivePaymentToSaleEventLine (ReceivePaymentToSaleEventLine source) : 
                this()
        {
            // Copy carries the id, but the SaleEvent navigation stays null from this().
            this.Copy(source);
        }

        protected void Copy (ReceivePaymentToSaleEventLine other)
        {
            base.Copy(other);
            this._SaleEventId = other._SaleEventId;
        }

        public override ISAPIReceivePaymentEventLineBase CreateDuplicate()
        {
            var entityCopy = new ReceivePaymentToSaleEventLine();

            // Fills a fresh line through LinqEntityCopier.CopyValueTypes rather than the Copy path
            // that Clone takes.
            LinqEntityCopier.CopyValueTypes(entityCopy, this);

            return entityCopy;
        }

        public override ISAPIReceivePaymentEventLineBase Clone()
        {
            return new ReceivePaymentToSaleEventLine (this);
        }

        System.Int32 IReceivePaymentToSaleEventLine.SaleEventId
        {
            get
            {
                // A null column makes the int view fail with a protocol-violation error naming the
                // runtime type rather than returning 0.
                if (SaleEventId.HasValue == false)
                    throw new VALNEVIK.Huxley.API.HuxleyApplicationException(VALNEVIK.Huxley.API.ExceptionCodes.INTERNAL_ServerProtocolViolation, this.GetType()?.ToString() + ": IReceivePaymentToSaleEventLine.SaleEventId Property");

                return SaleEventId.Value;
            }
            set
            {
                SaleEventId = value;
            }
        }

        System.Int32 VALNEVIK.Huxley.API.Entities.Lines.IBusinessEventLineToTransactionEvent.TransactionEventId
        {
            get
            {
                // Forwards to the interface view of SaleEventId, so the same null check applies
                // here, and the setter takes the notifying path.
                return ((VALNEVIK.Huxley.API.Entities.Lines.IReceivePaymentToSaleEventLine)this).SaleEventId;
            }
            set
            {
                ((VALNEVIK.Huxley.API.Entities.Lines.IReceivePaymentToSaleEventLine)this).SaleEventId = value;
            }
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
        }

        public override IEnumerable<IPersistable> GetListForAttach ()
        {
            var list = new List<IPersistable>() { };

            return base.GetListForAttach();
        }

        [NonSerialized()]
        public static int ReceivePaymentToSaleEventLine_TypeId = 43;
        public static ReceivePaymentToSaleEventLine CreateFromDynamic (dynamic eventLineDynamic, TaxTransaction businessEventLine)
        {
            ReceivePaymentToSaleEventLine receivePaymentToSaleEvent = new ReceivePaymentToSaleEventLine();
            // The base helper fills the shared fields first. The id is then read from the dynamic
            // SaleEventId member and stored without notifications. That member is bound at run
            // time, so a missing member or an unconvertible value fails only when this line runs.
            ReceivePaymentEventLineBase.CreateFromDynamic(receivePaymentToSaleEvent, eventLineDynamic, businessEventLine);

            receivePaymentToSaleEvent._SaleEventId = eventLineDynamic.SaleEventId;

            return receivePaymentToSaleEvent;
        }
    }
}

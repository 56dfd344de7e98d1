/*
 * Links a receive-payment line to a sale order through a nullable SaleOrderId column and a lazily
 * loaded SaleOrder navigation. Setting the navigation also moves the line between the old and new
 * orders' ReceivePaymentToSaleOrderLine collections and syncs the id. Both setters raise
 * notifications and call ForceDetectChanges only on a real change. The id is exposed as a plain
 * int through IReceivePaymentToSaleOrderLine and as OrderVoucherId, and both throw while the
 * column is null. Update and delete change lists take their contents from the base class.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.DataAccessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Utilities.Context;

    [Serializable()]
    public class ReceivePaymentToSaleOrderLine : VALNEVIK.Huxley.BusinessLayer.Entities.ReceivePaymentEventLineBase, ISAPIReceivePaymentToSaleOrderLine, IReceivePaymentToSaleOrderLine, IOrderLineToOrderVoucher
    {
        private int? _SaleOrderId;
        [NonSerialized()]
        private VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrder _SaleOrder;

        /// <summary>
        /// Only the parameterless constructor calls this, and the other constructors chain to it,
        /// so the handler is attached once per instance.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }

        private ChangeList<IPersistable> _insertChangeList = new ChangeList<IPersistable>();

        private ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();

        private ChangeList<IPersistable> _deleteChangeList = new VALNEVIK.Huxley.BusinessLayer.Core.ChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>();

        public ReceivePaymentToSaleOrderLine () : 
                base()
        {
            _SaleOrder = null;
            _Type = 44;
            OnCreated();
        }

        public ReceivePaymentToSaleOrderLine (ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
                this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.Column("SaleOrderId")]
        public int? SaleOrderId
        {
            get
            {
                return _SaleOrderId;
            }
            set
            {
                int? old = this._SaleOrderId;
                int? @new = value;

                // Both presence and value are compared, so null to 0 counts as a change even
                // though GetValueOrDefault gives 0 for each.
                if (old.GetValueOrDefault() != @new.GetValueOrDefault() || old.HasValue != @new.HasValue)
                {
                    this.SendPropertyChanging();
                    _SaleOrderId = value;
                    this.SendPropertyChanged("SaleOrderId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the related SaleOrder.
        /// </summary>
        [MappedAttribute()]
        private VALNEVIK.Huxley.BusinessLayer.Entities.SaleOrder SaleOrder
        {
            get
            {
                // The loader runs on every read, and its result is passed to the invoker before
                // the field is returned.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "SaleOrder");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_SaleOrder);
                }

                return _SaleOrder;
            }
            set
            {
                var oldValue = _SaleOrder;

                if (!ReferenceEquals(oldValue, value))
                {
                    this.SendPropertyChanging();

                    // The field is cleared before the old order's collection Remove runs, so
                    // anything reached from that call that reads this line's field sees null
                    // instead of the old order.
                    if (oldValue != null)
                    {
                        _SaleOrder = null;
                        oldValue.ReceivePaymentToSaleOrderLine.Remove(this);
                    }

                    _SaleOrder = value;

                    if (value != null)
                    {
                        // For example, moving from order A to order B removes the line from A's
                        // collection, adds it to B's, sets the backing id to B's RealId without a
                        // SaleOrderId notification, and raises one changing and one changed
                        // notification.
                        value.ReceivePaymentToSaleOrderLine.Add(this);

                        this._SaleOrderId = ((IEntityServices)(value)).RealId;

                    }
                    else
                    {
                        this._SaleOrderId = ((int?)(null));
                    }

                    // This is raised only after both collections and the id are updated, so a
                    // handler sees the finished state.
                    this.SendPropertyChanged("SaleOrder");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        protected ReceivePaymentToSaleOrderLine (ReceivePaymentToSaleOrderLine source) : 
                this()
        {
            // Copy carries the id but not the navigation, so this code adds the new line to no
            // order's collection.
            this.Copy(source);
        }

        protected void Copy (ReceivePaymentToSaleOrderLine other)
        {
            base.Copy(other);
            this._SaleOrderId = other._SaleOrderId;
        }

        public override ISAPIReceivePaymentEventLineBase CreateDuplicate()
        {
            var entityCopy = new ReceivePaymentToSaleOrderLine();

            // Uses LinqEntityCopier.CopyValueTypes on a fresh line instead of the Copy path that
            // Clone takes.
            LinqEntityCopier.CopyValueTypes(entityCopy, this);

            return entityCopy;
        }

        public override ISAPIReceivePaymentEventLineBase Clone()
        {
            return new ReceivePaymentToSaleOrderLine (this);
        }

        System.Int32 IReceivePaymentToSaleOrderLine.SaleOrderId
        {
            get
            {
                // A null column fails with a protocol-violation error naming the runtime type
                // rather than returning 0.
                if (SaleOrderId.HasValue == false)
                    throw new VALNEVIK.Huxley.API.HuxleyApplicationException(VALNEVIK.Huxley.API.ExceptionCodes.INTERNAL_ServerProtocolViolation, GetType().ToString() + ": IReceivePaymentToSaleOrderLine.SaleOrderId Property");

                return SaleOrderId.Value;
            }
            set
            {
                SaleOrderId = value;
            }
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            List<IPersistable> updateList = new List<IPersistable>();
            List<IPersistable> insertList = new List<IPersistable>();
            // Starts from a change list built on two empty lists and merges the base delete list
            // into it, so the result carries what the base class reports.
            return new ChangeList<IPersistable>(updateList, insertList).MergeWith(base.GetChangeListForDelete());
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            List<IPersistable> updateList = new List<IPersistable>();
            List<IPersistable> insertList = new List<IPersistable>();
            // Follows the same pattern as delete, merging in the base update list.
            return new ChangeList<IPersistable>(updateList, insertList).MergeWith(base.GetChangeListForUpdate());
        }

        [NonSerialized()]
        public static int ReceivePaymentToSaleOrderLine_TypeId = 44;
        public static ReceivePaymentToSaleOrderLine CreateFromDynamic (dynamic eventLineDynamic, TaxTransaction businessEventLine)
        {
            ReceivePaymentToSaleOrderLine receivePaymentToSaleOrder = new ReceivePaymentToSaleOrderLine();
            // Shared fields come from the base helper. The id is then read from the dynamic
            // SaleOrderId member, bound at run time, and stored without notifications and without
            // touching any order's collection.
            ReceivePaymentEventLineBase.CreateFromDynamic(receivePaymentToSaleOrder, eventLineDynamic, businessEventLine);

            receivePaymentToSaleOrder._SaleOrderId = eventLineDynamic.SaleOrderId;

            return receivePaymentToSaleOrder;
        }

        public Int32 OrderVoucherId
        {
            get
            {
                // Goes through the interface view, so the null check applies, and the setter takes
                // the notifying SaleOrderId path.
                return ((IReceivePaymentToSaleOrderLine)this).SaleOrderId;
            }
            set
            {
                ((IReceivePaymentToSaleOrderLine)this).SaleOrderId = value;
            }
        }

        public Decimal AmountValue
        {
            get
            {
                return ((IAmountsLine)this).Amount.Value;
            }
            set
            {
                ((IAmountsLine)this).Amount.Value = value;
            }
        }

        public Decimal AmountForeignValue
        {
            get
            {
                // This property is read-only and uses GetValueOrDefault, so a line without a
                // foreign amount gives the default instead of failing.
                return ((IAmountsLine)this).AmountForeign.GetValueOrDefault();
            }
        }
    }
}

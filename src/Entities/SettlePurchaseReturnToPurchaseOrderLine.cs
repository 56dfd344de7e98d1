/*
 * Holds a settlement line of type 62 that links a purchase-return settlement to a purchase order,
 * through a nullable id and a private navigation reference. Writing the reference also rewrites
 * the id field, but writing the id leaves the reference alone. The explicit int view of the id,
 * and OrderVoucherId built on it, throw when no id is set, while AmountValue and
 * AmountForeignValue expose the line's amounts as plain decimals. Copying and persistence follow
 * the base class, apart from the type code set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using ISAPISettlePurchaseReturnToPurchaseOrderLine = VALNEVIK.Huxley.Services.API.Events.ISAPISettlePurchaseReturnToPurchaseOrderLine;
using ISAPISettlePurchaseReturnEventLine = VALNEVIK.Huxley.Services.API.Events.ISAPISettlePurchaseReturnEventLineBase;
using IPayBillLine = VALNEVIK.Huxley.API.Entities.Lines.IPayBillLine;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using System.Security;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SettlePurchaseReturnToPurchaseOrderLine : SettlePurchaseReturnEventLineBase, ISAPISettlePurchaseReturnToPurchaseOrderLine, ISettlePurchaseReturnToPurchaseOrderLine, IOrderLineToOrderVoucher
    {
        #region Properties
            
        /// <summary>
        /// Null means no purchase order is linked; both PurchaseOrderId and the PurchaseOrder
        /// setter write this field.
        /// </summary>
        private Nullable<int> _PurchaseOrderId;
        /// <summary>
        /// Not serialized, so a serialized line keeps only the order id.
        /// </summary>
        [NonSerialized]
        private PurchaseOrder _PurchaseOrder;

        #endregion
        #region Constructors

        /// <summary>
        /// Reached from every constructor through this(), so the handler is subscribed once per
        /// instance.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
        }
        
        public SettlePurchaseReturnToPurchaseOrderLine()
        {
            _PurchaseOrder = null;
            // Same literal as SettlePurchaseReturnToPurchaseOrderLine_TypeId; the constructor uses
            // the literal, not that field.
            this._Type = 62;
            OnCreated();
            
        }
        public SettlePurchaseReturnToPurchaseOrderLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
            this()
        {
            // The loaders are stored after this() has set the type code and handler.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        #endregion
        #region Public Properties
        
            [Mapped]
            [Column("PurchaseOrderId")]
            public Nullable<int> PurchaseOrderId
            {
                get
                {
                    return _PurchaseOrderId;
                }
                set
                {
                    // Assigning the value already held, including null onto null, does nothing: no
                    // change events and no forced change detection.
                    if (!Nullable.Equals(_PurchaseOrderId, value))
                    {
                        SendPropertyChanging();
                        _PurchaseOrderId = value;
                        SendPropertyChanged("PurchaseOrderId");
				        ((IEntityServices)this).ForceDetectChanges();
                    }
                }
            }
    		

    		#endregion
        #region Private Navigation Properties
        
        [Mapped]
        private PurchaseOrder PurchaseOrder
        {
            get
            {
                // Triggers the lazy load first and then passes the field to the load invoker;
                // without either it returns whatever the field holds.
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "PurchaseOrder");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._PurchaseOrder);
                }
                return _PurchaseOrder;
            }
            set
            {
                if ((this._PurchaseOrder != value))
                {
                    SendPropertyChanging();
                    this._PurchaseOrder = value;
                    SendPropertyChanged("PurchaseOrder");
                    // Writes the id field directly, bypassing the PurchaseOrderId setter and its
                    // notification; an order whose RealId is 7 sets the id to 7, and null resets
                    // it to null.
                    if (value != null)
                    {
                        this._PurchaseOrderId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _PurchaseOrderId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        #region Clone

        /// <summary>
        /// Runs this() before Copy, so the copy carries type 62 and its own handler subscription.
        /// </summary>
        protected SettlePurchaseReturnToPurchaseOrderLine(SettlePurchaseReturnToPurchaseOrderLine source)
            : this()
        {
            Copy(source);
        }

        protected void Copy(SettlePurchaseReturnToPurchaseOrderLine other)
        {
            base.Copy(other);
        }

        public override ISAPISettlePurchaseReturnEventLine CreateDuplicate()
        {
            var settlePurchaseReturnToPurchaseOrderLine = new SettlePurchaseReturnToPurchaseOrderLine();
            // Copies value-typed members from this line onto a new instance made by the
            // parameterless constructor, separate from the Clone path.
            LinqEntityCopier.CopyValueTypes(settlePurchaseReturnToPurchaseOrderLine, this, false);
            return settlePurchaseReturnToPurchaseOrderLine;
        }


        #endregion
        #region ISettlePurchaseReturnToPurchaseOrderLine Interface
        
		int ISettlePurchaseReturnToPurchaseOrderLine.PurchaseOrderId
		{
			get
			{
			   // A stored 7 returns 7; a null id throws HuxleyApplicationException with the
			   // GenericWrapper code instead of returning a default.
			   if (PurchaseOrderId.HasValue)
			   {
				   return PurchaseOrderId.Value;
			   }

			   throw new HuxleyApplicationException(ExceptionCodes.GenericWrapper, this.GetType() + ": ISettlePurchaseReturnToPurchaseOrderLine.PurchaseOrderId Property");
			}
			set { PurchaseOrderId = value; }
        }
        		
		#endregion
        #region IOrderLineToOrderVoucher
        
        /// <summary>
        /// Maps the voucher id onto the explicit int property, so reading it throws when
        /// PurchaseOrderId is null, and writing it stores a non-null id.
        /// </summary>
        public int OrderVoucherId
		{
            get { return ((ISettlePurchaseReturnToPurchaseOrderLine) this).PurchaseOrderId; }
            set { ((ISettlePurchaseReturnToPurchaseOrderLine) this).PurchaseOrderId = value; }
		}

        public decimal AmountValue
        {
			// Reads and writes the Value of the line's Amount seen through IAmountsLine.
			get { return ((IAmountsLine)this).Amount.Value; }
			set { ((IAmountsLine)this).Amount.Value = value; }
		}

		public decimal AmountForeignValue
		{
			// Read-only; a null foreign amount reads as 0, so 12.5 gives 12.5 and null gives 0.
			get { return ((IAmountsLine)this).AmountForeign.GetValueOrDefault(); }
        }

		#endregion
		#region ICloneable Members

		public override ISAPISettlePurchaseReturnEventLine Clone() { return new SettlePurchaseReturnToPurchaseOrderLine(this); }
        #endregion
        #region Children Collections
        #endregion
        #region PersistenceSupport
        /// <summary>
        /// Each persistence hook below only calls the base implementation, since this class
        /// declares no child collections.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            
            
        }
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            return base.GetListForAttach();
        }
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            return base.GetChangeListForDelete();
        }
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
        }
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return base.GetChangeListForUpdate();
        }
        
        #endregion
		#region private static field

		[NonSerialized]
		public static int SettlePurchaseReturnToPurchaseOrderLine_TypeId = 62;
		#endregion 
    }
}

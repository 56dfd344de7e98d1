/*
 * Holds a settlement line of type 61 that links a purchase-return settlement to a purchase event,
 * through a nullable id and a private navigation reference. Writing the reference also rewrites
 * the id field, but writing the id leaves the reference alone. The explicit int view of the id,
 * and TransactionEventId built on it, throw when no id is set. Clone goes through the copy
 * constructor and base.Copy, CreateDuplicate through LinqEntityCopier, and every persistence hook
 * simply calls the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using ISAPISettlePurchaseReturnToPurchaseEventLine = VALNEVIK.Huxley.Services.API.Events.ISAPISettlePurchaseReturnToPurchaseEventLine;
using ISAPISettlePurchaseReturnEventLine = VALNEVIK.Huxley.Services.API.Events.ISAPISettlePurchaseReturnEventLineBase;
using IPayBillLine = VALNEVIK.Huxley.API.Entities.Lines.IPayBillLine;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using System.Security;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SettlePurchaseReturnToPurchaseEventLine : SettlePurchaseReturnEventLineBase, ISAPISettlePurchaseReturnToPurchaseEventLine, ISettlePurchaseReturnToPurchaseEventLine, IBusinessEventLineToTransactionEvent
    {
        #region Properties
            
        /// <summary>
        /// Null means no purchase event is linked; both PurchaseEventId and the PurchaseEvent
        /// setter write this field.
        /// </summary>
        private Nullable<int> _PurchaseEventId;
        /// <summary>
        /// Not serialized, so a serialized line keeps only the id and not the loaded event.
        /// </summary>
        [NonSerialized]
        private PurchaseEvent _PurchaseEvent;

        #endregion
        #region Constructors

        /// <summary>
        /// Every constructor reaches this through this(), so each instance subscribes
        /// OnPropertyChangedEvent exactly once.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
        }
        
        public SettlePurchaseReturnToPurchaseEventLine()
        {
            _PurchaseEvent = null;
            // Same literal as SettlePurchaseReturnToPurchaseEventLine_TypeId; the static field is
            // not read here, so a change to one does not reach the other.
            this._Type = 61;
            OnCreated();
            
        }
        public SettlePurchaseReturnToPurchaseEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
            this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        #endregion
        #region Public Properties
        
            [Mapped]
            [Column("PurchaseEventId")]
            public Nullable<int> PurchaseEventId
            {
                get
                {
                    return _PurchaseEventId;
                }
                set
                {
                    // Nullable.Equals counts two nulls as equal, so assigning the current value,
                    // null included, raises no notifications and forces no change detection.
                    if (!Nullable.Equals(_PurchaseEventId, value))
                    {
                        SendPropertyChanging();
                        _PurchaseEventId = value;
                        SendPropertyChanged("PurchaseEventId");
				        ((IEntityServices)this).ForceDetectChanges();
                    }
                }
            }
    		

    		#endregion
        #region Private Navigation Properties
        
        [Mapped]
        private PurchaseEvent PurchaseEvent
        {
            get
            {
                // Lets the lazy loader fill the reference, then hands the field to the load
                // invoker; with neither set it returns the field as is, possibly null.
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "PurchaseEvent");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._PurchaseEvent);
                }
                return _PurchaseEvent;
            }
            set
            {
                if ((this._PurchaseEvent != value))
                {
                    SendPropertyChanging();
                    this._PurchaseEvent = value;
                    SendPropertyChanged("PurchaseEvent");
                    // The id field is written directly rather than through PurchaseEventId, so
                    // only a PurchaseEvent change is signalled; an event whose RealId is 42 leaves
                    // the id at 42, and null clears it.
                    if (value != null)
                    {
                        this._PurchaseEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _PurchaseEventId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion
        #region Clone

        /// <summary>
        /// this() runs first, so the copy has type 61 and its own handler before base.Copy fills
        /// it.
        /// </summary>
        protected SettlePurchaseReturnToPurchaseEventLine(SettlePurchaseReturnToPurchaseEventLine source)
            : this()
        {
            Copy(source);
        }

        protected void Copy(SettlePurchaseReturnToPurchaseEventLine other)
        {
            base.Copy(other);
        }

        /// <summary>
        /// Starts from a new instance built by the parameterless constructor and copies value-typed
        /// members from this line into it.
        /// </summary>
        public override ISAPISettlePurchaseReturnEventLine CreateDuplicate()
        {
            var settlePurchaseReturnToPurchaseEventLine = new SettlePurchaseReturnToPurchaseEventLine();
            LinqEntityCopier.CopyValueTypes(settlePurchaseReturnToPurchaseEventLine, this, false);
            return settlePurchaseReturnToPurchaseEventLine;
        }


        #endregion
        #region ISettlePurchaseReturnToPurchaseEventLine Interface
        
		int ISettlePurchaseReturnToPurchaseEventLine.PurchaseEventId
		{
			get
			{
			   // Reduces the nullable id to int: 42 gives 42, while null throws
			   // HuxleyApplicationException with the GenericWrapper code and the runtime type in
			   // the message.
			   if (PurchaseEventId.HasValue)
			   {
				   return PurchaseEventId.Value;
			   }

			   throw new HuxleyApplicationException(ExceptionCodes.GenericWrapper, this.GetType() + ": ISettlePurchaseReturnToPurchaseEventLine.PurchaseEventId Property");
			}
			set { PurchaseEventId = value; }
        }
        		
        #endregion
        #region ICloneable Members

        public override ISAPISettlePurchaseReturnEventLine Clone() { return new SettlePurchaseReturnToPurchaseEventLine(this); }
        #endregion
        #region Children Collections
        #endregion
        #region PersistenceSupport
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
		#region IBusinessEventLineToTransactionEvent implementation

		public int TransactionEventId
		{
			// Goes through the explicit int property, so reading this on a line with no purchase
			// event id throws.
			get { return ((ISettlePurchaseReturnToPurchaseEventLine)this).PurchaseEventId; }
			set { ((ISettlePurchaseReturnToPurchaseEventLine)this).PurchaseEventId = value; }
		}
		#endregion
		#region private static field

		[NonSerialized]
		public static int SettlePurchaseReturnToPurchaseEventLine_TypeId = 61;
		#endregion 
    }
}

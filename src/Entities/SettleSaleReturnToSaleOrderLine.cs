using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
  /// <summary>
  /// Line that settles a sales return against a sale order. It exposes the order as an order
  /// voucher for the shared order-line handling.
  /// </summary>
  [Serializable]
  public class SettleSaleReturnToSaleOrderLine: SettleSaleReturnEventLineBase, ISAPISettleSaleReturnToSaleOrderLine, ISettleSaleReturnToSaleOrderLine, IOrderLineToOrderVoucher, IAmountsLine {


    #region Class Member Declarations

    /// <summary>
    /// Must equal the discriminator written to _Type in the constructor and must be listed in
    /// SettleSaleReturnEventLineBase_TypeIds.
    /// </summary>
    [NonSerialized]
    public static int SettleSaleReturnToSaleOrderLine_TypeId = 47;

    private int? _SaleOrderId;


    [NonSerialized]
    private SaleOrder _SaleOrder;

    #endregion
    //-----------------------------------------------------------------------------------------

    #region Default Constructor

    private void OnCreated() {

      this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
      // Starts at 0 so the non-nullable interface getter does not throw on a new line.
      SaleOrderId = 0;
    }

    public SettleSaleReturnToSaleOrderLine(): base() {
      _SaleOrder = null;

      // Type Discriminator, helps EntityFramework choose type
      _Type= 47;

      OnCreated();
    }

    /// <summary>
    /// Constructor: Allows passing in Lazy Loading and Load Invocation tracking
    /// </summary>    
    public SettleSaleReturnToSaleOrderLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {      
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }
    #endregion    

    #region Class Property Declarations
            /// <summary>
    /// Maps to database field: SettleSaleReturnToSaleOrderLine.SaleOrderId
    /// </summary>
    [Mapped()]
    [System.ComponentModel.DataAnnotations.Schema.Column("SaleOrderId")]
    public int? SaleOrderId {
        get {
          return _SaleOrderId;
        }
        set {
          int? oldValue = _SaleOrderId; 

          int? newValue = value; 

          // Unchanged values raise no change events and force no change detection.
          if(oldValue != newValue){
            SendPropertyChanging();

            _SaleOrderId = value;

          SendPropertyChanged("SaleOrderId");
			    ((IEntityServices)this).ForceDetectChanges();
          }
        }
    }
    //-----------------------------------------------------------------------------------------
        /// <summary>
    /// Maps to database field: SettleSaleReturnToSaleOrderLine.SaleOrderId
    /// Description: This is for one to one data
    /// </summary>
    [Mapped()]
    private SaleOrder SaleOrder {
        get {
          if(_LazyLoader!=null)
						_LazyLoader.Load(this, "SaleOrder");
          if(_LoadInvoker!=null)
          	_LoadInvoker.Invoke( _SaleOrder);
          return _SaleOrder;
        }
        set {
          if(_SaleOrder !=value){
            SendPropertyChanging();

            _SaleOrder = value;

            SendPropertyChanged("SaleOrder");
						// Sets the key field directly, so only "SaleOrder" is reported as changed.
						// A null order clears the key.
						if(value != null) {
			 				_SaleOrderId =  ((IEntityServices)value).RealId;
			 			} else {
              _SaleOrderId = null;
				    }
			    ((IEntityServices)this).ForceDetectChanges();
          }
        }
    }
    #endregion
    #region Class Method Declarations

    /// <summary>
    /// CopyForWriteVersion method. Used to make a new object be persisted with the data of this one.
    /// </summary>
    /// <param name="source">Source.</param>
    protected SettleSaleReturnToSaleOrderLine(SettleSaleReturnToSaleOrderLine source): this() {
      // Base fields and SaleOrderId are copied.
      Copy(source);
    }

    /// <summary>
    /// Copy method. Used to copy data from one object to another.
    /// </summary>
    /// <remarks>You need to implement this method if you want the generic clonability of the system to work.</remarks>
    /// <param name="other">Other.</param>
    protected void Copy(SettleSaleReturnToSaleOrderLine other) {
      base.Copy(other);
      SaleOrderId = other.SaleOrderId;
    }

    public override ISAPISettleSaleReturnEventLineBase Clone() {
      return new SettleSaleReturnToSaleOrderLine(this);
    }

    /// <summary>
    /// GetChangeList method. Used to get the list of objects that are being deleted.
    /// </summary>
    /// <remarks>You need to implement this method if you want any child objects to get deleted along with this object.</remarks>
    /// <returns></returns>
    /// <exception cref="NotImplementedException"></exception>
    public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete() {
      throw new System.NotImplementedException("SettleSaleReturnToSaleOrderLine.GetChangeListForDelete() not implemented");
    }

    #endregion

    #region Implicit Interfaces
    int ISettleSaleReturnToSaleOrderLine.SaleOrderId {
      get {
        // Throws HServiceRequestIncomplete when the id is null rather than returning 0.
        if(SaleOrderId.HasValue) {
          return SaleOrderId.Value;
        }
        throw new HuxleyApplicationException(Huxley.API.ExceptionCodes.HServiceRequestIncomplete,
          GetType()+ ": ISettleSaleReturnToSaleOrderLine.SaleOrderId Property");
      }
      set {
        SaleOrderId = value;
      }
    }
    #endregion


    #region ISAPISettleSaleReturnEventLineBase Members

    public override ISAPISettleSaleReturnEventLineBase CreateDuplicate() {
      SettleSaleReturnToSaleOrderLine item= new SettleSaleReturnToSaleOrderLine();
      // Copies value types only. The loaded SaleOrder and parent references are not set on the
      // duplicate.
      LinqEntityCopier.CopyValueTypes(item, this);
      return item;
    }

    #endregion

      /// <summary>
      /// Voucher id for order processing. Reading it throws when SaleOrderId is null.
      /// </summary>
      public int OrderVoucherId {
        get {
          return ((ISettleSaleReturnToSaleOrderLine)this).SaleOrderId;
        } set {
          ((ISettleSaleReturnToSaleOrderLine)this).SaleOrderId= value;
        }
      }

      public decimal AmountValue {
        get {
          // Goes through the amount wrapper, so it throws when Amount is null, and a set raises
          // the usual change tracking.
          return ((IAmountsLine)this).Amount.Value;
        } set {
          ((IAmountsLine)this).Amount.Value= value;
        }
      }

      public decimal AmountForeignValue {
        get {
          // A null foreign amount reads as 0 here, unlike AmountValue, which throws on null.
          return ((IAmountsLine)this).AmountForeign.GetValueOrDefault();
        }
      }
  }
}

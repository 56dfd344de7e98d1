using System;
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
  /// Line that settles a sales return against a sale event. SaleEventId is the only mapped field
  /// added to the base class, so reversal and amounts come from SettleSaleReturnEventLineBase,
  /// and copying adds only SaleEventId to the base copy.
  /// </summary>
  [Serializable]
  public class SettleSaleReturnToSaleEventLine: SettleSaleReturnEventLineBase, ISAPISettleSaleReturnToSaleEventLine, ISettleSaleReturnToSaleEventLine, IBusinessEventLineToTransactionEvent {


    #region Class Member Declarations

    /// <summary>
    /// Must equal the discriminator written to _Type in the constructor and must be listed in
    /// SettleSaleReturnEventLineBase_TypeIds.
    /// </summary>
    [NonSerialized]
    public static int SettleSaleReturnToSaleEventLine_TypeId = 46;

    private int? _SaleEventId;


    [NonSerialized]
    private SaleEvent _SaleEvent;

    #endregion
    //-----------------------------------------------------------------------------------------

    #region Default Constructor

    private void OnCreated() {
      // Starts at 0, not null, so a new line reads a value through the non-nullable interface
      // property instead of throwing. The id stays 0 until a real sale event is assigned.
      SaleEventId = 0;

      this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
    }

    public SettleSaleReturnToSaleEventLine(): base() {
      _SaleEvent = null;

      // Type Discriminator, helps EntityFramework choose type
      _Type= 46;

      OnCreated();
    }

    /// <summary>
    /// Constructor: Allows passing in Lazy Loading and Load Invocation tracking
    /// </summary>    
    public SettleSaleReturnToSaleEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {      
      // Set after this() has run, so OnCreated and the property setters inside it run with no
      // loader attached and trigger no lazy load.
      _LazyLoader = lazyLoader;
      _LoadInvoker = loadInvoker;
    }
    #endregion    

    #region Class Property Declarations
            /// <summary>
    /// Maps to database field: SettleSaleReturnToSaleEventLine.SaleEventId
    /// </summary>
    [Mapped()]
    [System.ComponentModel.DataAnnotations.Schema.Column("SaleEventId")]
    public int? SaleEventId {
        get {
          return _SaleEventId;
        }
        set {
          int? oldValue = _SaleEventId; 

          int? newValue = value; 

          // Equal values return early, so setting the same id raises no change events and forces
          // no change detection.
          if(oldValue != newValue){
            SendPropertyChanging();

            _SaleEventId = value;

          // ForceDetectChanges runs only when the value actually changed, and always after the new
          // value is stored.
          SendPropertyChanged("SaleEventId");
			    ((IEntityServices)this).ForceDetectChanges();
          }
        }
    }
    //-----------------------------------------------------------------------------------------
        /// <summary>
    /// Maps to database field: SettleSaleReturnToSaleEventLine.SaleEventId
    /// Description: This is for one to one data
    /// </summary>
    [Mapped()]
    private SaleEvent SaleEvent {
        get {
          if(_LazyLoader!=null)
						_LazyLoader.Load(this, "SaleEvent");
          if(_LoadInvoker!=null)
          	_LoadInvoker.Invoke( _SaleEvent);
          return _SaleEvent;
        }
        set {
          // This is a reference comparison, so assigning a different instance with the same id
          // still raises change events.
          if(_SaleEvent !=value){
            SendPropertyChanging();

            _SaleEvent = value;

            SendPropertyChanged("SaleEvent");
						// The foreign key is written to the field directly, so no SaleEventId
						// change event is raised. Only "SaleEvent" is reported.
						if(value != null) {
			 				_SaleEventId =  ((IEntityServices)value).RealId;
			 			} else {
              _SaleEventId = null;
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
    protected SettleSaleReturnToSaleEventLine(SettleSaleReturnToSaleEventLine source): this() {
      // Copies the base fields and SaleEventId, replacing the 0 set by the constructor.
      Copy(source);
    }

    /// <summary>
    /// Copy method. Used to copy data from one object to another.
    /// </summary>
    /// <remarks>You need to implement this method if you want the generic clonability of the system to work.</remarks>
    /// <param name="other">Other.</param>
    protected void Copy(SettleSaleReturnToSaleEventLine other) {
      base.Copy(other);
      SaleEventId = other.SaleEventId;
    }

    public override ISAPISettleSaleReturnEventLineBase Clone() {
      return new SettleSaleReturnToSaleEventLine(this);
    }

    /// <summary>
    /// GetChangeList method. Used to get the list of objects that are being deleted.
    /// </summary>
    /// <remarks>You need to implement this method if you want any child objects to get deleted along with this object.</remarks>
    /// <returns></returns>
    /// <exception cref="NotImplementedException"></exception>
    public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete() {
      throw new System.NotImplementedException("SettleSaleReturnToSaleEventLine.GetChangeListForDelete() not implemented");
    }

    #endregion

    #region Implicit Interfaces
    int ISettleSaleReturnToSaleEventLine.SaleEventId {
      get {
        // A null id throws HServiceRequestIncomplete here rather than returning 0, so callers of
        // the interface must set an id first.
        if(SaleEventId.HasValue) {
          return SaleEventId.Value;
        }
        throw new HuxleyApplicationException(Huxley.API.ExceptionCodes.HServiceRequestIncomplete,
          GetType()+ ": ISettleSaleReturnToSaleEventLine.SaleEventId Property");
      }
      set {
        SaleEventId = value;
      }
    }


    /// <summary>
    /// Maps the generic transaction-event id onto the sale event id, with the same rule: reading
    /// throws when the id is null.
    /// </summary>
    public int TransactionEventId {
      get { return ((ISettleSaleReturnToSaleEventLine)this).SaleEventId; }
      set { ((ISettleSaleReturnToSaleEventLine)this).SaleEventId = value; }
    }

    #endregion

    #region ISAPISettleSaleReturnEventLineBase Members

    /// <summary>
    /// Builds a fresh line and copies value-type members onto it. Reference members such as the
    /// loaded SaleEvent and BusinessEvent are not carried over by this call.
    /// </summary>
    public override ISAPISettleSaleReturnEventLineBase CreateDuplicate() {
      SettleSaleReturnToSaleEventLine item= new SettleSaleReturnToSaleEventLine();
      LinqEntityCopier.CopyValueTypes(item, this);
      return item;
    }

    #endregion

    internal static SettleSaleReturnToSaleEventLine CreateFromDynamic(
        dynamic businessEventLine,
        TaxTransaction taxTransaction) {
      SettleSaleReturnToSaleEventLine createdLine= new SettleSaleReturnToSaleEventLine();


      // Fills the line through the shared SaleEventLineBase logic. The constructor has already set
      // type 46 and SaleEventId 0 before the dynamic values are applied.
      SaleEventLineBase.CreateFromDynamic(createdLine, businessEventLine, taxTransaction);
      return createdLine;
    }
  }
}

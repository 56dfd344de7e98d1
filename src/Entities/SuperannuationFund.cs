/*
 * Maps one row of the SuperannuationFund table to an entity that tracks its own edits. Every
 * mapped property setter follows the same sequence: it returns early if the value is unchanged,
 * raises PropertyChanging, stores the field, raises PropertyChanged with the property name, then
 * asks the injected change detector to run. The lazy loader, load invoker and change detector come
 * from the two-argument constructor or from SetServices, and ClearServices removes them. While any
 * of them is null, the step that needs it is skipped. The private IBoxSuperannuationFund
 * navigation keeps IBoxSuperannuationFundId in step with the entity assigned to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Core;

using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   using Utilities = VALNEVIK.Huxley.Utilities;
   /// <summary>
   /// The service fields and the cached navigation are marked NonSerialized, so binary
   /// serialization leaves them out. A deserialized instance has them null until SetServices
   /// supplies the services again.
   /// </summary>
   [Serializable]
   [Table("SuperannuationFund")]
   public class SuperannuationFund : BusinessObject, Utilities.Context.IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, Utilities.Context.IEntityServices, ISAPISuperannuationFund, IEntityUidSupport
   {
      /// <summary>
      /// Primary key value, also returned by RealId and Id; ResetEntityId writes it straight back
      /// to zero.
      /// </summary>
      private int _RecordID;
      /// <summary>
      /// Backs a property marked [Timestamp], so EF Core treats it as the row's concurrency token.
      /// </summary>
      private byte[] _ChangeCtr;
      private string _Description;
      private string _EmployerMembershipNumber;
      private string _ContactPhoneNumber;
      private string _Website;
      private bool _IsSystem;
      /// <summary>
      /// Foreign key for the IBoxSuperannuationFund navigation; both its own property and the
      /// navigation setter write it.
      /// </summary>
      private int? _IBoxSuperannuationFundId;
      private string _SuperProductName;
      private string _SuperProductAbn;
      private string _SuperProductId;
      /// <summary>
      /// Assigned a fresh Guid in OnCreated, so every new or cloned instance starts with its own
      /// UID unless one is set afterwards.
      /// </summary>
      private Guid? _UID;
      /// <summary>
      /// Set at construction from DateUtility.NowForServices and written directly, so the range
      /// check in the LastModified setter is not applied to that first value.
      /// </summary>
      private DateTime _LastModified;
      private int _FundType;
      private string _BankNumber;
      private string _AccountNumber;
      private string _ElectronicServiceAddress;
      private bool _IsPaySuperFund;
      private string _SuperFundIdentifier;
      private string _FundAddress;
      /// <summary>
      /// Cached related entity; the navigation getter asks the lazy loader to fill it before
      /// returning it.
      /// </summary>
      [NonSerialized]
      private IBoxSuperannuationFund _IBoxSuperannuationFund;

      /// <summary>
      /// Each service is checked for null before use, so an entity without services still works but
      /// loads nothing lazily and triggers no change detection.
      /// </summary>
      [NonSerialized]
      protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
      [NonSerialized]
      protected Utilities.Context.ILoadInvoker _LoadInvoker;
      [NonSerialized]
      protected Utilities.Context.IForceDetectChanges _ForceDetectChanges;

      /// <summary>
      /// Runs from the default constructor, which every other constructor chains to. Fields are
      /// written directly so no change events fire during construction. The handler is attached
      /// last, after which every SendPropertyChanged call also reaches OnPropertyChangedEvent.
      /// </summary>
      private void OnCreated()
      {
         _UID = Guid.NewGuid();
         _LastModified = Utilities.DateUtility.NowForServices();

         PropertyChanged += OnPropertyChangedEvent;
      }
   
      public SuperannuationFund()
      {
                  _IBoxSuperannuationFund = null;
      
         OnCreated();
      }

      /// <summary>
      /// Chains to the default constructor first, so UID and LastModified are set before the loader
      /// and invoker are stored; the change detector stays null until SetServices supplies it.
      /// </summary>
      public SuperannuationFund(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Utilities.Context.ILoadInvoker loadInvoker) : this()
      {
         _LazyLoader = lazyLoader;
         _LoadInvoker = loadInvoker;
      }

      [MappedAttribute]
      [Key]
      [Column("RecordID")]
      public int RecordID
      {
         get { return _RecordID; }
      
         set
         {
            // Every mapped setter shares this pattern. An equal value returns with no events;
            // otherwise Changing fires before the store, Changed fires after it, and change
            // detection runs last so it sees the new value. Example: setting RecordID to 5 twice
            // raises one pair of events.
            if (_RecordID != value)
            {
            
               SendPropertyChanging();
               _RecordID = value;
               SendPropertyChanged("RecordID");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [Timestamp]
      [Column("ChangeCtr")]
      public byte[] ChangeCtr
      {
         get { return _ChangeCtr; }
      
         set
         {
            // Arrays compare by reference here, so assigning a new byte[] with identical contents
            // still counts as a change and raises events.
            if (_ChangeCtr != value)
            {
            
               SendPropertyChanging();
               _ChangeCtr = value;
               SendPropertyChanged("ChangeCtr");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("Description")]
      public string Description
      {
         get { return _Description; }
      
         set
         {
            if (_Description != value)
            {
            
               SendPropertyChanging();
               _Description = value;
               SendPropertyChanged("Description");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("EmployerMembershipNumber")]
      public string EmployerMembershipNumber
      {
         get { return _EmployerMembershipNumber; }
      
         set
         {
            if (_EmployerMembershipNumber != value)
            {
            
               SendPropertyChanging();
               _EmployerMembershipNumber = value;
               SendPropertyChanged("EmployerMembershipNumber");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("ContactPhoneNumber")]
      public string ContactPhoneNumber
      {
         get { return _ContactPhoneNumber; }
      
         set
         {
            if (_ContactPhoneNumber != value)
            {
            
               SendPropertyChanging();
               _ContactPhoneNumber = value;
               SendPropertyChanged("ContactPhoneNumber");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("Website")]
      public string Website
      {
         get { return _Website; }
      
         set
         {
            if (_Website != value)
            {
            
               SendPropertyChanging();
               _Website = value;
               SendPropertyChanged("Website");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [Column("IsSystem")]
      public bool IsSystem
      {
         get { return _IsSystem; }
      
         set
         {
            if (_IsSystem != value)
            {
            
               SendPropertyChanging();
               _IsSystem = value;
               SendPropertyChanged("IsSystem");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [Column("IBoxSuperannuationFundId")]
      public int? IBoxSuperannuationFundId
      {
         get { return _IBoxSuperannuationFundId; }
      
         set
         {
            // Nullable comparison: going from null to 3 or from 3 to null is a change, but null to
            // null is not.
            if (_IBoxSuperannuationFundId != value)
            {
            
               SendPropertyChanging();
               _IBoxSuperannuationFundId = value;
               SendPropertyChanged("IBoxSuperannuationFundId");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("SuperProductName")]
      public string SuperProductName
      {
         get { return _SuperProductName; }
      
         set
         {
            if (_SuperProductName != value)
            {
            
               SendPropertyChanging();
               _SuperProductName = value;
               SendPropertyChanged("SuperProductName");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("SuperProductAbn")]
      public string SuperProductAbn
      {
         get { return _SuperProductAbn; }
      
         set
         {
            if (_SuperProductAbn != value)
            {
            
               SendPropertyChanging();
               _SuperProductAbn = value;
               SendPropertyChanged("SuperProductAbn");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("SuperProductId")]
      public string SuperProductId
      {
         get { return _SuperProductId; }
      
         set
         {
            if (_SuperProductId != value)
            {
            
               SendPropertyChanging();
               _SuperProductId = value;
               SendPropertyChanged("SuperProductId");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      public bool UseSuppliedUid { get; set; }

      [MappedAttribute]
      [Column("UID")]
      public Guid? UID
      {
         get { return _UID; }
      
         set
         {
            if (_UID != value)
            {
            
               SendPropertyChanging();
               _UID = value;
               SendPropertyChanged("UID");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [Column("LastModified", TypeName = "datetime")]
      public DateTime LastModified
      {
         get { return _LastModified; }
      
         set
         {
            if (_LastModified != value)
            {
               // The check runs only when the value differs and before any event fires, so a
               // rejected date leaves the field and listeners untouched. Example:
               // DateTime.MinValue is below SqlDateTime.MinValue and throws HuxleyDataException,
               // while DateTime.Now is in range and is stored.
               if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value ||
                   value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                  throw new HuxleyDataException(ExceptionCodes.InvalidDateValueWithThisInfo, "Invalid Date", value);
               SendPropertyChanging();
               _LastModified = value;
               SendPropertyChanged("LastModified");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [Column("FundType")]
      public int FundType
      {
         get { return _FundType; }
      
         set
         {
            if (_FundType != value)
            {
            
               SendPropertyChanging();
               _FundType = value;
               SendPropertyChanged("FundType");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("BankNumber")]
      public string BankNumber
      {
         get { return _BankNumber; }
      
         set
         {
            if (_BankNumber != value)
            {
            
               SendPropertyChanging();
               _BankNumber = value;
               SendPropertyChanged("BankNumber");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("AccountNumber")]
      public string AccountNumber
      {
         get { return _AccountNumber; }
      
         set
         {
            if (_AccountNumber != value)
            {
            
               SendPropertyChanging();
               _AccountNumber = value;
               SendPropertyChanged("AccountNumber");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("ElectronicServiceAddress")]
      public string ElectronicServiceAddress
      {
         get { return _ElectronicServiceAddress; }
      
         set
         {
            if (_ElectronicServiceAddress != value)
            {
            
               SendPropertyChanging();
               _ElectronicServiceAddress = value;
               SendPropertyChanged("ElectronicServiceAddress");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [Column("IsPaySuperFund")]
      public bool IsPaySuperFund
      {
         get { return _IsPaySuperFund; }
      
         set
         {
            if (_IsPaySuperFund != value)
            {
            
               SendPropertyChanging();
               _IsPaySuperFund = value;
               SendPropertyChanged("IsPaySuperFund");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(255)]
      [Column("SuperFundIdentifier")]
      public string SuperFundIdentifier
      {
         get { return _SuperFundIdentifier; }
      
         set
         {
            if (_SuperFundIdentifier != value)
            {
            
               SendPropertyChanging();
               _SuperFundIdentifier = value;
               SendPropertyChanged("SuperFundIdentifier");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }

      [MappedAttribute]
      [StringLength(4000)]
      [Column("FundAddress")]
      public string FundAddress
      {
         get { return _FundAddress; }
      
         set
         {
            if (_FundAddress != value)
            {
            
               SendPropertyChanging();
               _FundAddress = value;
               SendPropertyChanged("FundAddress");
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }
      }
      
      /// <summary>Gets or sets the IBoxSuperannuationFund.</summary>
      [MappedAttribute]
      private IBoxSuperannuationFund IBoxSuperannuationFund
      {
         // Each read first asks the lazy loader to load the navigation by name. It then passes the
         // cached value, which may still be null, to the load invoker before returning it. With no
         // services attached, the cached value is returned as is.
         get 
         {
            _LazyLoader?.Load(this, nameof(IBoxSuperannuationFund));
            _LoadInvoker?.Invoke(_IBoxSuperannuationFund);
            return _IBoxSuperannuationFund;
         }
         set
         {
            // Reference comparison, so assigning the same instance again does nothing, even if
            // that instance's own key has changed since.
            if(!ReferenceEquals(_IBoxSuperannuationFund, value))
            {
               SendPropertyChanging();
               _IBoxSuperannuationFund = value;
               SendPropertyChanged("IBoxSuperannuationFund");
               if(value != null)
               {
                  // The key is copied from the related entity's RealId and written to the field
                  // directly, so no separate event is raised for IBoxSuperannuationFundId.
                  // Example: a related entity reporting RealId 12 sets the key to 12, and
                  // assigning null clears it.
                  _IBoxSuperannuationFundId = ((Utilities.Context.IEntityServices)value).RealId;
               }
               else
               {
                   _IBoxSuperannuationFundId = default(int?);
               }
               ((Utilities.Context.IEntityServices)this).ForceDetectChanges();
            }
         }

      }

      /// <summary>
      /// Explicit implementation, reachable only through an IEntityServices reference, as the
      /// navigation setter above uses on its value.
      /// </summary>
      int Utilities.Context.IEntityServices.RealId
      {
         get { return _RecordID; }
      }

      /// <summary>
      /// One shared instance with an empty property name is reused for every change, so
      /// PropertyChanging handlers learn that something is about to change but not which property.
      /// </summary>
      private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
      [field: NonSerialized]
      public event PropertyChangingEventHandler PropertyChanging;

      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// The event is copied to a local before the null check, so a handler removed in between
      /// cannot cause a null reference at the call.
      /// </summary>
      protected virtual void SendPropertyChanging()
      {
         var handler = PropertyChanging;
         if((handler != null))
         {
            handler(this, emptyChangingEventArgs);
         }
      }

      protected virtual void SendPropertyChanged(String propertyName)
      {
         var handler = PropertyChanged;
         if(handler != null)
         {
            // Unlike the changing event, this allocates new args each time so the property name
            // reaches the handlers.
            handler(this, new PropertyChangedEventArgs(propertyName));
         }
      }

      /// <summary>
      /// Fills only services that are still null and calls each factory only in that case. Services
      /// already given through the constructor are kept, and repeat calls do nothing; call
      /// ClearServices first to replace them.
      /// </summary>
      void Utilities.Context.IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<Utilities.Context.ILoadInvoker> loadInvoker, Func<Utilities.Context.IForceDetectChanges> forceDetectChanges)
      {
         if (_LazyLoader == null)
         {
            _LazyLoader = lazyLoader();
         }
         if (_LoadInvoker == null)
         {
            _LoadInvoker = loadInvoker();
         }
         if (_ForceDetectChanges == null)
         {
            _ForceDetectChanges = forceDetectChanges();
         }
      }

      /// <summary>
      /// Afterwards the navigation getter stops loading and setters stop triggering change
      /// detection until SetServices runs again.
      /// </summary>
      void Utilities.Context.IEntityServices.ClearServices()
      {
         _LazyLoader = null;
         _LoadInvoker = null;
         _ForceDetectChanges = null;
      }

      void Utilities.Context.IEntityServices.ForceDetectChanges()
      {
         if (_ForceDetectChanges != null)
         {
            _ForceDetectChanges.ForceDetectChanges();
         }
      }

      /// <summary>
      /// Writes the field directly, so no change events fire and change detection is not triggered;
      /// Id and RealId then report zero.
      /// </summary>
      void Utilities.Context.IEntityServices.ResetEntityId()
      {
         _RecordID = default(int);
      }

      /// <summary>
      /// Same value as RealId, but read through the RecordID property rather than the field.
      /// </summary>
      public override int Id
      {
         get { return RecordID; }
      }

      /// <summary>
      /// The default constructor runs first, so the new instance gets a fresh UID and LastModified
      /// from OnCreated before base.CopyEntity copies from the source.
      /// </summary>
      protected SuperannuationFund(SuperannuationFund source)
         : this()
      {
         Copy(source);
      }

      // Concrete Entity Types should make their Copy Method protected instead of public.
      protected void Copy(SuperannuationFund other)
      {
         base.CopyEntity(other);
      }

      #region IClonable
      /// <summary>
      /// Builds the copy through the protected copy constructor, the only route outside callers
      /// have to it.
      /// </summary>
      public ISAPISuperannuationFund Clone()
      {
         return new SuperannuationFund(this);
      }


      #endregion

      /// <summary>
      /// These persistence overrides only call the base implementation and add no fund-specific
      /// steps.
      /// </summary>
      public override void PrepareForInsert()
      {
         base.PrepareForInsert();
      }

      public override IEnumerable<BusinessLayer.API.Core.IPersistable> GetListForAttach()
      {
         return base.GetListForAttach();
      }

      public override BusinessLayer.API.Core.IChangeList<BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
      {
         return base.GetChangeListForDelete();
      }

      public override void PrepareForUpdate()
      {
         base.PrepareForUpdate(); 
      }

      public override BusinessLayer.API.Core.IChangeList<BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
      {
         return base.GetChangeListForUpdate();
      }
   }
}

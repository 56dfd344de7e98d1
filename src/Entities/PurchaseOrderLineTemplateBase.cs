/*
 * Defines a stored purchase order line template whose scalar setters raise PropertyChanging and
 * PropertyChanged, then ask an injected service to detect changes. Services (a lazy loader, a load
 * invoker and a change-detection hook) arrive through a constructor or SetServices, and
 * ClearServices drops them. The PurchaseOrderTemplate navigation keeps both ends of the link in
 * step. Assigning it moves the line between the templates' PurchaseOrderLineTemplate collections
 * and copies the new template's id into the foreign key. Copies are made by the protected copy
 * constructor, which the virtual Clone and both interface Clone methods reach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.ServiceModel;
using VALNEVIK.Huxley.Utilities.Cryptography;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.BusinessLayer.API;
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Mapped to the PurchaseOrderLineTemplate table, where the Type column acts as the
    /// discriminator.
    /// </summary>
    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("PurchaseOrderLineTemplate")]
    public class PurchaseOrderLineTemplateBase : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, IBusinessObject, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.BusinessLayer.API.ILine<PurchaseOrderTemplate>, ICloneable<ILine>, ICloneable<PurchaseOrderLineTemplateBase>, VALNEVIK.Huxley.Services.API.Events.ISAPIPurchaseOrderLineTemplateBase, VALNEVIK.Huxley.BusinessLayer.API.IDescriptionLine, VALNEVIK.Huxley.BusinessLayer.API.IOrderedLine
    {
        /// <summary>
        /// Holds the type ids 1 through 9. The base constructor uses 1, and the miscellaneous and
        /// professional template classes use 8 and 9.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> PurchaseOrderLineTemplateBase_TypeIds = new List<int>
        {
            1,
       	    2,
       	    3,
       	    4,
       	    5,
       	    6,
       	    7,
       	    8,
       	    9
        };

    	#region Properties

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
        public Int32 RecordID
        {
            get { return _RecordID; }
            set
            {
                // Comparing first means an unchanged assignment raises no events and triggers no
                // change detection. Every mapped scalar setter below keeps this order: changing
                // event, store, changed event, detection.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
        [System.ComponentModel.DataAnnotations.Timestamp()]
        public Byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Byte arrays compare by reference here, so a new array with identical contents
                // still counts as a change and raises both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("Type")]
        public Int32 Type
        {
            get { return _Type; }
            set
            {
                // The discriminator is fixed once constructed: assigning the current value does
                // nothing and any other value throws. On an instance with _Type 8, setting Type to
                // 8 is a no-op and setting it to 1 throws, so derived classes write _Type
                // directly.
                if (_Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.DataAccessDiscriminatorInvalidValue, "Invalid Discriminator Value", value);
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("Description")]
        [System.ComponentModel.DataAnnotations.StringLength(1000)]
        public String Description
        {
            get { return _Description; }
            set
            {
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("ParentPurchaseOrderTemplateId")]
        public Int32 ParentPurchaseOrderTemplateId
        {
            get { return _ParentPurchaseOrderTemplateId; }
            set
            {
                if (_ParentPurchaseOrderTemplateId != value)
                {
                    SendPropertyChanging();
                    _ParentPurchaseOrderTemplateId = value;
                    SendPropertyChanged("ParentPurchaseOrderTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("LineNumber")]
        public Int32 LineNumber
        {
            get { return _LineNumber; }
            set
            {
                if (_LineNumber != value)
                {
                    SendPropertyChanging();
                    _LineNumber = value;
                    SendPropertyChanged("LineNumber");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public PurchaseOrderTemplate PurchaseOrderTemplate
        {
            get 
            {
                // Every read asks the lazy loader to load the navigation first, so repeated reads
                // go back to the loader each time. The load invoker is then handed the current
                // value, which may still be null.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "PurchaseOrderTemplate");
                }
                
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_PurchaseOrderTemplate);
                }
                return _PurchaseOrderTemplate; 
            }
            set
            {        
                PurchaseOrderTemplate oldValue = _PurchaseOrderTemplate;
                if (oldValue != value)
                {
                    SendPropertyChanging();

                    // Maintain bi-directional objects
                    if (oldValue != null)
                    {
                        // The field is cleared before Remove, so if the removal re-enters this
                        // setter with null, it finds no old value and does not remove again.
                        _PurchaseOrderTemplate = null;
                        oldValue.PurchaseOrderLineTemplate.Remove(this);
                    }
		            _PurchaseOrderTemplate = value;
                    if (value != null)
                    {
                        value.PurchaseOrderLineTemplate.Add(this);
                        // The foreign key is written to the field directly, so no
                        // ParentPurchaseOrderTemplateId events fire. Assigning a template whose
                        // RealId is 42 sets the key to 42; assigning null sets it to 0.
                        _ParentPurchaseOrderTemplateId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ParentPurchaseOrderTemplateId = 0;
                    }
                    SendPropertyChanged("PurchaseOrderTemplate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /* Identifier property */
        Int32 IEntityServices.RealId
        {
            // Gives entity services the same key as RecordID and Id.
            get { return _RecordID; }
        }

        #endregion Properties 

        #region Handle Changes

        /// <summary>Occurs before a property value changes.</summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>Occurs after a property value changes.</summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> The value of the property is changing. </summary>
        protected virtual void SendPropertyChanging()
        {
            // Copying the event to a local means a handler removed between the check and the call
            // cannot cause a null invocation.
            var evt = PropertyChanging;
            evt?.Invoke(this, emptyChangingEventArgs);
        }

        /// <summary> The value of the property has changed. </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
             var evt = PropertyChanged;
             evt?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A single shared instance with an empty property name is reused for every changing
        /// notification, so listeners are not told which property is changing.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        #endregion Handle Changes

        #region Service Dependencies

        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each factory runs only when its slot is empty, so a later call keeps services
            // already set, including those from the lazy-loading constructor.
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

        void IEntityServices.ClearServices()
        {
            // After this, navigation reads skip loading and setters skip change detection until
            // SetServices runs again.
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // Does nothing when no service is attached, so entities built with the plain
            // constructor work detached.
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }
        
        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, so no property events fire and no change detection is
            // requested.
            _RecordID = 0;
        }

        #endregion Service Dependencies

        #region Methods
        
        /// <summary>
        /// The discriminator starts at 1, and OnCreated subscribes OnPropertyChangedEvent to
        /// PropertyChanged.
        /// </summary>
        public PurchaseOrderLineTemplateBase()
        {
            _PurchaseOrderTemplate = null;
            _Type = 1;
            OnCreated();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the type and subscription are in place first.
        /// The change-detection service stays null here until SetServices supplies it.
        /// </summary>
        public PurchaseOrderLineTemplateBase(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
        : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        private void OnCreated()
        {
             PropertyChanged += OnPropertyChangedEvent;
        }

        protected PurchaseOrderLineTemplateBase(PurchaseOrderLineTemplateBase source)
            : this()
        {
            // Defaults from this() are in place before CopyEntity is given the source.
            CopyEntity(source);
        }

        /// <summary>
        /// Derived template classes override this to build their own type. Because the interface
        /// Clone methods below call it virtually, they return the derived type too.
        /// </summary>
        public virtual ISAPIPurchaseOrderLineTemplateBase Clone()
        {
            return new PurchaseOrderLineTemplateBase(this);
        }

        #endregion Methods

        #region Variables

        protected Int32 _RecordID;

        private Byte[] _ChangeCtr;

        /// <summary>
        /// Protected so derived constructors can assign the discriminator that the Type setter
        /// would reject.
        /// </summary>
        protected Int32 _Type;

        private String _Description;

        private Int32 _ParentPurchaseOrderTemplateId;

        private Int32 _LineNumber;

        private PurchaseOrderTemplate _PurchaseOrderTemplate;

        /// <summary>
        /// Service references are left out of serialization, so a deserialized entity has none
        /// until SetServices provides them.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Backs Parent only. It is separate from _PurchaseOrderTemplate, so setting Parent changes
        /// neither the navigation, its collections nor the foreign key, and the reverse holds too.
        /// </summary>
        private PurchaseOrderTemplate _parent;

        #endregion Variables
        #region Object Overrides
        PurchaseOrderLineTemplateBase ICloneable<PurchaseOrderLineTemplateBase>.Clone()
        {
            return (PurchaseOrderLineTemplateBase)Clone();
        }
        #endregion Object Overrides
        #region API Methods
        /// <summary>
        /// Gets the Id.
        /// </summary>
        public override int Id
        {
            // The API id is the key RecordID, so it reads 0 until a key is set and again after
            // ResetEntityId.
            get { return RecordID; }
        }
        #endregion API Methods
        #region ICloneable Implementation

        ILine ICloneable<ILine>.Clone()
        {
            return (ILine)Clone();
        }

        #endregion

        #region ILine Implementation 
        ILineCollection ILine.Parent
        {
            get { return Parent; }
            // The incoming collection is cast, so a non-null collection of another type throws
            // InvalidCastException, while null passes through and clears the parent.
            set { Parent = (PurchaseOrderTemplate)value; }
        }

        public PurchaseOrderTemplate Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        #endregion ILine Implementation
    } // end Entity Base Class
}

/*
 * Base entity for sale order template lines, mapped to the SaleOrderLineTemplate table, where Type
 * acts as a fixed discriminator that only constructors set. Each ordinary mapped setter follows
 * one pattern: skip if unchanged, raise PropertyChanging, store the field, raise PropertyChanged
 * with the property name, then ask the injected detector to force change detection. Three services
 * (lazy loader, load invoker, change detector) come from constructors or
 * IEntityServices.SetServices and are removed by ClearServices. Without them, navigation loading
 * and forced detection are skipped. The SaleOrderTemplate navigation keeps the parent's
 * SaleOrderLineTemplate collection and the ParentSaleOrderTemplateId column in step, while a
 * separate Parent property serves the ILine interface.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Core;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.Services.API.Templates;
    using VALNEVIK.Huxley.Utilities.Context;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    [Serializable]
    [Table("SaleOrderLineTemplate")]
    public partial class SaleOrderLineTemplateBase : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ILine<SaleOrderTemplate>, ICloneable<SaleOrderLineTemplateBase>, IDescriptionLine, ISAPISaleOrderLineTemplateBase, ISaleOrderLineTemplateBase, IOrderedLine
    {
        /// <summary>
        /// Lists the Type values 1 through 10 for this hierarchy; the template subclasses' ids 9
        /// and 10 are in it, while the order-line ids 11 and 12 are not.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> SaleOrderLineTemplateBase_TypeIds
            = new List<int>
            {
                1,     2,     3,
                4,     5,     6,     7,
                8,     9,    10
            };

        /// <summary>
        /// Primary key field, also written directly by ResetEntityId, which bypasses the setter's
        /// notifications.
        /// </summary>
        protected int _RecordID;

        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }

            set
            {
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        private byte[] _ChangeCtr;

        /// <summary>
        /// Timestamp makes this the Entity Framework concurrency token; the setter's != compares
        /// array references, so assigning a new array with identical bytes still counts as a change
        /// and raises both events.
        /// </summary>
        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }

            set
            {
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Discriminator field, written only by constructors; the most derived constructor body
        /// runs last and decides the stored value.
        /// </summary>
        protected int _Type;

        [MappedAttribute]
        [Column("Type")]
        public int Type
        {
            get
            {
                return _Type;
            }

            set
            {
                // The setter can never change the kind: assigning the current value does nothing
                // and any other value throws. For example, a SaleOrderMiscellaneousLineTemplate
                // holds 9, so Type = 9 is accepted silently while Type = 10 throws
                // HuxleyDataException.
                if (_Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminatorValue, "Invalid Discriminator Value", value);
                }
            }
        }

        private string _Description;

        /// <summary>
        /// StringLength caps the column and validation at 1000 characters; the setter itself does
        /// not check length.
        /// </summary>
        [MappedAttribute]
        [StringLength(1000)]
        [Column("Description")]
        public string Description
        {
            get
            {
                return _Description;
            }

            set
            {
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Foreign key to the owning template; the SaleOrderTemplate setter also writes this field
        /// directly, so those changes raise no event named ParentSaleOrderTemplateId.
        /// </summary>
        private int _ParentSaleOrderTemplateId;

        [MappedAttribute]
        [Column("ParentSaleOrderTemplateId")]
        public int ParentSaleOrderTemplateId
        {
            get
            {
                return _ParentSaleOrderTemplateId;
            }

            set
            {
                if (_ParentSaleOrderTemplateId != value)
                {
                    SendPropertyChanging();
                    _ParentSaleOrderTemplateId = value;
                    SendPropertyChanged("ParentSaleOrderTemplateId");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        private int _LineNumber;

        [MappedAttribute]
        [Column("LineNumber")]
        public int LineNumber
        {
            get
            {
                return _LineNumber;
            }

            set
            {
                if (_LineNumber != value)
                {
                    SendPropertyChanging();
                    _LineNumber = value;
                    SendPropertyChanged("LineNumber");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        private SaleOrderTemplate _SaleOrderTemplate;

        /// <summary>
        /// Supplied by a constructor or SetServices; while it is null the navigation getter returns
        /// only what the field already holds.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [MappedAttribute]
        public SaleOrderTemplate SaleOrderTemplate
        {
            get
            {
                // Loading runs first so the invoker on the next line receives the loaded reference
                // rather than a stale null.
                _LazyLoader?.Load(this, "SaleOrderTemplate");
                _LoadInvoker?.Invoke(_SaleOrderTemplate);
                return _SaleOrderTemplate;
            }

            set
            {
                var previousValue = _SaleOrderTemplate;
                if (!ReferenceEquals(previousValue, value))
                {
                    SendPropertyChanging();
                    // The field is cleared before removing this line from the old parent's
                    // collection, so if that removal sets this property back to null, the
                    // reference check sees no change and the setter does not re-enter.
                    if (previousValue != null)
                    {
                        _SaleOrderTemplate = null;
                        previousValue.SaleOrderLineTemplate.Remove(this);
                    }
                    _SaleOrderTemplate = value;
                    if (value != null)
                    {
                        // The field already holds the new parent when the line is added, so a
                        // collection that assigns the property back gets a no-op for the same
                        // reason; the key is then copied from the parent's RealId.
                        value.SaleOrderLineTemplate.Add(this);
                        _ParentSaleOrderTemplateId = ((IEntityServices) value).RealId;
                    }
                    else
                    {
                        // With no parent the foreign key becomes 0.
                        _ParentSaleOrderTemplateId = 0;
                    }
                    SendPropertyChanged("SaleOrderTemplate");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// One shared args instance, constructed with an empty name, is passed for every property,
        /// so handlers get no property-specific name from PropertyChanging.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        protected virtual void SendPropertyChanging()
        {
            PropertyChanging?.Invoke(this, emptyChangingEventArgs);
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Unlike SendPropertyChanging, this allocates new args per call so each carries the
        /// property name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Each factory is called only for a service still null, so services passed to a
        /// constructor are kept and repeated calls replace nothing.
        /// </summary>
        void IEntityServices.SetServices(
            Func<ILazyLoader> lazyLoader,
            Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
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
        /// After this, navigation getters stop loading and setters stop requesting detection until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Zeroes the key through the field, raising no events and requesting no detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        /// <summary>
        /// Every constructor in this class chains to the parameterless one, so an instance built
        /// through them subscribes the handler once.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        public SaleOrderLineTemplateBase()
        {
            _SaleOrderTemplate = null;
            // Base discriminator; subclass constructor bodies run afterwards and overwrite it with
            // their own id.
            _Type = 1;
            OnCreated();
        }

        /// <summary>
        /// Sets the loader and invoker only; the change detector stays null until SetServices fills
        /// it.
        /// </summary>
        public SaleOrderLineTemplateBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// The default setup runs first, so the discriminator and event subscription are in place
        /// before CopyEntity copies from the source.
        /// </summary>
        protected SaleOrderLineTemplateBase(SaleOrderLineTemplateBase source): this()
        {
            CopyEntity(source);
        }

        /// <summary>
        /// Copies through the protected copy constructor; subclasses override this, and the
        /// explicit interface Clone methods cast its result to their own return types.
        /// </summary>
        public virtual ISAPISaleOrderLineTemplateBase Clone()
        {
            return new SaleOrderLineTemplateBase(this);
        }

        SaleOrderLineTemplateBase ICloneable<SaleOrderLineTemplateBase>.Clone()
        {
            return (SaleOrderLineTemplateBase) Clone();
        }

        public override int Id
        {
            get
            {
                return RecordID;
            }
        }

        ILine ICloneable<ILine>.Clone()
        {
            return (ILine) Clone();
        }

        /// <summary>
        /// The interface setter casts to SaleOrderTemplate, so null passes but any other
        /// ILineCollection implementation throws InvalidCastException.
        /// </summary>
        ILineCollection ILine.Parent
        {
            get
            {
                return Parent;
            }

            set
            {
                Parent = (SaleOrderTemplate) value;
            }
        }

        private SaleOrderTemplate _parent;
        /// <summary>
        /// Kept apart from the SaleOrderTemplate navigation: neither setter here writes the other's
        /// field, and this one calls the empty ResetParent hook, which subclasses may override.
        /// </summary>
        public SaleOrderTemplate Parent
        {
            get
            {
                return _parent;
            }

            set
            {
                _parent = value;
                ResetParent(_parent);
            }
        }

        protected virtual void ResetParent(SaleOrderTemplate newParent)
        {
        }

        /// <summary>
        /// Reads the key field directly, giving the same value as Id and RecordID.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }
    }
}

/*
 * Ties each sale event line to its owning SaleEvent, keeping the BusinessEvent reference, the
 * ParentBusinessEventId key and the event's BusinessEventLine collection in step. Each setter acts
 * only when the value differs. It raises a changing notification, stores the value, raises a
 * changed notification and then forces change detection. Lines come from the constructors, from
 * the Clone family or from a dynamic record via CreateFromDynamic. A separate Parent reference is
 * kept apart from BusinessEvent and calls a ResetParent hook for derived classes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public partial class SaleEventLineBase:BusinessEventLine, ILine<SaleEvent>, ILine, ICloneable<ILine>, ICloneable<SaleEventLineBase>, ISaleEventLineBase, ISAPISaleEventLineBase, IDescriptionLine, IOrderedLine
    {
        /// <summary>
        /// Type ids that belong to this family of lines. 9 is the id a plain instance gets, and 39
        /// matches SaleEventMiscellaneousLine.
        /// </summary>
        [NonSerialized] public static IEnumerable<int> SaleEventLineBase_TypeIds = new List<int>()
        {
            9, 17, 18, 19, 20, 21, 22, 29, 39, 41, 66, 85
        };

        #region Constructors

        public SaleEventLineBase()
        {
            _BusinessEvent = null;
            _Type = 9;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the type id is set before the loader
        /// services are stored. With both loaders null, the BusinessEvent getter simply returns the
        /// field.
        /// </summary>
        public SaleEventLineBase(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region Fields

        private int? _ParentBusinessEventId;
        private SaleEvent _BusinessEvent;

        #endregion

        #region Mapped Properties

        [Mapped()]
        [System.ComponentModel.DataAnnotations.Schema.Column("ParentBusinessEventId")]
        public int? ParentBusinessEventId
        {
            get { return _ParentBusinessEventId; }
            set
            {
                if (_ParentBusinessEventId != value)
                {
                    SendPropertyChanging();
                    _ParentBusinessEventId = value;
                    SendPropertyChanged("ParentBusinessEventId");
                    VALNEVIK.Huxley.Utilities.Context.IEntityServices self = this;
                    self.ForceDetectChanges();
                }
            }
        }

        [Mapped()]
        public SaleEvent BusinessEvent
        {
            get
            {
                _LazyLoader?.Load(this, "BusinessEvent");
                _LoadInvoker?.Invoke(_BusinessEvent);
                return _BusinessEvent;
            }
            set
            {
                SaleEvent previous = _BusinessEvent;
                // Compared by reference, so assigning the same event again does nothing, while a
                // distinct but equal instance still goes through the full detach and attach.
                if ((object)previous != (object)value)
                {
                    SendPropertyChanging();
                    if (previous != null)
                    {
                        // The field is cleared before the line is removed from the old event's
                        // collection, so the line no longer points at that event while the removal
                        // runs.
                        _BusinessEvent = null;
                        previous.BusinessEventLine.Remove(this);
                    }
                    _BusinessEvent = value;
                    if (value != null)
                    {
                        value.BusinessEventLine.Add(this);
                        // The key is written to the field directly, so no separate
                        // ParentBusinessEventId notification is raised; it follows the new event's
                        // RealId, and a null event clears it.
                        _ParentBusinessEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ParentBusinessEventId = null; ;
                    }
                    SendPropertyChanged("BusinessEvent");
                    VALNEVIK.Huxley.Utilities.Context.IEntityServices self = this;
                    self.ForceDetectChanges();
                }
            }
        }

        #endregion

        #region Constructors, Clone

        protected SaleEventLineBase(SaleEventLineBase source) : this()
        {
            CopyEntity(source);
        }

        ILine ICloneable<ILine>.Clone()
        {
            return (ILine)Clone();
        }

        /// <summary>
        /// Setting through ILine casts the collection to SaleEvent, which throws
        /// InvalidCastException for any other ILineCollection.
        /// </summary>
        ILineCollection ILine.Parent { get => this.Parent; set => this.Parent = (SaleEvent)value; }

        public SaleEvent Parent
        {
            get { return _parent; }
            set 
            { 
                _parent = value;
                ResetParent(_parent);
            }
        }

        #endregion

        #region Methods

        SaleEventLineBase ICloneable<SaleEventLineBase>.Clone()
        {
            return new SaleEventLineBase(this);
        }

        public virtual ISAPISaleEventLineBase Clone()
        {
            return new SaleEventLineBase(this);
        }

        /// <summary>
        /// Negates both amounts and leaves null as null; for example, Amount 12.50 with
        /// AmountForeign null becomes -12.50 with null.
        /// </summary>
        public virtual void Reverse()
        {
            decimal? nullable1 = this.Amount;
            Amount = (nullable1.HasValue ? new decimal?(-nullable1.GetValueOrDefault()) : new decimal?());
            nullable1 = AmountForeign;
            AmountForeign = (nullable1.HasValue ? new decimal?(-nullable1.GetValueOrDefault()) : new decimal?());
        }

        /// <summary>
        /// Called by the Parent setter after the new parent is stored. It is empty here, so
        /// overrides decide what else follows a parent change.
        /// </summary>
        protected virtual void ResetParent(SaleEvent newParent)
        {
        }

        #endregion

        #region Protected Methods

        protected void Copy(SaleEventLineBase other)
        {
            base.Copy((BusinessEventLine)other);
        }

        protected static void CreateFromDynamic(SaleEventLineBase newSaleEventLineBase, dynamic saleEventLine, TaxTransaction taxTransaction)
        {
            // Sets the key field directly, with no notification or change detection, before the
            // base fills the remaining fields from the same dynamic record. A member missing from
            // that record fails at runtime binding.
            newSaleEventLineBase._ParentBusinessEventId = saleEventLine.ParentBusinessEventId;
            BusinessEventLine.CreateFromDynamic(newSaleEventLineBase, saleEventLine, taxTransaction);
        }
        #endregion

        /// <summary>
        /// Repoints the navigation field only: no notifications, no collection update and no key
        /// change.
        /// </summary>
        public void UpdateParent(SaleEvent saleEvent)
        {
            _BusinessEvent = saleEvent;
        }

        private SaleEvent _parent;
    }

}

/*
 * Holds one item line of a purchase quote template: unit count, unit of measure, unit amount, an
 * optional foreign unit amount, percent discount and an optional item reference. Each numeric
 * setter first checks that the value fits a SQL decimal of precision 19 and scale 6. Only then
 * does it raise the changing event, store the value, raise the changed event and force change
 * detection, so a rejected value leaves the field as it was. The Item navigation property keeps
 * the item's line collection and ItemId in step with the reference. A MutableAmount wrapper over
 * UnitAmount is rebuilt at construction, on each interface access and after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    // A transaction line master class representing a Purchase Quote item line template
    [Serializable]
    public class PurchaseQuoteItemLineTemplate : PurchaseQuoteFinancialLineTemplate, ISAPIPurchaseQuoteItemLineTemplate, IPurchaseQuoteItemLineTemplate
    {
        /// <summary>
        /// Line type id for this kind of line; the parameterless constructor writes the same value,
        /// 7, into _Type.
        /// </summary>
        [NonSerialized]
        public static int PurchaseQuoteItemLineTemplate_TypeId = 7;

        #region Fields 

        private decimal _UnitCount;
        private string _UnitOfMeasure;
        private decimal _UnitAmount;
        /// <summary>
        /// Null means the line has no foreign unit amount; the setter skips the range check for
        /// null.
        /// </summary>
        private decimal? _UnitAmountForeign;
        private decimal _PercentDiscount;
        private int? _ItemId;

        /// <summary>
        /// Not serialized; it is filled through the lazy loader when Item is read.
        /// </summary>
        [NonSerialized]
        private Item _Item;

        /// <summary>
        /// Get/set wrapper over UnitAmount; not serialized, so OnDeserialized rebuilds it.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _unitAmount;

        #endregion // Fields

        #region Callbacks
        /// <summary>
        /// The handler is subscribed before the zero assignments. The backing fields already
        /// default to zero, so the setters' inequality checks make those assignments raise no
        /// events. The wrapper is created here so it is never null after construction.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += this.OnPropertyChangedEvent;
            this.UnitCount = decimal.Zero;
            this.UnitAmount = decimal.Zero;
            this.InitializeUnitAmount();
        }
        #endregion // Callbacks

        #region Constructors

        public PurchaseQuoteItemLineTemplate() : base()
        {
            this._Item = null;
            this._Type = 7;
            this.OnCreated();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the loader and invoker are assigned
        /// after the defaults are set; Entity Framework Core can supply the ILazyLoader through
        /// this constructor.
        /// </summary>
        public PurchaseQuoteItemLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Get/Set the value of the "UnitCount" maintained field.
        /// </summary>
        [MappedAttribute]
        [Column("UnitCount")]
        public decimal UnitCount
        {
            get
            {
                return this._UnitCount;
            }
            set
            {
                if (this._UnitCount != value)
                {
                    try
                    {
                        // The converted value is discarded; only the exception matters. Scale 6
                        // leaves 13 digits before the point, so 1234567890123.5 passes, while
                        // 10000000000000, with 14 digits, fails.
                        SqlDecimal dummy = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        // Any conversion failure becomes a data exception with the out-of-range
                        // code. The check runs before SendPropertyChanging, so no event fires and
                        // the field keeps its old value.
                        throw new HuxleyDataException(ExceptionCodes.DECIMAL_OUT_OF_RANGE, ex);
                    }

                    // Order matters: the changing event sees the old value, the changed event sees
                    // the new one, and change detection runs last.
                    this.SendPropertyChanging();
                    this._UnitCount = value;
                    this.SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Get/Set the value of the "UnitOfMeasure" maintained field.
        /// </summary>
        [MappedAttribute]
        [StringLength(5)]
        [Column("UnitOfMeasure")]
        public string UnitOfMeasure
        {
            get
            {
                return this._UnitOfMeasure;
            }
            set
            {
                // No range check here; the length limit of 5 comes only from the StringLength
                // attribute and is not enforced by this setter.
                if (this._UnitOfMeasure != value)
                {
                    this.SendPropertyChanging();
                    this._UnitOfMeasure = value;
                    this.SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Get/Set the value of the "UnitAmount" maintained field.
        /// </summary>
        [MappedAttribute]
        [Column("UnitAmount")]
        public decimal UnitAmount
        {
            get
            {
                return this._UnitAmount;
            }
            set
            {
                if (this._UnitAmount != value)
                {
                    try
                    {
                        // The same range check also applies when the amount is set through the
                        // IMutableAmount wrapper, whose setter routes through this property.
                        SqlDecimal dummy = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DECIMAL_OUT_OF_RANGE, ex);
                    }

                    this.SendPropertyChanging();
                    this._UnitAmount = value;
                    this.SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Get/Set the value of the "UnitAmountForeign" maintained field.
        /// </summary>
        [MappedAttribute]
        [Column("UnitAmountForeign")]
        public decimal? UnitAmountForeign
        {
            get
            {
                return this._UnitAmountForeign;
            }
            set
            {
                if (this._UnitAmountForeign != value)
                {
                    // Null skips the check, so clearing the foreign amount cannot fail.
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal dummy = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DECIMAL_OUT_OF_RANGE, ex);
                        }
                    }

                    this.SendPropertyChanging();
                    this._UnitAmountForeign = value;
                    this.SendPropertyChanged("UnitAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Get/Set the value of the "PercentDiscount" maintained field.
        /// </summary>
        [MappedAttribute]
        [Column("PercentDiscount")]
        public decimal PercentDiscount
        {
            get
            {
                return this._PercentDiscount;
            }
            set
            {
                if (this._PercentDiscount != value)
                {
                    try
                    {
                        SqlDecimal dummy = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DECIMAL_OUT_OF_RANGE, ex);
                    }

                    this.SendPropertyChanging();
                    this._PercentDiscount = value;
                    this.SendPropertyChanged("PercentDiscount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Get/Set the value of the "ItemId" maintained field.
        /// </summary>
        [MappedAttribute]
        [Column("ItemId")]
        public int? ItemId
        {
            get
            {
                return this._ItemId;
            }
            set
            {
                // Setting the id alone leaves _Item untouched; only the Item setter keeps both in
                // step.
                if (this._ItemId != value)
                {
                    this.SendPropertyChanging();
                    this._ItemId = value;
                    this.SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion // Public Properties

        #region Internal and Private Properties

        /// <summary>
        /// Get/Set the value of the "Item" navigation property.
        /// </summary>
        [MappedAttribute]
        private Item Item
        {
            get
            {
                // Loads the related item before returning it; the invoker receives the current
                // _Item, which may be null.
                _LazyLoader?.Load(this, "Item");
                _LoadInvoker?.Invoke(this._Item);
                return this._Item;
            }
            set
            {
                // Reads the field rather than the getter, so no lazy load is triggered when the
                // reference is replaced.
                Item previous = this._Item;

                if (previous != value)
                {
                    this.SendPropertyChanging();

                    // remove our dependant from the previous master
                    if (previous != null)
                    {
                        // The field is cleared before the line is removed from the old item's
                        // collection, then set to the new value below.
                        this._Item = null;
                        previous.PurchaseQuoteItemLineTemplate.Remove(this);

                    }
                    this._Item = value;
                    if (value != null)
                    {
                        value.PurchaseQuoteItemLineTemplate.Add(this);
                        // The id comes from the new item's RealId and goes straight into the
                        // backing field, so no separate ItemId change event is raised.
                        this._ItemId = (value as IEntityServices).RealId;
                    }
                    else
                    {
                        // Clearing the reference also clears the id.
                        this._ItemId = null;
                    }
                    this.SendPropertyChanged("Item");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion // Internal and Private Properties
 
        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the PurchaseQuoteItemLineTemplate object.
        /// </summary>
        protected PurchaseQuoteItemLineTemplate(PurchaseQuoteItemLineTemplate source): this()
        {
            CopyEntity(source);
        }

        /// <summary>
        /// The protected copy constructor first runs the parameterless constructor, which sets type
        /// 7, zero amounts and a new wrapper. CopyEntity then copies the source's state over those
        /// defaults.
        /// </summary>
        public override ISAPIPurchaseQuoteLineTemplateBase Clone()
        {
            return new PurchaseQuoteItemLineTemplate(this);
        }
        #endregion // Protected Constructors 

        #region Mutable Value Types

        /// <summary>
        /// Explicit interface member; it rebuilds the wrapper on every access, so each caller gets
        /// a fresh MutableAmount bound to this instance.
        /// </summary>
        IMutableAmount IPurchaseQuoteItemLineTemplate.UnitAmount
        {
            get
            {
                InitializeUnitAmount();
                return _unitAmount;
            }
        }

        private void InitializeUnitAmount()
        {
            // Both lambdas go through the public UnitAmount property, so reads return the current
            // field and writes get the range check, the events and change detection.
            _unitAmount = 
                new MutableAmount(
                    () => this.UnitAmount,
                    (v) => this.UnitAmount = v);        
        }

        /// <summary>
        /// Runs after deserialization; _unitAmount is not serialized and would otherwise be null.
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            this.InitializeUnitAmount();
        }
        #endregion // Mutable Value Types
    }
}

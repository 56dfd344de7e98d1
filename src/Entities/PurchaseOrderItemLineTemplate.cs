/*
 * Represents an item line on a purchase order template: a quantity, a unit of measure, unit prices
 * in home and foreign currency, a discount percentage, and optional links to an item and a
 * location. Every property setter first compares the new value with the stored one and does
 * nothing when they are equal. Otherwise the decimal setters first check that the value fits SQL
 * decimal(19,6), and then each setter raises the changing notification, stores the value, raises
 * the changed notification and forces change detection. The private Item and Location properties
 * load through the injected loader and invoker, and setting them keeps ItemId and LocationId in
 * step. The interface's UnitAmount is a mutable wrapper over the decimal unit price, built when
 * first read or after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Represents a Purchase Order Item Line Template in the VALNEVIK Huxley system.
    /// </summary>
    [Serializable()]
    public class PurchaseOrderItemLineTemplate : PurchaseOrderFinancialLineTemplate, ISAPIPurchaseOrderItemLineTemplate
    {
        #region Internal state

        /// <summary>
        /// Backing fields for the mapped columns. ItemId and LocationId mirror the related Item and
        /// Location objects whenever those are assigned through their properties.
        /// </summary>
        private decimal _UnitCount;
        private String _UnitOfMeasure;
        private decimal _UnitAmount;
        private decimal _UnitAmountForeign;
        private decimal _PercentDiscount;
        private Nullable<Int32> _ItemId;
        private Nullable<Int32> _LocationId;
        /// <summary>
        /// These related objects are not serialized, so a deserialized copy holds null here while
        /// the ids keep their values.
        /// </summary>
        [NonSerialized] private Location _Location;
        [NonSerialized] private Item _Item;

        #endregion

        #region Optimisation focussed ctors

        /// <summary>
        /// Hooks this instance's OnPropertyChangedEvent handler to its own PropertyChanged event.
        /// This runs once per construction, because each constructor chains to the parameterless
        /// one.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
        }

        public PurchaseOrderItemLineTemplate() : base()
        {
            _Location = null;
            _Item = null;

            // The value 7 matches PurchaseOrderItemLineTemplate_TypeId at the end of the class, so
            // changing one without the other makes them disagree.
            _Type = 7;


            OnCreated();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the defaults and the event subscription are
        /// in place before the loader services used by the Item and Location getters are stored.
        /// </summary>
        public PurchaseOrderItemLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion

        #region Properties

        /// <summary>
        ///
        ///  <para>Range Low Value: 0.00M</para>
        ///
        ///  <para>Range High Value: 9999999999999.999999M</para>
        ///
        ///  <para>Default Value: 0.00M</para>
        ///
        ///  <para>Max Length: 17</para>
        ///
        ///  <para>DbType: Decimal</para>
        /// </summary>
        [Mapped()]
        [Column("UnitCount")]
        public decimal UnitCount
        {
            get { return _UnitCount; }
            set
            {
                // An equal value skips the range check, both notifications and change detection.
                if (_UnitCount != value)
                {
                    try
                    {
                        // The converted result is thrown away and only the check matters. For
                        // example, 9999999999999.999999 has 19 digits and fits, while
                        // 10000000000000 needs 14 integer digits plus 6 decimals and throws. The
                        // field stores the original value, not the converted one.
                        var t = SqlDecimal.ConvertToPrecScale(value, 19, 6);
                    }
                    catch (Exception e) //Likely to be out of sql range
                    {
                        // The throw happens before any notification or assignment, so a rejected
                        // value leaves the field and its listeners untouched.
                        throw new HuxleyDataException(ExceptionCodes.ImpossibleTransactionMultiplyResult, e);
                    }
                    // The changing notification is sent before the assignment and the changed
                    // notification after it, so listeners observe the old value and then the new
                    // one.
                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        ///
        ///  <para>Max Length: 5</para>
        /// </summary>
        [Mapped()]
        [StringLength(5)]
        [Column("UnitOfMeasure")]
        public string UnitOfMeasure
        {
            get { return _UnitOfMeasure; }
            set
            {
                // String inequality compares values ordinally, so null and the empty string count
                // as different and raise notifications.
                if (_UnitOfMeasure != value)
                {
                    SendPropertyChanging();
                    _UnitOfMeasure = value;
                    SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        ///
        ///  <para>Range Low Value: 0.00M</para>
        ///
        ///  <para>Range High Value: 9999999999999.999999M</para>
        ///
        ///  <para>Default Value: 0.00M</para>
        ///
        ///  <para>Max Length: 17</para>
        ///
        ///  <para>DbType: Decimal</para>
        /// </summary>
        [Mapped()]
        [Column("UnitAmount")]
        public decimal UnitAmount
        {
            get { return _UnitAmount; }
            set
            {
                if (_UnitAmount != value)
                {
                    try
                    {
                        // This is the same decimal(19,6) check as in UnitCount. It also guards
                        // writes made through the mutable amount wrapper, which routes its writes
                        // into this setter.
                        var t = SqlDecimal.ConvertToPrecScale(value, 19, 6);
                    }
                    catch (Exception e) //Likely to be out of sql range
                    {
                        throw new HuxleyDataException(ExceptionCodes.ImpossibleTransactionMultiplyResult, e);
                    }
                    SendPropertyChanging();
                    _UnitAmount = value;
                    SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        ///
        ///  <para>Range Low Value: 0.00M</para>
        ///
        ///  <para>Range High Value: 9999999999999.999999M</para>
        ///
        ///  <para>Default Value: 0.00M</para>
        ///
        ///  <para>Max Length: 17</para>
        /// </summary>
        [Mapped()]
        [Column("UnitAmountForeign")]
        public decimal UnitAmountForeign
        {
            get { return _UnitAmountForeign; }
            set
            {
                if (_UnitAmountForeign != value)
                {
                    try
                    {
                        // The foreign-currency price goes through the same decimal(19,6) check and
                        // exception code as the home price.
                        var t = SqlDecimal.ConvertToPrecScale(value, 19, 6);
                    }
                    catch (Exception e) //Likely to be out of sql range
                    {
                        throw new HuxleyDataException(ExceptionCodes.ImpossibleTransactionMultiplyResult, e);
                    }
                    SendPropertyChanging();
                    _UnitAmountForeign = value;
                    SendPropertyChanged("UnitAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        ///
        ///  <para>Range Low Value: 0.00M</para>
        ///
        ///  <para>Range High Value: 9999999999999.999999M</para>
        ///
        ///  <para>Default Value: 0.00M</para>
        ///
        ///  <para>Max Length: 17</para>
        ///
        ///  <para>DbType: Decimal</para>
        /// </summary>
        [Mapped()]
        [Column("PercentDiscount")]
        public decimal PercentDiscount
        {
            get { return _PercentDiscount; }
            set
            {
                if (_PercentDiscount != value)
                {
                    try
                    {
                        // The discount goes through the same precision check as the amounts and
                        // raises the same exception code on failure.
                        var t = SqlDecimal.ConvertToPrecScale(value, 19, 6);
                    }
                    catch (Exception e) //Likely to be out of sql range
                    {
                        throw new HuxleyDataException(ExceptionCodes.ImpossibleTransactionMultiplyResult, e);
                    }
                    SendPropertyChanging();
                    _PercentDiscount = value;
                    SendPropertyChanged("PercentDiscount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        ///
        ///  <para>Nullable</para>
        /// </summary>
        [Mapped()]
        [Column("ItemId")]
        public Nullable<Int32> ItemId
        {
            get { return _ItemId; }
            set
            {
                // The nullable comparison treats null and null as equal, and null and any number
                // as different. Setting the id directly leaves the _Item reference as it is.
                if (_ItemId != value)
                {
                    SendPropertyChanging();
                    _ItemId = value;
                    SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        ///
        ///  <para>Nullable</para>
        /// </summary>
        [Mapped()]
        [Column("LocationId")]
        public Nullable<Int32> LocationId
        {
            get { return _LocationId; }
            set
            {
                // As with ItemId, assigning this id does not replace or clear the _Location
                // reference.
                if (_LocationId != value)
                {
                    SendPropertyChanging();
                    _LocationId = value;
                    SendPropertyChanged("LocationId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        ///
        /// <para>To set or retrieve the
        /// value of the related Location you must 
        /// use PurchaseOrderLine's Location property.
        /// </para>
        /// </summary>
        [Mapped()]
        private Location Location
        {
            get
            {
                // Asks the lazy loader to load the Location navigation for this entity, then hands
                // the field to the load invoker. Either step is skipped when its service is null,
                // as it is for instances built with the parameterless constructor.
                _LazyLoader?.Load(this, nameof(Location));
                _LoadInvoker?.Invoke(_Location);
                return _Location;
            }
            set
            {
                if (_Location != value)
                {
                    SendPropertyChanging();
                    _Location = value;
                    SendPropertyChanged("Location");


                    // The id is copied from the related entity's RealId and written straight to
                    // the field, so only a "Location" notification is raised and no separate
                    // "LocationId" one. Assigning null clears the id.
                    if (value != null)
                        _LocationId = ((IEntityServices)value).RealId;
                    else
                        _LocationId = null;

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        ///
        /// <para>To set or retrieve the
        /// value of the related Item you must 
        /// use PurchaseOrderLine's Item property.
        /// </para>
        /// </summary>
        [Mapped()]
        private Item Item
        {
            get
            {
                // This is the same two-step load as Location, using the navigation name "Item".
                _LazyLoader?.Load(this, nameof(Item));
                _LoadInvoker?.Invoke(_Item);
                return _Item;
            }
            set
            {
                // The old item is kept so this line can be taken out of its collection before the
                // new one is attached.
                Item previous = _Item;
                if (previous != value)
                {
                    SendPropertyChanging();
                    if (previous != null)
                    {
                        // _Item is cleared before the removal, so while the old item's collection
                        // is being updated, this line no longer reports that item as its own.
                        _Item = null;
                        previous.PurchaseOrderItemLineTemplate.Remove(this);
                    }
                    _Item = value;
                    if (value != null)
                    {
                        // Adding this line to the new item's collection keeps both sides of the
                        // relationship in step, and the id then follows the item's RealId.
                        value.PurchaseOrderItemLineTemplate.Add(this);
                        _ItemId = ((IEntityServices)value).RealId;
                    }
                    else
                        _ItemId = null;
                    // The changed notification comes only after the collections and the id have
                    // been updated, so listeners see a consistent state.
                    SendPropertyChanged("Item");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion


        #region Copy


        /// <summary>
        /// The parameterless constructor runs first, setting the type to 7 and subscribing the
        /// handler, and CopyEntity then fills the values from the source. This constructor does not
        /// set the loader services.
        /// </summary>
        protected PurchaseOrderItemLineTemplate(PurchaseOrderItemLineTemplate source) : this()
        {
            CopyEntity(source);
        }


        #endregion

        #region Clone


        public override ISAPIPurchaseOrderLineTemplateBase Clone()
        {
            // Clone produces a new instance through the copy constructor above.
            return new PurchaseOrderItemLineTemplate(this);
        }
        #endregion

        #region Implement IItemLine

        [NonSerialized]
        private IMutableAmount _unitAmount;

        /// <summary>
        /// This is an explicit interface member, separate from the public decimal UnitAmount. The
        /// wrapper is built on the first read and reused afterwards.
        /// </summary>
        IMutableAmount IPurchaseOrderItemLineTemplate.UnitAmount
        {
            get
            {
                if (_unitAmount == null)
                    InitializeUnitAmount();
                return _unitAmount;
            }
        }

        private void InitializeUnitAmount()
        {
            // The mutable amount reads the _UnitAmount field directly and writes through the
            // UnitAmount property, so changes made through it get the range check and change notifications.
            _unitAmount = new MutableAmount(() => _UnitAmount, NewVal => UnitAmount = NewVal);
        }

        /// <summary>
        /// The wrapper field is not serialized, so it is rebuilt here and its delegates point at
        /// the deserialized instance.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeUnitAmount();
        }


        #endregion

        #region Siblings

        /// <summary>
        /// Serialisation Mapping constant.
        /// </summary>
        [NonSerialized]
        public static Int32 PurchaseOrderItemLineTemplate_TypeId = 7;
        #endregion
    }
}

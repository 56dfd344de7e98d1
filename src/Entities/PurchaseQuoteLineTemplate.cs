/*
 * Defines the purchase quote line template with discriminator 5, adding a unit count, a unit of
 * measure and an optional activity reference to the financial line template it extends. Unit
 * counts are checked against SQL decimal precision 19 and scale 6 before they are stored. The
 * private Activity navigation keeps ActivityId in step when it is assigned. The interface Amount
 * is an IMutableAmount wrapper whose delegates read and write this object's Amount property. The
 * wrapper is created lazily on first access and rebuilt after deserialization, because its field
 * is not serialized.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class PurchaseQuoteLineTemplate : PurchaseQuoteFinancialLineTemplate, IPurchaseQuoteLineTemplate, IPurchaseQuoteFinancialLineTemplate, ISAPIPurchaseQuoteLineTemplate
    {
        /// <summary>
        /// Matches the value the constructor writes into _Type.
        /// </summary>
        [NonSerialized]
        public static Int32 PurchaseQuoteLineTemplate_TypeId = 5;
        #region --- Private Fields ---
        private Nullable<Decimal> _UnitCount;
        private String _UnitOfMeasure;
        private Nullable<Int32> _ActivityId;
        [NonSerialized]
        private Activity _Activity;
        [NonSerialized]
        private IMutableAmount _amount;
        #endregion --- Private Fields ---
        
        #region --- Private Methods ---
        /// <summary>
        /// Subscribes the change handler before setting Amount to zero, so that first assignment
        /// already reaches the handler.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;

            Amount = decimal.Zero;
        }
        #endregion --- Private Methods ---

        
        #region --- Constructors ---
        public PurchaseQuoteLineTemplate()
        {
            _Activity = null;
            // The discriminator goes into the field before OnCreated runs, so it is in place for
            // the initial Amount assignment.
            _Type = 5;
            OnCreated();
        }

        /// <summary>
        /// The services passed here are assigned after the parameterless constructor has finished.
        /// </summary>
        public PurchaseQuoteLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion --- Constructors ---

        
        #region ---- Public Properties ----
        [Mapped]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("UnitCount")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public Nullable<Decimal> UnitCount
        {
            get { return _UnitCount; }
            set
            {
                if (_UnitCount != value)
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            // The conversion is only a check and its result is discarded.
                            // Precision 19 with scale 6 leaves 13 digits before the decimal point.
                            // Any exception is rethrown as a HuxleyDataException wrapping the
                            // original, before notifications fire or the field changes. Null skips
                            // the check.
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.HuxleyDataException_PrecisionScaleMismatch, e);
                        }
                    }
                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [StringLength(5)]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("UnitOfMeasure")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public String UnitOfMeasure
        {
            get { return _UnitOfMeasure; }
            set
            {
                // The five-character limit comes only from the attribute; the setter does not
                // check length.
                if (_UnitOfMeasure != value)
                {
                    SendPropertyChanging();
                    _UnitOfMeasure = value;
                    SendPropertyChanged("UnitOfMeasure");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        #region --- NEW v2019.4 Table Specific Code ---
        [Column("ActivityId")]
        #endregion --- NEW v2019.4 Table Specific Code ---
        public Nullable<Int32> ActivityId
        {
            get { return _ActivityId; }
            set
            {
                // Setting the key directly leaves the cached Activity reference as it was.
                if (_ActivityId != value)
                {
                    SendPropertyChanging();
                    _ActivityId = value;
                    SendPropertyChanged("ActivityId");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        #endregion ---- Public Properties ----
        
        #region ---- Navigation Properties ----
        [Mapped]
        private Activity Activity
        {
            get
            {
                _LazyLoader?.Load(this, "Activity");
                _LoadInvoker?.Invoke(_Activity);
                return _Activity;
            }
            set
            {
                if (!ReferenceEquals(_Activity, value))
                {
                    SendPropertyChanging();
                    _Activity = value;
                    // Unlike the quote navigation, the changed notification is raised before the
                    // key is updated, and ActivityId gets no notification of its own.
                    SendPropertyChanged("Activity");
                    if (value != null)
                    {
                        _ActivityId = (value as IEntityServices).RealId;
                    }
                    else
                    {
                        _ActivityId = null;
                    }
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        #endregion ---- Navigation Properties ----

        /// <summary>
        /// OnCreated runs first, giving the clone discriminator 5 and a zero Amount before
        /// CopyEntity is applied with the source.
        /// </summary>
        protected PurchaseQuoteLineTemplate(PurchaseQuoteLineTemplate source): this()
        {
            CopyEntity(source);
        }

        #region --- ICloneable<ISAPIPurchaseQuoteLineTemplateBase> Members ---
        public override ISAPIPurchaseQuoteLineTemplateBase Clone()
        {
            return new PurchaseQuoteLineTemplate(this);
        }
        #endregion --- ICloneable<ISAPIPurchaseQuoteLineTemplateBase> Members ---

        #region --- IPurchaseQuoteLineTemplate Members ---
        IMutableAmount IPurchaseQuoteFinancialLineTemplate.Amount
        {
            get
            {
                // The constructors never create the wrapper, so it is built on first access here.
                // Deserialized objects get it from OnDeserialized instead.
                if (this._amount == null)
                {
                    this.InitializeAmount();
                }

                return this._amount;
            }
        }
        #endregion --- IPurchaseQuoteLineTemplate Members ---

        private void InitializeAmount()
        {
            // The wrapper holds no value of its own; it reads and writes through the Amount
            // property of this object.
            this._amount = new MutableAmount(() => this.Amount, _v => this.Amount = _v);
        }

        #region --- Serialization Members ---
        /// <summary>
        /// _amount is not serialized, so it is null after deserialization; rebuilding it here binds
        /// the wrapper's delegates to the deserialized object.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            this.InitializeAmount();
        }
        #endregion --- Serialization Members ---
    }
}

/*
 * Defines a sale order line with discriminator 5 that adds an optional unit count and a unit of
 * measure to a financial line template. Its setters follow the same pattern as the base line:
 * notify, store, notify, then force change detection. UnitCount is checked against a decimal(19,6)
 * shape before it is stored. A copy constructor and a Clone override produce duplicates through
 * CopyEntity.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Data.SqlTypes;

    using Microsoft.EntityFrameworkCore.Infrastructure;

    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Templates;
    using VALNEVIK.Huxley.Utilities.Context;


    [Serializable]
    public class SaleOrderLineTemplate : SaleOrderFinancialLineTemplate, ISAPISaleOrderLineTemplate
    {
        private decimal? _UnitCount;
        private string _UnitOfMeasure;

        private void OnCreated()
        {
            this.PropertyChanged += this.OnPropertyChangedEvent;
        }
        public SaleOrderLineTemplate()
        {
            // Runs after the base constructors have set their own type and overwrites it with 5,
            // the same value as SaleOrderLineTemplate_TypeId.
            _Type = 5;
            this.OnCreated();
        }
        public SaleOrderLineTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        [global::System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
        [Mapped]
        public Decimal? UnitCount
        {
            get
            {
                return _UnitCount;
            }
            set
            {
                if (_UnitCount != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            // The converted result is discarded and only serves as a check.
                            // Precision 19 with scale 6 leaves 13 integer digits, so a 14-digit
                            // whole part such as 12345678901234 fails and is rethrown as a
                            // precision-exceeded data exception. Null skips the check.
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ENTITY_DECIMAL_PRECISION_EXCEEDED, e);
                        }
                    }
                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [global::System.ComponentModel.DataAnnotations.StringLength(5)]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("UnitOfMeasure")]
        [Mapped]
        public string UnitOfMeasure
        {
            get
            {
                return _UnitOfMeasure;
            }
            set
            {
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
        /// Runs the default constructor first, which sets type 5 and subscribes the handler, and
        /// then copies the source through CopyEntity.
        /// </summary>
        protected SaleOrderLineTemplate(SaleOrderLineTemplate source)
            : this()
        {
            this.CopyEntity(source);
        }

        public override ISAPISaleOrderLineTemplateBase Clone()
        {
            return new SaleOrderLineTemplate(this);
        }

        [NonSerialized]
        public static Int32 SaleOrderLineTemplate_TypeId = 5;

    }
}

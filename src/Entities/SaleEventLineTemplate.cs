/*
 * A template line of type 17 that adds a unit count and a unit of measure to the financial line
 * template it extends. UnitCount must fit an SQL decimal(19,6) before it is stored. Both
 * properties notify, store, notify and force change detection only when the value changes. Clone
 * builds a new instance through the copy constructor.
 */
using System;
using System.Data.SqlTypes;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleEventLineTemplate : SaleEventFinancialLineTemplate, ISaleEventLineTemplate, ISAPISaleEventLineTemplate
    {
        [NonSerialized]
        public static int SaleEventLineTemplate_TypeId = 17;

        #region Constructors

        public SaleEventLineTemplate()
        {
            _Type = 17;
        }
        public SaleEventLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion

        #region Fields

        private decimal? _UnitCount;
        private string _UnitOfMeasure;

        #endregion

        #region Mapped Properties

        [Mapped()]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
        public decimal? UnitCount
        {
            get
            {
                return _UnitCount;
            }
            set
            {
                if (_UnitCount != value)
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            // The converted result is discarded and serves only as a fit test.
                            // Precision 19 with scale 6 leaves 13 integer digits, so
                            // 1234567890123.5 passes while 12345678901234 raises, and _UnitCount
                            // keeps the value exactly as given.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (System.Exception exception)
                        {
                            // Any exception from the check is wrapped with the overflow code,
                            // keeping the original as the inner exception, and the field stays
                            // unchanged.
                            throw new HuxleyDataException(ExceptionCodes.InvalidSqlDecimalOverflow,
                                                             exception);
                        }
                    }

                    this.SendPropertyChanging();
                    this._UnitCount = value;
                    this.SendPropertyChanged("UnitCount");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The length of 5 is declared only for the mapping; the setter itself accepts longer
        /// strings.
        /// </summary>
        [Mapped()]
        [System.ComponentModel.DataAnnotations.StringLength(5)]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitOfMeasure")]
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
                    this.SendPropertyChanging();
                    this._UnitOfMeasure = value;
                    this.SendPropertyChanged("UnitOfMeasure");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region Constructors, Clone

        /// <summary>
        /// this() runs first and sets type 17, then Copy fills the fields from the source.
        /// </summary>
        protected SaleEventLineTemplate(SaleEventLineTemplate other) : this()
        {
            Copy(other);
        }

        public override ISAPISaleEventLineTemplateBase Clone()
        {
            return new SaleEventLineTemplate(this);
        }

        #endregion
    }
}

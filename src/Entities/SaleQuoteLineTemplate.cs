/*
 * Extends the financial template line for the TemplateSale discriminator with a unit count and a
 * unit of measure, using the same setter pattern of skipping unchanged values, raising both events
 * and requesting change detection.
 */
#region Using Directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.Timers;

using System.Data.SqlTypes;

using VALNEVIK.Huxley.Utilities.Context;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.Services.API.Templates;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable]
    public class SaleQuoteLineTemplate :
				SaleQuoteFinancialLineTemplate,
				ISAPISaleQuoteLineTemplate,
				ISaleQuoteLineTemplate
	{
        [NonSerialized]
        public new static Int32 SaleQuoteLineTemplate_TypeId = (int)VALNEVIK.Huxley.API.SaleQuoteLineType.TemplateSale;

        private Decimal?                _UnitCount;
        private String                  _UnitOfMeasure;

		private void OnCreated()
		{
			this.PropertyChanged += OnPropertyChangedEvent;
		}

		public SaleQuoteLineTemplate()
			: base()
		{
            // Runs after the base constructors, so this value wins; it writes _Type because the
            // Type setter rejects changes.
            _Type = (int)VALNEVIK.Huxley.API.SaleQuoteLineType.TemplateSale;
			this.OnCreated();
		}

		public SaleQuoteLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker): this()
		{
		    _LazyLoader = lazyLoader;
		    _LoadInvoker = loadInvoker;
		}

		[Mapped()]
        [Column("UnitCount")]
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
                    // Null skips the check. The conversion only tests that the number fits
                    // precision 19, scale 6, leaving 13 integer digits: 1234567890123.5 passes,
                    // 12345678901234 throws ValueExceedsMaximum; the original value is stored.
                    if (value != null)
                        {
                        try
                        {
                            var dummy = SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ValueExceedsMaximum, e);
                        }
                    }
					SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		/// <summary>
		/// StringLength(5) is metadata; the setter stores strings of any length.
		/// </summary>
		[Mapped()]
		[StringLength(5)]
        [Column("UnitOfMeasure")]
        public String UnitOfMeasure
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

        protected SaleQuoteLineTemplate(SaleQuoteLineTemplate source)
            : this()
        {			
            CopyEntity(source);
        }

        public override ISAPISaleQuoteLineTemplateBase Clone()
        {
            // Cloning a template yields a SaleQuoteLineTemplate built by the copy constructor.
            return new SaleQuoteLineTemplate(this);
        }
	}
}

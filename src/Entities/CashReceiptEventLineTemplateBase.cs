/*
 * Models a template line for cash receipt events, holding a unit count, a link to its owning
 * template with that template's id, and an amount. Before UnitCount is stored, it is checked
 * against a database decimal with precision 19 and scale 6, and a failed check surfaces as a
 * HuxleyDataException. Setting BusinessEventTemplate moves the line between the templates'
 * BusinessEventLineTemplate collections and copies the template's RealId into
 * BusinessEventTemplateId. Explicit interface members route the amount and account id of several
 * interfaces onto the same properties, and the amount wrapper is rebuilt after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// CashReceiptEventLineTemplateBase entity type
    /// </summary>
    [Serializable]
    public partial class CashReceiptEventLineTemplateBase : BusinessEventLineTemplate,
        ISAPICashReceiptEventLineTemplateBase,
        ICashReceiptEventLineTemplateBase,
        IFinanceTaxCodeLine
    { 
        #region Fields
        /// <summary>
        /// Null is allowed, and the setter skips the precision check for it.
        /// </summary>
        private decimal? _UnitCount;
		private int? _BusinessEventTemplateId;

		private CashReceiptEventTemplate _BusinessEventTemplate;

        /// <summary>
        /// Wrapper over Amount, built on first use. It is not serialized, so OnDeserialized
        /// rebuilds it.
        /// </summary>
        [NonSerialized] private IMutableAmount _amount;
        #endregion



        /// <summary>
        /// Includes 3, which this class's constructor sets, and 6, which
        /// CashReceiptEventLineTemplate sets.
        /// </summary>
        [NonSerialized] public static IEnumerable<int> CashReceiptEventLineTemplateBase_TypeIds = new List<int>
        { 3, 5, 6 };

        /// <summary>
        /// Initializes a new instance of the <see cref="CashReceiptEventLineTemplateBase" /> class.
        /// </summary>
		public CashReceiptEventLineTemplateBase()
            : base()
        {
            _BusinessEventTemplate = null;
 			// Default type code. CashReceiptEventLineTemplate overwrites it with 6 in its own
 			// constructor, which runs after this one. Unlike CashReceiptEventLineBase, this
 			// constructor sets no zero amount.
 			_Type = 3;

        }

        /// <summary>
        /// Constructor for Entity Framework Core lazy loading. It chains to this(), so the type
        /// code is set before the loader and the load invoker are stored.
        /// </summary>
        public CashReceiptEventLineTemplateBase(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }


		// ReSharper disable AnnotationNotChainable
        /// <summary>
        /// UnitCount property
        /// </summary>
		[Mapped]
		[Column("UnitCount")]
		public decimal? UnitCount
        {
            get { return _UnitCount; }
            set
            {
                if (_UnitCount != value)
                {
                    if (value.HasValue)
                    {
                        // The converted SqlDecimal is discarded: the call serves only as a check,
                        // and the field receives the value passed in. A value with more than 13
                        // digits before the decimal point, such as 10000000000000m, makes the
                        // conversion throw.
                        try
                        {
                            // rounding and overflow validation as per the database scale
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            // Any exception from the check is wrapped with the ARC_VALIDATE code.
                            // The field then stays unchanged and no change event is raised.
                            throw new HuxleyDataException(ExceptionCodes.ARC_VALIDATE,ex);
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
        /// BusinessEventTemplateId property
        /// </summary>
		[Mapped]
		[Column("BusinessEventTemplateId")]
		public int? BusinessEventTemplateId
        {
            get { return _BusinessEventTemplateId; }
            set
            {
                // Equal values return early, so no change events fire.
                if (_BusinessEventTemplateId != value)
                {
                    SendPropertyChanging();
                    _BusinessEventTemplateId = value;
                    SendPropertyChanged("BusinessEventTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// BusinessEventTemplate property
        /// </summary>
		[Mapped]
		public CashReceiptEventTemplate BusinessEventTemplate
        {
            get
            {
                // When a lazy loader is present, it loads the template on first access, and the
                // load invoker then receives the loaded template.
                _LazyLoader?.Load(this, "BusinessEventTemplate");
                _LoadInvoker?.Invoke(_BusinessEventTemplate);
                return _BusinessEventTemplate;
            }
            set
            {
                var old_businesseventtemplate = _BusinessEventTemplate;
                if (old_businesseventtemplate != value)
                {
                    SendPropertyChanging();
                    if (old_businesseventtemplate != null)
                    {
                        // The field is cleared before the old template's collection removes this
                        // line, so during that removal the line no longer points at the old
                        // template.
                        _BusinessEventTemplate = null;
                        old_businesseventtemplate.BusinessEventLineTemplate.Remove(this);
                    }
                    _BusinessEventTemplate = value;
                    if (value != null)
                    {
                        value.BusinessEventLineTemplate.Add(this);
                        // Only the id field is set, so BusinessEventTemplateId raises no change
                        // event of its own. The BusinessEventTemplate notification below covers
                        // both changes.
                        _BusinessEventTemplateId =  ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching from a template clears the id too.
                        _BusinessEventTemplateId = null;
                    }
                    SendPropertyChanged("BusinessEventTemplate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        // ReSharper restore AnnotationNotChainable

        protected CashReceiptEventLineTemplateBase(CashReceiptEventLineTemplateBase other)
            : this()
        {
            // this() sets the default type code first, and Copy then takes values from the source.
            Copy(other);
        }

        /// <summary>
        /// Clones the template line; the derived line templates override it to keep their own type.
        /// </summary>
        public virtual ISAPICashReceiptEventLineTemplateBase Clone()
        {
            // Builds a plain CashReceiptEventLineTemplateBase. CashReceiptEventLineTemplate
            // overrides this method to return its own type.
            return new CashReceiptEventLineTemplateBase(this);
        }

        #region ICashReceiptEventLineBase Members

        /// <summary>
        /// Maps the interface's account id onto the class's AccountId. IFinanceLine.AccountId below
        /// forwards to this member.
        /// </summary>
        int? ICashReceiptEventLineTemplateBase.AccountId
        {
            get { return AccountId; }
            set { AccountId = value; }
        }

        IMutableAmount ICashReceiptEventLineTemplateBase.Amount
        {
            get
            {
                // Built once and then reused, so every caller shares one wrapper.
                if (_amount == null) { InitializeAmount(); }
                return _amount;
            }
        }

        private void InitializeAmount()
        {
            // The wrapper reads Amount.Value and writes Amount through these delegates. Reading it
            // while Amount is null throws, as Nullable.Value does.
            _amount = new MutableAmount(
                () => Amount.Value,
                _v => Amount = _v);
        }

        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // No tax facet exists on a template line, so the amount wrapper is the only thing to
            // rebuild.
            InitializeAmount();
        }

        #endregion

        #region IAmountLine Members

        /// <summary>
        /// Returns the same wrapper as ICashReceiptEventLineTemplateBase.Amount.
        /// </summary>
        IMutableAmount IAmountsLine.Amount => ((ICashReceiptEventLineTemplateBase)this).Amount;

        #endregion

        #region IFinanceLine

        int? IFinanceLine.AccountId
        {
            get { return ((ICashReceiptEventLineTemplateBase) this).AccountId; }
            set { ((ICashReceiptEventLineTemplateBase) this).AccountId = value; }
        }

        #endregion
    }
}

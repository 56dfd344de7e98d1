/*
 * Extends the payroll category base with an optional account reference and a payslip name, using
 * the same pattern of notify and then detect changes in its setters. The constructors set defaults
 * directly on fields, and the lazy loader and invoker used by the Account getter come from the
 * base class. Assigning Account also rewrites AccountId. CreateFromDynamic fills a new instance
 * from a dynamic source by letting the base copy its part first and then writing the three fields
 * declared here.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.Utilities.Context;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// There are no comments for VALNEVIK.Huxley.BusinessLayer.Entities.PayrollCategory in the schema.
    /// </summary>
    [Serializable()]
    public class PayrollCategory : PayrollCategoryBase, ISAPIPayrollCategory, IPayrollCategory
    {
        /// <summary>
        /// Nullable foreign key, where null means no account; the Account setter writes null here,
        /// not 0, when the account is cleared.
        /// </summary>
        private int? _AccountId;
        private string _PayslipName;

        #region Extensibility Method Definitions
        private void OnCreated()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
        }
        #endregion

        /// <summary>
        /// The loaded account object is not serialized; only AccountId travels with the instance.
        /// </summary>
        [NonSerialized]
        private Account _Account;

        /// <summary>
        /// Creates a new instance of the PayrollCategory class.
        /// </summary>
        public PayrollCategory() : base()
        {
            // Defaults go straight to fields, including 13 for the inherited type field, so
            // construction raises no change notifications.
            this._Account = default(Account);
            this._Type = 13;
            this.OnCreated();
        }

        /// <summary>
        /// Creates a new instance of the PayrollCategory class.
        /// </summary>
        /// <param name="lazyLoader">The instance of <see cref="Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader"/> to handle lazy loading of referenced entities.</param>
        /// <param name="loadInvoker">The instance of <see cref="ILoadInvoker"/> to handle explicit invocation of referenced entities.</param>
        public PayrollCategory(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // The loader and invoker fields are inherited; this() runs first, so the defaults and
            // the handler are in place before these are stored.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        #region Scalar Properties
        /// <summary>
        /// There are no comments for AccountId in the schema.
        /// </summary>
        [MappedAttribute()]
        [Column("AccountId")]
        public int? AccountId
        {
            get { return this._AccountId; }
            set
            {
                // Comparison uses lifted nullable equality: null to null counts as unchanged,
                // while null to 5 or 5 to null is a change.
                if (this._AccountId != value)
                {
                    SendPropertyChanging();
                    this._AccountId = value;
                    SendPropertyChanged("AccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for PayslipName in the schema.
        /// </summary>
        [MappedAttribute()]
        [StringLength(255)]
        [Column("PayslipName")]
        public string PayslipName
        {
            get { return this._PayslipName; }
            set
            {
                // Strings compare by value, so assigning an equal string raises no events.
                if (this._PayslipName != value)
                {
                    SendPropertyChanging();
                    this._PayslipName = value;
                    SendPropertyChanged("PayslipName");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Hides the base member of the same name with a fixed list of type ids, which includes 13,
        /// the type the constructor assigns.
        /// </summary>
        [NonSerialized]
        public new static IEnumerable<int> PayrollCategory_TypeIds = new List<int>() { 2, 3, 4, 5, 7, 8, 9, 10, 13, 14, 15 };
        #endregion

        #region Navigation Properties

        [MappedAttribute()]
        private Account Account
        {
            get
            {
                if (this._LazyLoader != null)
                    this._LazyLoader.Load(this, "Account");

                // The null-conditional call skips the invoker when it is absent, after the lazy
                // loader has had a chance to fill the field.
                this._LoadInvoker?.Invoke(this._Account);

                return this._Account;
            }
            set
            {
                if (this._Account != value)
                {
                    SendPropertyChanging();
                    this._Account = value;
                    SendPropertyChanged(nameof(Account));
                    // Syncs the foreign key without a separate AccountId event: an account whose
                    // RealId is 12 sets AccountId to 12, and null clears it to null.
                    this._AccountId = value != null
                        ? ((IEntityServices)value).RealId : default(int?);
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        /// <summary>
        /// Initialize a new <see cref="PayrollCategory"/> object.
        /// </summary>
        protected PayrollCategory(PayrollCategory source) : this()
        {
            // Runs this() for the defaults and then Copy, which delegates entirely to the base
            // copy.
            Copy(source);
        }

        [SuppressMessage("SecuritySecurityCodeScan", "SecurityCodeScan.VS2000.Rules.DeserializeBinaryFormatterByCompanyCode:Deserialize insecurely with BinaryFormatter", Justification = "<Pending>")]
        protected void Copy(PayrollCategory other) => base.Copy(other);

        [SuppressMessage("SecuritySecurityCodeScan", "SecurityCodeScan.VS2000.Rules.DeserializeBinaryFormatterByCompanyCode:Deserialize insecurely with BinaryFormatter", Justification = "<Pending>")]
        protected static void CreateFromDynamic(
          PayrollCategory newcategory,
          dynamic category)
        {
            // The base fills its part first; the three fields below are then written directly, so
            // no events fire and these values replace anything the base set in them.
            PayrollCategoryBase.CreateFromDynamic(newcategory, category);
            // These casts bind at run time: a null RecordID cannot become int and throws, while a
            // null AccountId or PayslipName is stored as null.
            newcategory._RecordID = (int)category.RecordID;
            newcategory._AccountId = (int?)category.AccountId;
            newcategory._PayslipName = (string)category.PayslipName;
        }
    }
}

/*
 * Holds one stored set of GST return options: the last reporting date, a 13-period flag, the
 * reporting frequency and basis as raw ints, and two optional adjustment-account ids. Mapped
 * setters ignore unchanged values. Otherwise they raise PropertyChanging, store the value, raise
 * PropertyChanged and request change detection. Two private account navigations keep the id fields
 * in step when they are assigned. Explicit INZGSTReturnOptions members present the two ints as
 * enums. Equals compares only the option values, and Clone copies through a protected copy
 * constructor. A group of private helpers resolves a property's mapped name through MapPropertyTo
 * and MapPropertyFrom attributes, storing each answer through the property-mapping cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Reflection;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// There are no comments for Huxley.BusinessLayer.Apps.NZGSTReturnOptions in the schema.
    /// </summary>
    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("NZGSTReturnOptions")]
    public partial class NZGSTReturnOptions : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPINZGSTReturnOptions, VALNEVIK.Huxley.API.Core.INZGSTReturnOptions
    {
        /// <summary>
        /// The event fields are NonSerialized, so subscribers are not carried along when the entity
        /// is serialized.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private int _RecordID;
        private byte[] _ChangeCtr;
        private System.DateTime _LastReportingDate;
        private bool _Is13PeriodIncluded;
        private int _ReportingFrequency;
        private int _ReportingBasis;
        private System.Nullable<int> _GSTOutputTaxAdjustmentAccountId;
        private System.Nullable<int> _GSTInputTaxAdjustmentAccountId;
        /// <summary>
        /// Unlike the id fields, both account navigations are NonSerialized, so a serialized copy
        /// keeps the ids but not the Account objects.
        /// </summary>
        [System.NonSerialized]
        private VALNEVIK.Huxley.BusinessLayer.Entities.Account _Account;
        [System.NonSerialized]
        private VALNEVIK.Huxley.BusinessLayer.Entities.Account _GSTOutputTaxAdjustmentAccount;
        /// <summary>
        /// The service references are not serialized; a deserialized instance has none until
        /// SetServices runs.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #region OnCreated

        /// <summary>
        /// All three constructors reach this through the parameterless one, so every instance
        /// forwards its own PropertyChanged notifications to OnPropertyChangedEvent.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        #endregion

        private readonly Dictionary<string, string> _mappedPropertyNames = new Dictionary<string, string>();

        public NZGSTReturnOptions()
        {
            _Account = null;
            _GSTOutputTaxAdjustmentAccount = null;

            OnCreated();
        }

        /// <summary>
        /// The change-detection service is not taken here and stays null until SetServices supplies
        /// it.
        /// </summary>
        public NZGSTReturnOptions(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// this() runs first, so the clone is subscribed to its own PropertyChanged before
        /// CopyEntity fills it from the source.
        /// </summary>
        protected NZGSTReturnOptions(NZGSTReturnOptions source)
            : this()
        {
            CopyEntity(source);
        }

        /// <summary>
        /// The copy is built through the protected copy constructor, so what it holds is whatever
        /// CopyEntity transfers.
        /// </summary>
        public VALNEVIK.Huxley.Services.API.Entities.ISAPINZGSTReturnOptions Clone()
        {
            return new NZGSTReturnOptions(this);
        }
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
                // Equal values return early, so no events fire and no change detection runs.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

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
                // For byte arrays this compares references, so a new array with equal contents
                // still counts as a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("LastReportingDate", TypeName = "datetime")]
        public System.DateTime LastReportingDate
        {
            get
            {
                return _LastReportingDate;
            }
            set
            {
                if (_LastReportingDate != value)
                {
                    // Dates outside the SQL datetime range throw before any event is raised,
                    // leaving the old date in place.
                    if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                    {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.InvalidDateId, "Invalid Date", new object[] {value});
                    }
                    SendPropertyChanging();
                    _LastReportingDate = value;
                    SendPropertyChanged("LastReportingDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("Is13PeriodIncluded")]
        public bool Is13PeriodIncluded
        {
            get
            {
                return _Is13PeriodIncluded;
            }
            set
            {
                if (_Is13PeriodIncluded != value)
                {
                    SendPropertyChanging();
                    _Is13PeriodIncluded = value;
                    SendPropertyChanged("Is13PeriodIncluded");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Huxley.BusinessLayer.Apps.NZGSTReturnOptions.ReportingFrequency in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("ReportingFrequency")]
        public int ReportingFrequency
        {
            get
            {
                return _ReportingFrequency;
            }
            set
            {
                // No range check is applied; any int is stored, and the enum view below converts
                // it on read.
                if (_ReportingFrequency != value)
                {
                    SendPropertyChanging();
                    _ReportingFrequency = value;
                    SendPropertyChanged("ReportingFrequency");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Huxley.BusinessLayer.Apps.NZGSTReturnOptions.ReportingBasis in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("ReportingBasis")]
        public int ReportingBasis
        {
            get
            {
                return _ReportingBasis;
            }
            set
            {
                if (_ReportingBasis != value)
                {
                    SendPropertyChanging();
                    _ReportingBasis = value;
                    SendPropertyChanged("ReportingBasis");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Huxley.BusinessLayer.Apps.NZGSTReturnOptions.GSTOutputTaxAdjustmentAccountId in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("GSTOutputTaxAdjustmentAccountId")]
        public System.Nullable<int> GSTOutputTaxAdjustmentAccountId
        {
            get
            {
                return _GSTOutputTaxAdjustmentAccountId;
            }
            set
            {
                // Nullable comparison treats null-to-value and value-to-null as changes, while
                // null-to-null returns early.
                if (_GSTOutputTaxAdjustmentAccountId != value)
                {
                    SendPropertyChanging();
                    _GSTOutputTaxAdjustmentAccountId = value;
                    SendPropertyChanged("GSTOutputTaxAdjustmentAccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Huxley.BusinessLayer.Apps.NZGSTReturnOptions.GSTInputTaxAdjustmentAccountId in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("GSTInputTaxAdjustmentAccountId")]
        public System.Nullable<int> GSTInputTaxAdjustmentAccountId
        {
            get
            {
                return _GSTInputTaxAdjustmentAccountId;
            }
            set
            {
                if (_GSTInputTaxAdjustmentAccountId != value)
                {
                    SendPropertyChanging();
                    _GSTInputTaxAdjustmentAccountId = value;
                    SendPropertyChanged("GSTInputTaxAdjustmentAccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Despite its name, this navigation drives GSTInputTaxAdjustmentAccountId. Being private,
        /// it is not part of the public surface.
        /// </summary>
        [MappedAttribute]
        private VALNEVIK.Huxley.BusinessLayer.Entities.Account Account
        {
            get
            {
                // The loader may fill _Account before the invoker receives it; without services,
                // the field is returned unchanged.
                _LazyLoader?.Load(this, "Account");
                _LoadInvoker?.Invoke(_Account);
                return _Account;
            }
            set
            {
                if (_Account != value)
                {
                    SendPropertyChanging();
                    _Account = value;
                    // PropertyChanged("Account") fires before the id field is updated, so handlers
                    // running at that moment still see the old input account id.
                    SendPropertyChanged("Account");
                    if (value != null)
                    {
                        // The id is written to the field directly, so no
                        // GSTInputTaxAdjustmentAccountId event fires. An account whose RealId is
                        // 42 stores 42.
                        _GSTInputTaxAdjustmentAccountId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        // Clearing the navigation clears the id to null, not 0.
                        _GSTInputTaxAdjustmentAccountId = default(int?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        private VALNEVIK.Huxley.BusinessLayer.Entities.Account GSTOutputTaxAdjustmentAccount
        {
            get
            {
                _LazyLoader?.Load(this, "GSTOutputTaxAdjustmentAccount");
                _LoadInvoker?.Invoke(_GSTOutputTaxAdjustmentAccount);
                return _GSTOutputTaxAdjustmentAccount;
            }
            set
            {
                if (_GSTOutputTaxAdjustmentAccount != value)
                {
                    SendPropertyChanging();
                    // As with Account, the event fires before the output id is updated, and the id
                    // write bypasses its own setter and events.
                    _GSTOutputTaxAdjustmentAccount = value;
                    SendPropertyChanged("GSTOutputTaxAdjustmentAccount");
                    if (value != null)
                    {
                        _GSTOutputTaxAdjustmentAccountId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        _GSTOutputTaxAdjustmentAccountId = default(int?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// A single static args object with an empty property name is shared by every
        /// PropertyChanging notification.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region IEntityServices

        /// <summary>
        /// A factory is invoked only for a service that is still null, so constructor-supplied
        /// services survive this call.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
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
        /// Once cleared, navigation getters stop loading and setters stop requesting change
        /// detection, but events still fire.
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
        /// Writes the key field directly, with no events or change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }

        /// <summary>
        /// The account navigation setters read this key from the assigned Account to fill the id
        /// fields.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }
        #endregion

        public override int Id { get { return RecordID; } }

        /// <summary>
        /// Gets the DB property name mapping for the passed in property name.
        /// </summary>
        /// <param name="name">The name of a property on the domain object.</param>
        /// <returns>The passed in name or it's DB mapping.</returns>
        private string GetMappedPropertyName(string name)
        {
            // The cache is checked first, so a name resolved once never reaches the reflection
            // helpers again. An empty cached string counts as a miss.
            var cache = GetPropertyMapping(name);
            if (!string.IsNullOrEmpty(cache))
            {
                return cache;
            }

            // When neither attribute lookup finds a mapping, the name maps to itself.
            var result = GetMappedNameFromAttribute(name);
            if (string.IsNullOrEmpty(result))
            {
                result = name;
            }

            // The result is stored even when it equals the input name, so a name with no attribute
            // is also looked up only once.
            AddPropertyMapping(name, result);

            return result;
        }

        /// <summary>
        /// Given the passed in name, get the attribute mapping.
        /// </summary>
        /// <param name="name">The passed in name.</param>
        /// <returns>The mapped name.</returns>
        private string GetMappedNameFromAttribute(string name)
        {
            // MapPropertyTo on the named property takes precedence; MapPropertyFrom is consulted
            // only when it is absent.
            var mapped = GetMapPropertyToAttribute(name);
            if (!string.IsNullOrEmpty(mapped))
            {
                return mapped;
            }

            // Don't need the exception here as if the name needs to be mapped and doesn't exist it will throw the correct exception.
            mapped = GetMapPropertyFromAttribute(name);
            return mapped;
        }

        /// <summary>
        /// Gets the mapped name from the <see cref="MapPropertyToAttribute"/>.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <returns>The mapped name.</returns>
        private string GetMapPropertyToAttribute(string name)
        {
            // Type.GetProperty(string) searches public properties only. A private property such as
            // Account, or an unknown name, therefore throws here, though only when the name was
            // not already cached.
            var propertyInfo = GetType().GetProperty(name);
            if (propertyInfo == null)
            {
                throw new HuxleyApplicationException(ExceptionCodes.NullReferenceException, "Property doesn't exist.", new object[] {name});
            }

            // Matching uses exact type equality, so a subclass of MapPropertyToAttribute is not
            // recognised; only the first match is used.
            var mapPropertyTo = propertyInfo.GetCustomAttributes(false).Where(a => a.GetType() == typeof(MapPropertyToAttribute)).Select(a => a as MapPropertyToAttribute).FirstOrDefault();
            if (mapPropertyTo == null)
            {
                return null;
            }

            return mapPropertyTo.PropertyName;
        }

        /// <summary>
        /// Gets the mapped name from Property Attributes.
        /// </summary>
        /// <param name="name">The name to find.</param>
        /// <returns>The mapped name.</returns>
        private string GetMapPropertyFromAttribute(string name)
        {
            // This is the reverse lookup: it finds the first property whose MapPropertyFrom
            // attribute names the given name and returns that property's own name.
            var property = GetType().GetAllProperties().Where(p => p.GetCustomAttributes(false).Where(a => a.GetType() == typeof(MapPropertyFromAttribute) && (a as MapPropertyFromAttribute).PropertyName == name).Any()).FirstOrDefault();
            if (property == null)
            {
                return null;
            }

            return GetPropertyShortName(property.Name);
        }

        /// <summary>
        /// Gets the property shortname from the full path (e.g Color.SystemColor => SystemColor).
        /// </summary>
        /// <param name="propertyName">The fullname of the property.</param>
        /// <returns>The short name.</returns>
        private static string GetPropertyShortName(string propertyName)
        {
            // For example, "Color.SystemColor" has its last dot at index 5, so Remove(0, 6) leaves
            // "SystemColor". A name with no dot, or one whose only dot is at index 0, is returned
            // unchanged.
            var index = propertyName.LastIndexOf(".");
            return index > 0 ? propertyName.Remove(0, index + 1) : propertyName;
        }

        public bool Equals(VALNEVIK.Huxley.API.Core.IDomainObject other)
        {
            // Null, or any object that does not implement INZGSTReturnOptions, compares unequal.
            if (other != null && other is VALNEVIK.Huxley.API.Core.INZGSTReturnOptions)
            {
                var otherNzgstReturnOptions = (VALNEVIK.Huxley.API.Core.INZGSTReturnOptions)other;

                // Only the six option values are compared. RecordID and ChangeCtr are ignored, so
                // two different rows holding the same settings are equal. Basis and frequency are
                // compared through the enum views because the other side exposes only those.
                return otherNzgstReturnOptions.GSTInputTaxAdjustmentAccountId == GSTInputTaxAdjustmentAccountId
                       && otherNzgstReturnOptions.GSTOutputTaxAdjustmentAccountId == this.GSTOutputTaxAdjustmentAccountId
                       && otherNzgstReturnOptions.Is13PeriodIncluded == Is13PeriodIncluded
                       && otherNzgstReturnOptions.LastReportingDate == LastReportingDate
                       && otherNzgstReturnOptions.ReportingBasis == ((INZGSTReturnOptions)this).ReportingBasis
                       && otherNzgstReturnOptions.ReportingFrequency == ((INZGSTReturnOptions)this).ReportingFrequency;
            }

            return false;
        }

        VALNEVIK.Huxley.Services.API.Entities.ISAPINZGSTReturnOptions VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.Entities.ISAPINZGSTReturnOptions>.Clone()
        {
            // The interface call delegates to the public Clone, so both paths produce the same
            // copy.
            return Clone();
        }

        NZGSTReportingPeriod VALNEVIK.Huxley.API.Core.INZGSTReturnOptions.ReportingFrequency
        {
            get
            {
                // Enum.ToObject does not validate, so a stored int with no named member, say 99,
                // comes back as an unnamed NZGSTReportingPeriod value rather than throwing.
                return (NZGSTReportingPeriod)Enum.ToObject(typeof(NZGSTReportingPeriod), ReportingFrequency);
            }

            set
            {
                // Setting through the enum view goes through the int setter, so change events and
                // change detection still run.
                ReportingFrequency = (int)value;
            }
        }

        NZGSTAccountingBasis VALNEVIK.Huxley.API.Core.INZGSTReturnOptions.ReportingBasis
        {
            get
            {
                return (NZGSTAccountingBasis)Enum.ToObject(typeof(NZGSTAccountingBasis), ReportingBasis);
            }

            set
            {
                ReportingBasis = (int)value;
            }
        }
    }
}

/*
 * Holds one row of BAS link settings (GST and PAYG rates, instalment amounts, flags and
 * short-coded choices) as an Entity Framework Core entity mapped to the BaslinkOptions table.
 * Every column setter ignores an unchanged value; otherwise it raises PropertyChanging, stores the
 * value, raises PropertyChanged and then calls the forced change-detection hook. The three
 * services arrive through the constructor or SetServices and are dropped by ClearServices.
 * Explicit interface properties expose the short columns as enums, and a custom Equals compares
 * settings values rather than keys. Private helpers resolve property names through mapping
 * attributes and pass the results to the mapping store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'BaslinkOptions'.<br/><br/>
	/// </summary>
	[Serializable, System.ComponentModel.DataAnnotations.Schema.Table("BaslinkOptions")]
	public partial class BaslinkOptions : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIBASLinkOptions
	{
		#region Private members for properties

		/// <summary>
		/// Shared by every instance and every setter: PropertyChanging is always raised with an
		/// empty property name, so a listener learns only that some property of this entity is
		/// about to change, not which one.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Backing store for the primary key; RealId and ResetEntityId read and write it directly,
		/// bypassing the RecordID setter and its notifications.
		/// </summary>
		int _RecordID;
		/// <summary>
		/// Row-version bytes used as the Timestamp column; the setter compares array references, so
		/// a new array with the same bytes still counts as a change.
		/// </summary>
		byte[] _ChangeCtr;
		double _GSTFreeSalesRate;
		double _GSTFreePurchasesRate;
		decimal _GSTInstalmentAmount;
		decimal _PAYGInstalmentAmount;
		double _PAYGInstalmentRate;
		decimal _FBTInstalmentAmount;
		bool _ShowWarningDialogBox;
		bool _IsSimplifiedAccMethod;
		bool _Is13PeriodUsed;
		bool _HasFBTObligations;
		bool _IsClaimFuelTaxCredits;
		/// <summary>
		/// The short fields from here on hold enum codes; the explicit IBASLinkOptions properties
		/// further down convert them to and from the enum types, while the columns keep the raw
		/// numbers.
		/// </summary>
		short _GSTOption;
		short _GSTCalcMethod;
		short _GSTAccountingBasis;
		short _GSTReportingFreq;
		short _PAYGWithholdingFreq;
		short _PAYGInstallmentRepFreq;
		short _PAYGInstalmentAcctBasis;
		short _PAYGInstalmentOption;
		short _ReportingFY;
		short _ReportingPeriod;
		/// <summary>
		/// The services are marked NonSerialized, so a serialized copy carries none of them and
		/// needs SetServices before lazy loading or forced change detection can work again.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		/// <summary>
		/// While this stays null, IEntityServices.ForceDetectChanges does nothing, so setters still
		/// raise their events but the final detection step is skipped.
		/// </summary>
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion

		#region Partial method signatures

		/// <summary>
		/// Runs from both constructors, because the two-argument one chains to the parameterless
		/// one, so the OnPropertyChangedEvent handler is subscribed once per instance and sees
		/// every PropertyChanged raised by the setters.
		/// </summary>
		private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
        }

        #endregion

        #region Private props

        private readonly Dictionary<string, string> _mappedPropertyNames = new Dictionary<string, string>();

        #endregion

        #region Instantiate BaslinkOptions Object

		/// <summary>
		/// Create a new 'BaslinkOptions' instance
		/// </summary>
		public BaslinkOptions()
		{
			OnCreated();
		}


		/// <summary>
		/// Create a new 'BaslinkOptions' instance
		/// </summary>
		public BaslinkOptions(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			// Only two services are supplied here; _ForceDetectChanges stays null until
			// SetServices fills it, and SetServices will not replace these two because it only
			// fills slots that are still null.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}


		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the RecordID property, whose PropertyCharacteristic is 'PrimaryKey'.
		/// </summary>
		[MappedAttribute, Key, System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// Same pattern in every column setter: an equal value returns at once with no
				// events and no detection; otherwise PropertyChanging fires while the old value is
				// still in place, the field is assigned, PropertyChanged names the property, and
				// the forced detection hook runs last, after listeners have seen the new value.
				if(_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					// Changing the key through this setter raises notifications; ResetEntityId, by
					// contrast, zeroes the field silently.
					SendPropertyChanged("RecordID");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the ChangeCtr property.
		/// </summary>
		[MappedAttribute, Timestamp, System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Reference comparison on byte[]: two distinct arrays with equal bytes are treated
				// as different, so the events fire, while the same array instance edited in place
				// is treated as unchanged.
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the GSTFreeSalesRate property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("GSTFreeSalesRate")]
		public double GSTFreeSalesRate
		{
			get
			{
				return _GSTFreeSalesRate;
			}
			set
			{
				// Doubles are compared exactly with no tolerance, so a recomputed rate that
				// differs only in its last bits still raises events and detection.
				if(_GSTFreeSalesRate != value)
				{
					SendPropertyChanging();
					_GSTFreeSalesRate = value;
					SendPropertyChanged("GSTFreeSalesRate");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the GSTFreePurchasesRate property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("GSTFreePurchasesRate")]
		public double GSTFreePurchasesRate
		{
			get
			{
				return _GSTFreePurchasesRate;
			}
			set
			{
				if(_GSTFreePurchasesRate != value)
				{
					SendPropertyChanging();
					_GSTFreePurchasesRate = value;
					SendPropertyChanged("GSTFreePurchasesRate");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the GSTInstalmentAmount property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("GSTInstalmentAmount")]
		public decimal GSTInstalmentAmount
		{
			get
			{
				return _GSTInstalmentAmount;
			}
			set
			{
				if (_GSTInstalmentAmount != value)
				{
					// Check for Numeric Precision Scale and raise a typed exception if violated.
					try
					{
						// Only a range check: the converted SqlDecimal is discarded and the
						// original decimal is stored. Precision 19 with scale 6 leaves 13 digits
						// before the point, so 9,999,999,999,999.5 passes while 10,000,000,000,000
						// needs 20 digits and fails.
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch(Exception ex)
					{
						// Raise Typed Exception
						throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.HL_ORMDAL_FIELD_SCALE_VALIDATION_ERROR, ex);
					}
					// Reached only after the range check passed; when the check fails, the throw
					// above leaves the field, the events and the detection hook untouched, and the
					// caller receives HuxleyDataException with the original error inside.
					SendPropertyChanging();
					_GSTInstalmentAmount = value;
					SendPropertyChanged("GSTInstalmentAmount");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the PAYGInstalmentAmount property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("PAYGInstalmentAmount")]
		public decimal PAYGInstalmentAmount
		{
			get
			{
				return _PAYGInstalmentAmount;
			}
			set
			{
				if (_PAYGInstalmentAmount != value)
				{
					// Check for Numeric Precision Scale and raise a typed exception if violated.
					try
					{
						// Same 19-digit, 6-decimal range check as GSTInstalmentAmount; for example
						// 12,345,678,901,234 has 14 integer digits and is rejected with
						// HuxleyDataException.
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch(Exception ex)
					{
						// Raise Typed Exception
						throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.HL_ORMDAL_FIELD_SCALE_VALIDATION_ERROR, ex);
					}
					SendPropertyChanging();
					_PAYGInstalmentAmount = value;
					SendPropertyChanged("PAYGInstalmentAmount");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the PAYGInstalmentRate property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("PAYGInstalmentRate")]
		public double PAYGInstalmentRate
		{
			get
			{
				return _PAYGInstalmentRate;
			}
			set
			{
				// Unlike the decimal amounts, the rates get no range check before they are stored.
				if(_PAYGInstalmentRate != value)
				{
					SendPropertyChanging();
					_PAYGInstalmentRate = value;
					SendPropertyChanged("PAYGInstalmentRate");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the FBTInstalmentAmount property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("FBTInstalmentAmount")]
		public decimal FBTInstalmentAmount
		{
			get
			{
				return _FBTInstalmentAmount;
			}
			set
			{
				if (_FBTInstalmentAmount != value)
				{
					// Check for Numeric Precision Scale and raise a typed exception if violated.
					try
					{
						// Same range check and exception wrapping as the other two instalment
						// amounts, applied before any event is raised.
						SqlDecimal.ConvertToPrecScale(value, 19, 6);
					}
					catch(Exception ex)
					{
						// Raise Typed Exception
						throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.HL_ORMDAL_FIELD_SCALE_VALIDATION_ERROR, ex);
					}
					SendPropertyChanging();
					_FBTInstalmentAmount = value;
					SendPropertyChanged("FBTInstalmentAmount");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the ShowWarningDialogBox property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("ShowWarningDialogBox")]
		public bool ShowWarningDialogBox
		{
			get
			{
				return _ShowWarningDialogBox;
			}
			set
			{
				// The bool flags follow the plain pattern; ShowWarningDialogBox is persisted but
				// left out of the custom Equals below.
				if(_ShowWarningDialogBox != value)
				{
					SendPropertyChanging();
					_ShowWarningDialogBox = value;
					SendPropertyChanged("ShowWarningDialogBox");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the IsSimplifiedAccMethod property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("IsSimplifiedAccMethod")]
		public bool IsSimplifiedAccMethod
		{
			get
			{
				return _IsSimplifiedAccMethod;
			}
			set
			{
				if(_IsSimplifiedAccMethod != value)
				{
					SendPropertyChanging();
					_IsSimplifiedAccMethod = value;
					SendPropertyChanged("IsSimplifiedAccMethod");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the Is13PeriodUsed property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("Is13PeriodUsed")]
		public bool Is13PeriodUsed
		{
			get
			{
				return _Is13PeriodUsed;
			}
			set
			{
				if(_Is13PeriodUsed != value)
				{
					SendPropertyChanging();
					_Is13PeriodUsed = value;
					SendPropertyChanged("Is13PeriodUsed");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the HasFBTObligations property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("HasFBTObligations")]
		public bool HasFBTObligations
		{
			get
			{
				return _HasFBTObligations;
			}
			set
			{
				if(_HasFBTObligations != value)
				{
					SendPropertyChanging();
					_HasFBTObligations = value;
					SendPropertyChanged("HasFBTObligations");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the IsClaimFuelTaxCredits property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("IsClaimFuelTaxCredits")]
		public bool IsClaimFuelTaxCredits
		{
			get
			{
				return _IsClaimFuelTaxCredits;
			}
			set
			{
				if(_IsClaimFuelTaxCredits != value)
				{
					SendPropertyChanging();
					_IsClaimFuelTaxCredits = value;
					SendPropertyChanged("IsClaimFuelTaxCredits");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the GSTOption property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("GSTOption")]
		public short GSTOption
		{
			get
			{
				return _GSTOption;
			}
			set
			{
				// Any short is accepted; nothing checks that it matches a BASGSTOption member, and
				// the enum view will simply carry the unmatched number.
				if(_GSTOption != value)
				{
					SendPropertyChanging();
					_GSTOption = value;
					SendPropertyChanged("GSTOption");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the GSTCalcMethod property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("GSTCalcMethod")]
		public short GSTCalcMethod
		{
			get
			{
				return _GSTCalcMethod;
			}
			set
			{
				if(_GSTCalcMethod != value)
				{
					SendPropertyChanging();
					_GSTCalcMethod = value;
					SendPropertyChanged("GSTCalcMethod");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the GSTAccountingBasis property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("GSTAccountingBasis")]
		public short GSTAccountingBasis
		{
			get
			{
				return _GSTAccountingBasis;
			}
			set
			{
				if(_GSTAccountingBasis != value)
				{
					SendPropertyChanging();
					_GSTAccountingBasis = value;
					SendPropertyChanged("GSTAccountingBasis");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the GSTReportingFreq property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("GSTReportingFreq")]
		public short GSTReportingFreq
		{
			get
			{
				return _GSTReportingFreq;
			}
			set
			{
				if(_GSTReportingFreq != value)
				{
					SendPropertyChanging();
					_GSTReportingFreq = value;
					SendPropertyChanged("GSTReportingFreq");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the PAYGWithholdingFreq property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("PAYGWithholdingFreq")]
		public short PAYGWithholdingFreq
		{
			get
			{
				return _PAYGWithholdingFreq;
			}
			set
			{
				if(_PAYGWithholdingFreq != value)
				{
					SendPropertyChanging();
					_PAYGWithholdingFreq = value;
					SendPropertyChanged("PAYGWithholdingFreq");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the PAYGInstallmentRepFreq property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("PAYGInstallmentRepFreq")]
		public short PAYGInstallmentRepFreq
		{
			get
			{
				return _PAYGInstallmentRepFreq;
			}
			set
			{
				if(_PAYGInstallmentRepFreq != value)
				{
					SendPropertyChanging();
					_PAYGInstallmentRepFreq = value;
					SendPropertyChanged("PAYGInstallmentRepFreq");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the PAYGInstalmentAcctBasis property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("PAYGInstalmentAcctBasis")]
		public short PAYGInstalmentAcctBasis
		{
			get
			{
				return _PAYGInstalmentAcctBasis;
			}
			set
			{
				if(_PAYGInstalmentAcctBasis != value)
				{
					SendPropertyChanging();
					_PAYGInstalmentAcctBasis = value;
					SendPropertyChanged("PAYGInstalmentAcctBasis");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the PAYGInstalmentOption property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("PAYGInstalmentOption")]
		public short PAYGInstalmentOption
		{
			get
			{
				return _PAYGInstalmentOption;
			}
			set
			{
				if(_PAYGInstalmentOption != value)
				{
					SendPropertyChanging();
					_PAYGInstalmentOption = value;
					SendPropertyChanged("PAYGInstalmentOption");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the ReportingFY property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("ReportingFY")]
		public short ReportingFY
		{
			get
			{
				return _ReportingFY;
			}
			set
			{
				// Also reached through ReportingYear, so writes under either name raise
				// PropertyChanged named ReportingFY.
				if(_ReportingFY != value)
				{
					SendPropertyChanging();
					_ReportingFY = value;
					SendPropertyChanged("ReportingFY");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		

		/// <summary>
		/// Gets or sets the ReportingPeriod property.
		/// </summary>
		[MappedAttribute, System.ComponentModel.DataAnnotations.Schema.Column("ReportingPeriod")]
		public short ReportingPeriod
		{
			get
			{
				return _ReportingPeriod;
			}
			set
			{
				// Also reached through ReportingMonth; like ReportingFY it takes no range check
				// and is not part of Equals.
				if(_ReportingPeriod != value)
				{
					SendPropertyChanging();
					_ReportingPeriod = value;
					SendPropertyChanged("ReportingPeriod");
					((IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		
		/// <summary>
		/// Reads the field directly and returns the same number as Id and the RecordID getter.
		/// </summary>
		int IEntityServices.RealId => _RecordID;

		#endregion

		#region INotifyPropertyChanging/INotifyPropertyChanged implementation and other interface implementations

		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Occurs when a property value has changed.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the PropertyChanging event.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscribers this does nothing; the shared empty-name args object is passed
			// every time, so no allocation happens per change.
			if(PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Raises the PropertyChanged event 'onPropertyNameChanged' which has a parameter which contains the name of the property.
		/// </summary>
		/// <param name="propertyName">Property name of the property which is changed.</param>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			// A new args object is built per call carrying the name passed by the setter; the
			// subscription made in OnCreated means a constructed instance has at least one
			// listener here.
			if(PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Fills only the slots that are still null and invokes only those factories, so services
		/// from the constructor or an earlier call survive repeated calls; after ClearServices
		/// every factory runs again.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if(_LazyLoader == null)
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
		/// Drops all three services at once; afterwards setters still raise events, but the
		/// detection step does nothing until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		/// <summary>
		/// Null-safe bridge called by every column setter after PropertyChanged, so an entity
		/// without services can still be edited.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Zeroes the key without SendPropertyChanging, SendPropertyChanged or forced detection, so
		/// listeners are not told; Id and RealId then report 0.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		#endregion

		#region Clone methods

		/// <summary>
		/// Aggregate Root Id.
		/// </summary>
		public override int Id
		{
			get
			{
				// Goes through the RecordID getter, which returns the same field that RealId
				// reads.
				return RecordID;
			}
		}

		#endregion

		#region Mapping Methods

        /// <summary>
		/// Gets the property name, mapped with given name. If no mapping exists, returns the give name.
		/// </summary>
		/// <param name="name">Property name.</param>
		/// <returns>Property name, mapped with given name.</returns>
		private string GetMappedPropertyName(string name)
		{
			// The mapping store is consulted first and a non-empty hit is returned at once, before
			// any reflection.
			string mappedPropertyName = GetPropertyMapping(name);

			if (!string.IsNullOrEmpty(mappedPropertyName))
			{
				return mappedPropertyName;
			}

			// On a miss, a MapPropertyTo attribute on the named property wins, then a
			// MapPropertyFrom attribute on any property that names it. If neither exists, the name
			// maps to itself; GSTOption, which has neither attribute, maps to GSTOption.
			mappedPropertyName = GetMappedNameFromAttribute(name);
				
			if(string.IsNullOrEmpty(mappedPropertyName))
			{
				mappedPropertyName = name;
			}

			// The result is handed to AddPropertyMapping even when it equals the input name.
			AddPropertyMapping(name, mappedPropertyName);

			return mappedPropertyName;
		}

		private string GetMappedNameFromAttribute(string name)
		{
			// The To attribute is checked first; a null or empty result falls through to the
			// reverse search.
			var outAttribute = GetMapPropertyToAttribute(name);

			if (!string.IsNullOrEmpty(outAttribute))
			{
				return outAttribute;
			}

			var inAttribute = GetMapPropertyFromAttribute(name);

			return inAttribute;
		}

		/// <summary>
		/// Get value from <see cref="MapPropertyToAttribute"/> on the property we are trying to map to.
		/// </summary>
		/// <param name="name">Property name to map from.</param>
		/// <returns>Property name we want to map to.</returns>
		private string GetMapPropertyToAttribute(string name)
		{
			// Looked up on the runtime type. An unknown name throws HuxleyApplicationException
			// with ORMDAL_PROPERTY_NOT_FOUND, which ends GetMappedPropertyName before the
			// MapPropertyFrom search is ever tried.
			var prop = GetType().GetProperty(name);

			if (prop == null)
			{
				throw new HuxleyApplicationException(ExceptionCodes.ORMDAL_PROPERTY_NOT_FOUND, "Property doesn't exist.", name);
			}

			// Exact type comparison, so an attribute class derived from MapPropertyToAttribute is
			// ignored, and only the first matching attribute counts.
			var attribute = prop.GetCustomAttributes(false)
				.Where(a => a.GetType() == typeof(MapPropertyToAttribute))
				.Select(a => a as MapPropertyToAttribute).FirstOrDefault();

			if (attribute == null)
			{
				return null;
			}

			return attribute.PropertyName;
		}

		/// <summary>
		/// Get value from <see cref="MapPropertyFromAttribute"/> on the property we are trying to map from.
		/// </summary>
		/// <param name="name">Property name to map from.</param>
		/// <returns>Property name we want to map to.</returns>
		private string GetMapPropertyFromAttribute(string name)
		{
			// Scans every property from GetAllProperties for a MapPropertyFromAttribute whose
			// PropertyName equals the requested name; the first one found is the answer, and
			// finding none yields null, which makes the caller fall back to the name itself.
			var prop = GetType().GetAllProperties().
				Where(p => p.GetCustomAttributes(false).
				Where(a => a.GetType() == typeof(MapPropertyFromAttribute) && ((MapPropertyFromAttribute)a).PropertyName == name).Any()).FirstOrDefault();

			if (prop == null)
			{
				return null;
			}

			// Names of explicit interface implementations carry the interface's full name as a
			// prefix, so it is cut off before the name is returned.
			return GetPropertyShortName(prop.Name);
		}


		private static string GetPropertyShortName(string propertyName)
		{
			// Keeps the text after the last dot, so Some.Namespace.IFace.Prop gives Prop. A name
			// with no dot, or whose only dot is at index 0, comes back unchanged because lastIndex
			// must be above 0.
			var lastIndex = propertyName.LastIndexOf(".");

			if (lastIndex > 0)
			{
				return propertyName.Remove(0, lastIndex + 1);
			}

			return propertyName;
		}


        #endregion

        #region IBASLinkOptions members

        /// <summary>
        /// These renamed views write through the column setters, so events and detection still
        /// happen, but PropertyChanged reports the column name, for example IsSimplifiedAccMethod
        /// rather than IsSimplifiedAccountingMethod.
        /// </summary>
        public bool IsSimplifiedAccountingMethod
        {
            get
            {
                return IsSimplifiedAccMethod;
            }
            set
            {
                IsSimplifiedAccMethod = value;
            }
        }
        public short ReportingYear
        {
            get
            {
                return ReportingFY;
            }
            set
            {
                ReportingFY = value;
            }
        }

        public short ReportingMonth
        {
            get
            {
                return ReportingPeriod;
            }
            set
            {
                ReportingPeriod = value;
            }
        }

        /// <summary>
        /// Enum.ToObject does not check membership, so a stored code with no matching member comes
        /// back as an enum value carrying that number; the setter casts back to short and writes
        /// through the GSTOption column setter.
        /// </summary>
        BASGSTOption IBASLinkOptions.GSTOption
        {
            get
            {
                return (BASGSTOption)Enum.ToObject(typeof(BASGSTOption), GSTOption);
            }
            set
            {
                GSTOption = (short)value;
            }
        }

        BASCalcMethod IBASLinkOptions.GSTCalcMethod
        {
            get
            {
                return (BASCalcMethod)Enum.ToObject(typeof(BASCalcMethod), GSTCalcMethod);
            }
            set
            {
                GSTCalcMethod = (short)value;
            }
        }

        BASAccountingBasis IBASLinkOptions.GSTAccountingBasis
        {
            get
            {
                return (BASAccountingBasis)Enum.ToObject(typeof(BASAccountingBasis), GSTAccountingBasis);
            }
            set
            {
                GSTAccountingBasis = (short)value;
            }
        }

        BASGSTReportinFreq IBASLinkOptions.GSTReportingFreq
        {
            get
            {
                return (BASGSTReportinFreq)Enum.ToObject(typeof(BASGSTReportinFreq), GSTReportingFreq);
            }
            set
            {
                GSTReportingFreq = (short)value;
            }
        }

        BASPAYGWithholdingFreq IBASLinkOptions.PAYGWithholdingFreq
        {
            get
            {
                return (BASPAYGWithholdingFreq)Enum.ToObject(typeof(BASPAYGWithholdingFreq), PAYGWithholdingFreq);
            }
            set
            {
                PAYGWithholdingFreq = (short)value;
            }
        }

        BASPAYGInstallmentRepFreq IBASLinkOptions.PAYGInstallmentRepFreq
        {
            get
            {
                return (BASPAYGInstallmentRepFreq)Enum.ToObject(typeof(BASPAYGInstallmentRepFreq), PAYGInstallmentRepFreq);
            }
            set
            {
                PAYGInstallmentRepFreq = (short)value;
            }
        }

        /// <summary>
        /// The interface name PAYGInstalmentAccountingBasis maps to the PAYGInstalmentAcctBasis
        /// column and reuses BASAccountingBasis, the same enum as GSTAccountingBasis.
        /// </summary>
        BASAccountingBasis IBASLinkOptions.PAYGInstalmentAccountingBasis
        {
            get
            {
                return (BASAccountingBasis)Enum.ToObject(typeof(BASAccountingBasis), PAYGInstalmentAcctBasis);
            }
            set
            {
                PAYGInstalmentAcctBasis = (short)value;
            }
        }

        BASPAYGInstalmentOption IBASLinkOptions.PAYGInstalmentOption
        {
            get
            {
                return (BASPAYGInstalmentOption)Enum.ToObject(typeof(BASPAYGInstalmentOption), PAYGInstalmentOption);
            }
            set
            {
                PAYGInstalmentOption = (short)value;
            }
        }
        #endregion

        #region Custom comparer for BASLinkOptions
        /// <summary>
        /// Compares settings values only: RecordID, ChangeCtr, ShowWarningDialogBox, ReportingYear
        /// and ReportingMonth are left out, so two rows with different keys but the same options
        /// compare equal.
        /// </summary>
        public bool Equals(IDomainObject other)
        {
            if (other != null)
            {
                var objectToCompare = other as IBASLinkOptions;

                if (objectToCompare != null)
                {
                    // The enum-typed members are explicit interface implementations, so they are
                    // read through this interface-typed alias; this.GSTOption would give the short
                    // instead.
                    var self = (IBASLinkOptions)this;

                    // Amounts and rates compare with exact ==, and enum members compare by
                    // underlying value on both sides.
                    return objectToCompare.FBTInstalmentAmount == this.FBTInstalmentAmount &&
                        objectToCompare.GSTAccountingBasis == self.GSTAccountingBasis &&
                        objectToCompare.GSTCalcMethod == self.GSTCalcMethod &&
                        objectToCompare.GSTFreePurchasesRate == this.GSTFreePurchasesRate &&
                        objectToCompare.GSTFreeSalesRate == this.GSTFreeSalesRate &&
                        objectToCompare.GSTInstalmentAmount == this.GSTInstalmentAmount &&
                        objectToCompare.GSTOption == self.GSTOption &&
                        objectToCompare.GSTReportingFreq == self.GSTReportingFreq &&
                        objectToCompare.HasFBTObligations == this.HasFBTObligations &&
                        objectToCompare.Is13PeriodUsed == this.Is13PeriodUsed &&
                        objectToCompare.IsClaimFuelTaxCredits == this.IsClaimFuelTaxCredits &&
                        objectToCompare.IsSimplifiedAccountingMethod == this.IsSimplifiedAccountingMethod &&
                        objectToCompare.PAYGInstallmentRepFreq == self.PAYGInstallmentRepFreq &&
                        objectToCompare.PAYGInstalmentAccountingBasis == self.PAYGInstalmentAccountingBasis &&
                        objectToCompare.PAYGInstalmentAmount == this.PAYGInstalmentAmount &&
                        objectToCompare.PAYGInstalmentOption == self.PAYGInstalmentOption &&
                        objectToCompare.PAYGInstalmentRate == this.PAYGInstalmentRate &&
                        objectToCompare.PAYGWithholdingFreq == self.PAYGWithholdingFreq;
                }
            }

            // Reached for null and for any object that does not implement IBASLinkOptions.
            return false;
        }
        #endregion

        /// <summary>
        /// Satisfies the typed clone interface with a copy of the column values and dirty set.
        /// </summary>
        ISAPIBASLinkOptions ICloneable<ISAPIBASLinkOptions>.Clone()
        {
            // Built through the parameterless constructor, so the copy has its own PropertyChanged
            // subscription and no services at construction; CopyEntity then fills it from this
            // entity.
            var clone = new BaslinkOptions();
            clone.CopyEntity(this);
            return clone;
        }
    }
}

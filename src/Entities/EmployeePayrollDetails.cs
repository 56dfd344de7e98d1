/*
 * Holds one employee's payroll settings as an Entity Framework Core entity over the
 * EmployeePayrollDetails table, with change notifications and range checks on its column setters.
 * Navigation getters first ask an injected lazy loader and load invoker, and each mapped setter
 * ends by forcing change detection, so all three services must be supplied through the constructor
 * or SetServices before loading or tracking takes effect. The second partial layer wraps the
 * pay-line and entitlement-accrual children in tracking collections and keeps termination details
 * as an in-memory value object. It also supplies the persistence hooks that turn those in-memory
 * states into entity links and insert or delete change lists. The expected flow is load, then
 * OnLoaded builds the value object, then PrepareForInsert or PrepareForUpdate moves tracked
 * children into the mapped collections, then GetChangeListForInsert, GetChangeListForUpdate or
 * GetChangeListForDelete collects the child rows.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Utilities.Context;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq;


	/// <summary>
	/// Employee PayrollDetails
	/// </summary>
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table("EmployeePayrollDetails")]
	public partial class EmployeePayrollDetails : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.Services.API.Entities.ISAPIEmployeePayrollDetails, VALNEVIK.Huxley.API.Entities.IIntEmployeePayrollDetails, VALNEVIK.Huxley.API.Entities.IEmployeePayrollDetails, VALNEVIK.Huxley.API.Core.IAggregateRoot, VALNEVIK.Huxley.API.Core.IBusinessObject, VALNEVIK.Huxley.API.Core.IDomainObject, System.IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>, VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, VALNEVIK.Huxley.API.Core.IRowVersion, VALNEVIK.Huxley.API.Core.ICloneable<ISAPIEmployeePayrollDetails>, VALNEVIK.Huxley.API.Entities.IEntityUidSupport, VALNEVIK.Huxley.Utilities.Context.ILoadable, VALNEVIK.Huxley.Utilities.Context.ILoadExecutor {
		/// <summary>
		/// Primary key backing field; it is also what Id, IEntityServices.RealId and ResetEntityId
		/// read or clear.
		/// </summary>
		private int _RecordID;
		/// <summary>
		/// Row-version bytes. The setter below compares arrays by reference, so assigning a new
		/// array with identical contents still counts as a change.
		/// </summary>
		private byte[] _ChangeCtr;
		/// <summary>
		/// Foreign key kept in step with the Card navigation: the Card setter writes the card's
		/// RealId here directly, or 0 when the card is cleared.
		/// </summary>
		private int _EmployeeId;
		/// <summary>
		/// Written directly by the private Account setter, so a change made through Account raises
		/// no WagesExpenseAccountId event of its own.
		/// </summary>
		private int _WagesExpenseAccountId;
		/// <summary>
		/// Nullable; when a value is present the setter checks it against the SQL datetime range.
		/// </summary>
		private global::System.Nullable<global::System.DateTime> _DateOfBirth;
		private int _Gender;
		private global::System.Nullable<global::System.DateTime> _StartDate;
		private int _EmploymentBasis;
		/// <summary>
		/// Stored as an int and exposed through the interface as a nullable IncomeStreamOptions by
		/// a plain cast.
		/// </summary>
		private global::System.Nullable<int> _IncomeStream;
		private int _EmploymentCategory;
		private int _EmploymentStatus;
		/// <summary>
		/// Like the other nullable foreign keys below, this is overwritten by its private
		/// navigation setter, which sets it to null when the navigation is cleared.
		/// </summary>
		private global::System.Nullable<int> _EmploymentClassificationId;
		private int _PaySlipDelivery;
		private string _PaySlipEmail;
		private int _PayBasis;
		/// <summary>
		/// Setter checks that the value fits SQL decimal precision 19, scale 3.
		/// </summary>
		private decimal _AnnualSalary;
		/// <summary>
		/// Setter checks precision 19, scale 6, so it allows fewer integer digits than
		/// AnnualSalary.
		/// </summary>
		private decimal _HourlyRate;
		private int _PayFrequency;
		private decimal _WeeklyPayPeriodHours;
		private global::System.Nullable<int> _SuperannuationFundId;
		private string _SuperannuationFundMembershipNumber;
		private string _TaxFileNumber;
		private global::System.Nullable<int> _TaxTableId;
		private decimal _WithholdingVariationRate;
		private decimal _TotalRebates;
		private decimal _ExtraTax;
		private decimal _BillingRate;
		private decimal _CostPerHour;
		private global::System.Nullable<int> _CategoryId;
		/// <summary>
		/// Set by the EmployeeTerminationDetails setter and read by OnLoaded to decide whether to
		/// build the termination value object.
		/// </summary>
		private global::System.Nullable<int> _TerminationDetailsId;
		private string _Memo;
		private bool _IsReportable;
		private string _ABNNumber;
		private global::System.Nullable<bool> _TaxablePaymentsReporting;
		/// <summary>
		/// Given a fresh Guid by OnCreated on every construction, so a copy made through the copy
		/// constructor starts with a new value unless CopyEntity overwrites it.
		/// </summary>
		private global::System.Nullable<System.Guid> _UID;
		/// <summary>
		/// Non-nullable, so its setter always range-checks any changed value; OnCreated writes the
		/// field directly and skips that check.
		/// </summary>
		private System.DateTime _LastModified;
		private string _OriginCountry;
		/// <summary>
		/// Mapped column backing field; the interface property StpEmploymentBasis further down
		/// derives its value from EmploymentBasis and Status and does not read this field.
		/// </summary>
		private global::System.Nullable<int> _StpEmploymentBasis;

		/// <summary>
		/// The navigations marked NonSerialized here (Account, Category, EmploymentClassification,
		/// SuperannuationFund, TaxTable) are left out of binary serialization, while Card and
		/// EmployeeTerminationDetails are serialized with the object.
		/// </summary>
		[global::System.NonSerialized]
		private Account _Account;
		private Card _Card;
		[global::System.NonSerialized]
		private Category _Category;
		private EmployeeTerminationDetails _EmployeeTerminationDetails;
		[global::System.NonSerialized]
		private EmploymentClassification _EmploymentClassification;
		[global::System.NonSerialized]
		private SuperannuationFund _SuperannuationFund;
		[global::System.NonSerialized]
		private TaxTable _TaxTable;
		/// <summary>
		/// Child collections. The constructor creates them as NotifyingHashSet instances bound to
		/// this owner, and the collection setters can replace them.
		/// </summary>
		private ICollection<EmployeePaymentSummary> _EmployeePaymentSummary;
		private ICollection<EmployeePayrollCategoryRegisters> _EmployeePayrollCategoryRegisters;
		private ICollection<EmployeePayrollDetailsLineBase> _EmployeePayrollDetailsLine;
		private ICollection<EmployeePayrollDetailsEntitlementAccrual> _EmployeePayrollDetailsEntitlementAccrual;
		/// <summary>
		/// May come from the constructor or from SetServices. While it is null, the navigation
		/// getters return their backing fields without loading.
		/// </summary>
		[global::System.NonSerialized]
		protected ILazyLoader _LazyLoader;
		/// <summary>
		/// Each navigation getter passes its backing field to this invoker after the lazy-load
		/// call. While it is null that step is skipped.
		/// </summary>
		[global::System.NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		/// <summary>
		/// Only SetServices sets this. While it is null, the ForceDetectChanges call at the end of
		/// each setter does nothing.
		/// </summary>
		[global::System.NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#region Extensibility Method Definitions
		/// <summary>
		/// Runs last in the parameterless constructor, so every instance, including those built by
		/// the loader constructor and the copy constructor, gets a new UID and a current timestamp.
		/// Writing the fields directly avoids the setters' events, validation and forced change
		/// detection.
		/// </summary>
		private void OnCreated() {
			this._UID = Guid.NewGuid();
			this._LastModified = DateUtility.NowForServices();

			// Subscribes this object's own handler to its PropertyChanged event, so every
			// SendPropertyChanged call after construction also reaches OnPropertyChangedEvent.
			PropertyChanged += OnPropertyChangedEvent;
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Clears every reference navigation and builds the four child collections before OnCreated
		/// runs, so the collections exist before any event handler is attached.
		/// </summary>
		public EmployeePayrollDetails() {
			this._Account = null;
			this._Card = null;
			this._Category = null;
			this._EmployeeTerminationDetails = null;
			this._EmploymentClassification = null;
			this._SuperannuationFund = null;
			this._TaxTable = null;
			// Each hash set receives this owner plus an attach and a detach callback; those
			// callbacks set or clear the child's EmployeePayrollDetails back-reference.
			this._EmployeePaymentSummary = new NotifyingHashSet<EmployeePaymentSummary>(this, attach_EmployeePaymentSummary, detach_EmployeePaymentSummary);
			this._EmployeePayrollCategoryRegisters = new NotifyingHashSet<EmployeePayrollCategoryRegisters>(this, attach_EmployeePayrollCategoryRegisters, detach_EmployeePayrollCategoryRegisters);
			this._EmployeePayrollDetailsLine = new NotifyingHashSet<EmployeePayrollDetailsLineBase>(this, attach_EmployeePayrollDetailsLine, detach_EmployeePayrollDetailsLine);
			this._EmployeePayrollDetailsEntitlementAccrual = new NotifyingHashSet<EmployeePayrollDetailsEntitlementAccrual>(this, attach_EmployeePayrollDetailsEntitlementAccrual, detach_EmployeePayrollDetailsEntitlementAccrual);
			OnCreated();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so collections, UID and timestamp are in
		/// place before the services are stored. _ForceDetectChanges is not set here and stays null
		/// until SetServices runs.
		/// </summary>
		public EmployeePayrollDetails(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
		#endregion

		#region Data Properties
		// RecordID
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Key()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID {
			get { return this._RecordID; }
			set {
				// Setter pattern used by every data property: nothing happens when the value is
				// equal; otherwise the changing event fires, the field is written, the changed
				// event fires with the name, and change detection is forced.
				if(this._RecordID != value) {
					SendPropertyChanging();
					this._RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// ChangeCtr
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Timestamp()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr {
			get { return this._ChangeCtr; }
			set {
				// Reference comparison: setting the same array instance again is a no-op, but any
				// other instance, even byte-for-byte equal, raises both events.
				if(this._ChangeCtr != value) {
					SendPropertyChanging();
					this._ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// EmployeeId
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("EmployeeId")]
		public int EmployeeId {
			get { return this._EmployeeId; }
			set {
				if(this._EmployeeId != value) {
					SendPropertyChanging();
					this._EmployeeId = value;
					SendPropertyChanged("EmployeeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// WagesExpenseAccountId
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("WagesExpenseAccountId")]
		public int WagesExpenseAccountId {
			get { return this._WagesExpenseAccountId; }
			set {
				if(this._WagesExpenseAccountId != value) {
					SendPropertyChanging();
					this._WagesExpenseAccountId = value;
					SendPropertyChanged("WagesExpenseAccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// DateOfBirth
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("DateOfBirth", TypeName = "datetime")]
		public global::System.Nullable<System.DateTime> DateOfBirth {
			get { return this._DateOfBirth; }
			set {
				if(this._DateOfBirth != value) {
					if(value.HasValue) {
						// Rejects dates outside the SQL Server datetime range, for example
						// DateTime.MinValue (year 1). The throw happens before
						// SendPropertyChanging, so a rejected value leaves the field and listeners
						// untouched. A null value skips the check.
						if(value.Value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value.Value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value) {
							throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, "Invalid Date", value);
						}
					}
					SendPropertyChanging();
					this._DateOfBirth = value;
					SendPropertyChanged("DateOfBirth");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// Gender
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Gender")]
		public int Gender {
			get { return this._Gender; }
			set {
				if(this._Gender != value) {
					SendPropertyChanging();
					this._Gender = value;
					SendPropertyChanged("Gender");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// StartDate
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("StartDate", TypeName = "datetime")]
		public global::System.Nullable<System.DateTime> StartDate {
			get { return this._StartDate; }
			set {
				if(this._StartDate != value) {
					if(value.HasValue) {
						// Same SQL datetime range check as DateOfBirth; null is accepted without
						// checking.
						if(value.Value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value.Value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value) {
							throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, "Invalid Date", value);
						}
					}
					SendPropertyChanging();
					this._StartDate = value;
					SendPropertyChanged("StartDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// EmploymentBasis
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("EmploymentBasis")]
		public int EmploymentBasis {
			get { return this._EmploymentBasis; }
			set {
				if(this._EmploymentBasis != value) {
					SendPropertyChanging();
					this._EmploymentBasis = value;
					SendPropertyChanged("EmploymentBasis");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// IncomeStream
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IncomeStream")]
		public global::System.Nullable<int> IncomeStream {
			get { return this._IncomeStream; }
			set {
				if(this._IncomeStream != value) {
					SendPropertyChanging();
					this._IncomeStream = value;
					SendPropertyChanged("IncomeStream");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// EmploymentCategory
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("EmploymentCategory")]
		public int EmploymentCategory {
			get { return this._EmploymentCategory; }
			set {
				if(this._EmploymentCategory != value) {
					SendPropertyChanging();
					this._EmploymentCategory = value;
					SendPropertyChanged("EmploymentCategory");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// EmploymentStatus
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("EmploymentStatus")]
		public int EmploymentStatus {
			get { return this._EmploymentStatus; }
			set {
				if(this._EmploymentStatus != value) {
					SendPropertyChanging();
					this._EmploymentStatus = value;
					SendPropertyChanged("EmploymentStatus");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// EmploymentClassificationId
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("EmploymentClassificationId")]
		public global::System.Nullable<int> EmploymentClassificationId {
			get { return this._EmploymentClassificationId; }
			set {
				if(this._EmploymentClassificationId != value) {
					SendPropertyChanging();
					this._EmploymentClassificationId = value;
					SendPropertyChanged("EmploymentClassificationId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// PaySlipDelivery
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("PaySlipDelivery")]
		public int PaySlipDelivery {
			get { return this._PaySlipDelivery; }
			set {
				if(this._PaySlipDelivery != value) {
					SendPropertyChanging();
					this._PaySlipDelivery = value;
					SendPropertyChanged("PaySlipDelivery");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// PaySlipEmail
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("PaySlipEmail")]
		public string PaySlipEmail {
			get { return this._PaySlipEmail; }
			set {
				if(this._PaySlipEmail != value) {
					SendPropertyChanging();
					this._PaySlipEmail = value;
					SendPropertyChanged("PaySlipEmail");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// PayBasis
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("PayBasis")]
		public int PayBasis {
			get { return this._PayBasis; }
			set {
				if(this._PayBasis != value) {
					SendPropertyChanging();
					this._PayBasis = value;
					SendPropertyChanged("PayBasis");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// AnnualSalary
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("AnnualSalary")]
		public decimal AnnualSalary {
			get { return this._AnnualSalary; }
			set {
				if(this._AnnualSalary != value) {
					try {
						// The converted SqlDecimal is discarded; only a thrown exception matters.
						// Precision 19 with scale 3 leaves 16 integer digits, so for example
						// 10^16, which has 17 integer digits, fails and is rethrown as
						// InvalidFieldValue before the field changes.
						var s = new System.Data.SqlTypes.SqlDecimal(value);
						var s1 = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(s, 19, 3);
					}
					catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
					}

					SendPropertyChanging();
					this._AnnualSalary = value;
					SendPropertyChanged("AnnualSalary");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// HourlyRate
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("HourlyRate")]
		public decimal HourlyRate {
			get { return this._HourlyRate; }
			set {
				if(this._HourlyRate != value) {
					try {
						var s = new System.Data.SqlTypes.SqlDecimal(value);
						// Scale 6 leaves 13 integer digits at precision 19, so 10^13 already fails
						// here while it would pass the scale-3 checks used elsewhere.
						var s1 = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(s, 19, 6);
					}
					catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
					}

					SendPropertyChanging();
					this._HourlyRate = value;
					SendPropertyChanged("HourlyRate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// PayFrequency
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("PayFrequency")]
		public int PayFrequency {
			get { return this._PayFrequency; }
			set {
				if(this._PayFrequency != value) {
					SendPropertyChanging();
					this._PayFrequency = value;
					SendPropertyChanged("PayFrequency");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// WeeklyPayPeriodHours
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("WeeklyPayPeriodHours")]
		public decimal WeeklyPayPeriodHours {
			get { return this._WeeklyPayPeriodHours; }
			set {
				if(this._WeeklyPayPeriodHours != value) {
					try {
						var s = new System.Data.SqlTypes.SqlDecimal(value);
						// Same precision 19, scale 3 check as AnnualSalary; a failing value never
						// reaches the field or raises events.
						var s1 = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(s, 19, 3);
					}
					catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
					}

					SendPropertyChanging();
					this._WeeklyPayPeriodHours = value;
					SendPropertyChanged("WeeklyPayPeriodHours");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// SuperannuationFundId
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("SuperannuationFundId")]
		public global::System.Nullable<int> SuperannuationFundId {
			get { return this._SuperannuationFundId; }
			set {
				if(this._SuperannuationFundId != value) {
					SendPropertyChanging();
					this._SuperannuationFundId = value;
					SendPropertyChanged("SuperannuationFundId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// SuperannuationFundMembershipNumber
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("SuperannuationFundMembershipNumber")]
		public string SuperannuationFundMembershipNumber {
			get { return this._SuperannuationFundMembershipNumber; }
			set {
				if(this._SuperannuationFundMembershipNumber != value) {
					SendPropertyChanging();
					this._SuperannuationFundMembershipNumber = value;
					SendPropertyChanged("SuperannuationFundMembershipNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// TaxFileNumber
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("TaxFileNumber")]
		public string TaxFileNumber {
			get { return this._TaxFileNumber; }
			set {
				if(this._TaxFileNumber != value) {
					SendPropertyChanging();
					this._TaxFileNumber = value;
					SendPropertyChanged("TaxFileNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// TaxTableId
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("TaxTableId")]
		public global::System.Nullable<int> TaxTableId {
			get { return this._TaxTableId; }
			set {
				if(this._TaxTableId != value) {
					SendPropertyChanging();
					this._TaxTableId = value;
					SendPropertyChanged("TaxTableId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// WithholdingVariationRate
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("WithholdingVariationRate")]
		public decimal WithholdingVariationRate {
			get { return this._WithholdingVariationRate; }
			set {
				if(this._WithholdingVariationRate != value) {
					try {
						var s = new System.Data.SqlTypes.SqlDecimal(value);
						// Precision 19, scale 6 check, as for HourlyRate.
						var s1 = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(s, 19, 6);
					}
					catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
					}

					SendPropertyChanging();
					this._WithholdingVariationRate = value;
					SendPropertyChanged("WithholdingVariationRate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// TotalRebates
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("TotalRebates")]
		public decimal TotalRebates {
			get { return this._TotalRebates; }
			set {
				if(this._TotalRebates != value) {
					try {
						var s = new System.Data.SqlTypes.SqlDecimal(value);
						// Precision 19, scale 3 check; the converted value is unused.
						var s1 = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(s, 19, 3);
					}
					catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
					}

					SendPropertyChanging();
					this._TotalRebates = value;
					SendPropertyChanged("TotalRebates");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// ExtraTax
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ExtraTax")]
		public decimal ExtraTax {
			get { return this._ExtraTax; }
			set {
				if(this._ExtraTax != value) {
					try {
						var s = new System.Data.SqlTypes.SqlDecimal(value);
						// Precision 19, scale 3 check; the converted value is unused.
						var s1 = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(s, 19, 3);
					}
					catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
					}

					SendPropertyChanging();
					this._ExtraTax = value;
					SendPropertyChanged("ExtraTax");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// BillingRate
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("BillingRate")]
		public decimal BillingRate {
			get { return this._BillingRate; }
			set {
				if(this._BillingRate != value) {
					try {
						var s = new System.Data.SqlTypes.SqlDecimal(value);
						// Precision 19, scale 6 check; the converted value is unused.
						var s1 = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(s, 19, 6);
					}
					catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
					}

					SendPropertyChanging();
					this._BillingRate = value;
					SendPropertyChanged("BillingRate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// CostPerHour
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("CostPerHour")]
		public decimal CostPerHour {
			get { return this._CostPerHour; }
			set {
				if(this._CostPerHour != value) {
					try {
						var s = new System.Data.SqlTypes.SqlDecimal(value);
						// Precision 19, scale 6 check; the converted value is unused.
						var s1 = System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(s, 19, 6);
					}
					catch(Exception ex) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
					}

					SendPropertyChanging();
					this._CostPerHour = value;
					SendPropertyChanged("CostPerHour");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// CategoryId
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("CategoryId")]
		public global::System.Nullable<int> CategoryId {
			get { return this._CategoryId; }
			set {
				if(this._CategoryId != value) {
					SendPropertyChanging();
					this._CategoryId = value;
					SendPropertyChanged("CategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// TerminationDetailsId
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("TerminationDetailsId")]
		public global::System.Nullable<int> TerminationDetailsId {
			get { return this._TerminationDetailsId; }
			set {
				if(this._TerminationDetailsId != value) {
					SendPropertyChanging();
					this._TerminationDetailsId = value;
					SendPropertyChanged("TerminationDetailsId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// Memo
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Memo")]
		public string Memo {
			get { return this._Memo; }
			set {
				if(this._Memo != value) {
					SendPropertyChanging();
					this._Memo = value;
					SendPropertyChanged("Memo");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// IsReportable
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsReportable")]
		public bool IsReportable {
			get { return this._IsReportable; }
			set {
				if(this._IsReportable != value) {
					SendPropertyChanging();
					this._IsReportable = value;
					SendPropertyChanged("IsReportable");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// ABNNumber
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ABNNumber")]
		public string ABNNumber {
			get { return this._ABNNumber; }
			set {
				if(this._ABNNumber != value) {
					SendPropertyChanging();
					this._ABNNumber = value;
					SendPropertyChanged("ABNNumber");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// TaxablePaymentsReporting
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("TaxablePaymentsReporting")]
		public global::System.Nullable<bool> TaxablePaymentsReporting {
			get { return this._TaxablePaymentsReporting; }
			set {
				if(this._TaxablePaymentsReporting != value) {
					SendPropertyChanging();
					this._TaxablePaymentsReporting = value;
					SendPropertyChanged("TaxablePaymentsReporting");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// UID
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("UID")]
		public global::System.Nullable<System.Guid> UID {
			get { return this._UID; }
			set {
				if(this._UID != value) {
					SendPropertyChanging();
					this._UID = value;
					SendPropertyChanged("UID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// LastModified
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("LastModified", TypeName = "datetime")]
		public System.DateTime LastModified {
			get { return this._LastModified; }
			set {
				if(this._LastModified != value) {
					// Unlike the nullable date setters, there is no null path, so
					// default(DateTime) (year 1) throws here.
					if(value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value) {
						throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, "Invalid Date", value);
					}

					SendPropertyChanging();
					this._LastModified = value;
					SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// OriginCountry
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("OriginCountry")]
		public string OriginCountry {
			get { return this._OriginCountry; }
			set {
				if(this._OriginCountry != value) {
					SendPropertyChanging();
					this._OriginCountry = value;
					SendPropertyChanged("OriginCountry");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// StpEmploymentBasis
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("StpEmploymentBasis")]
		public global::System.Nullable<int> StpEmploymentBasis {
			get { return this._StpEmploymentBasis; }
			set {
				if(this._StpEmploymentBasis != value) {
					SendPropertyChanging();
					this._StpEmploymentBasis = value;
					SendPropertyChanged("StpEmploymentBasis");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion

		#region Association Properties
		/// <summary>
		/// Private navigation. The getter asks the lazy loader to fill it, passes the field to the
		/// load invoker, then returns it. The setter copies the account's RealId into the foreign
		/// key after the changed event, using 0 rather than null when cleared because the column is
		/// a non-nullable int.
		/// </summary>
		[MappedAttribute()]
		private Account Account {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "Account");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_Account);
				}
				return this._Account;
			}
			set {
				if(this._Account != value) {
					SendPropertyChanging();
					this._Account = value;
					SendPropertyChanged("Account");
					if(value != null) {
						// Writes the backing field, not WagesExpenseAccountId, so no separate
						// foreign-key change event is raised.
						this._WagesExpenseAccountId = ((IEntityServices)value).RealId;
					}
					else {
						this._WagesExpenseAccountId = default(int);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// Card
		[MappedAttribute()]
		public Card Card {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "Card");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_Card);
				}
				return this._Card;
			}
			set {
				// Keeps both sides of the link. The old card's field is cleared before this object
				// is removed from that card's collection, and the new value is stored before it is
				// added to the new card's collection, so any write-back to this property during
				// those calls sees no change and stops.
				var previousValue = this._Card;
				if(previousValue != value) {
					SendPropertyChanging();
					if(previousValue != null) {
						this._Card = null;
						previousValue.EmployeePayrollDetails.Remove(this);
					}
					this._Card = value;
					if(value != null) {
						value.EmployeePayrollDetails.Add(this);
						// The employee key is taken from the card at link time, and reset to 0
						// when the card is set to null.
						this._EmployeeId = ((IEntityServices)value).RealId;
					}
					else {
						this._EmployeeId = default(int);
					}
					SendPropertyChanged("Card");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Same load and foreign-key pattern as Account, but the key is nullable and is cleared to
		/// null rather than 0.
		/// </summary>
		[MappedAttribute()]
		private Category Category {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "Category");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_Category);
				}
				return this._Category;
			}
			set {
				if(this._Category != value) {
					SendPropertyChanging();
					this._Category = value;
					SendPropertyChanged("Category");
					if(value != null) {
						this._CategoryId = ((IEntityServices)value).RealId;
					}
					else {
						this._CategoryId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		// EmployeeTerminationDetails
		[MappedAttribute()]
		public EmployeeTerminationDetails EmployeeTerminationDetails {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "EmployeeTerminationDetails");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_EmployeeTerminationDetails);
				}
				return this._EmployeeTerminationDetails;
			}
			set {
				// Same two-sided linking as Card. The old entity's collection loses this object,
				// the new one gains it, and TerminationDetailsId follows the new entity's RealId
				// or becomes null.
				var previousValue = this._EmployeeTerminationDetails;
				if(previousValue != value) {
					SendPropertyChanging();
					if(previousValue != null) {
						this._EmployeeTerminationDetails = null;
						previousValue.EmployeePayrollDetails.Remove(this);
					}
					this._EmployeeTerminationDetails = value;
					if(value != null) {
						value.EmployeePayrollDetails.Add(this);
						this._TerminationDetailsId = ((IEntityServices)value).RealId;
					}
					else {
						this._TerminationDetailsId = default(int?);
					}
					SendPropertyChanged("EmployeeTerminationDetails");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation whose setter syncs EmploymentClassificationId, using null when
		/// cleared.
		/// </summary>
		[MappedAttribute()]
		private EmploymentClassification EmploymentClassification {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "EmploymentClassification");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_EmploymentClassification);
				}
				return this._EmploymentClassification;
			}
			set {
				if(this._EmploymentClassification != value) {
					SendPropertyChanging();
					this._EmploymentClassification = value;
					SendPropertyChanged("EmploymentClassification");
					if(value != null) {
						this._EmploymentClassificationId = ((IEntityServices)value).RealId;
					}
					else {
						this._EmploymentClassificationId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation whose setter syncs SuperannuationFundId, using null when cleared.
		/// </summary>
		[MappedAttribute()]
		private SuperannuationFund SuperannuationFund {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "SuperannuationFund");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_SuperannuationFund);
				}
				return this._SuperannuationFund;
			}
			set {
				if(this._SuperannuationFund != value) {
					SendPropertyChanging();
					this._SuperannuationFund = value;
					SendPropertyChanged("SuperannuationFund");
					if(value != null) {
						this._SuperannuationFundId = ((IEntityServices)value).RealId;
					}
					else {
						this._SuperannuationFundId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation whose setter syncs TaxTableId, using null when cleared.
		/// </summary>
		[MappedAttribute()]
		private TaxTable TaxTable {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "TaxTable");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_TaxTable);
				}
				return this._TaxTable;
			}
			set {
				if(this._TaxTable != value) {
					SendPropertyChanging();
					this._TaxTable = value;
					SendPropertyChanged("TaxTable");
					if(value != null) {
						this._TaxTableId = ((IEntityServices)value).RealId;
					}
					else {
						this._TaxTableId = default(int?);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The getter may lazy-load before returning the set. The setter replaces the whole
		/// collection without property-change events. Only a NotifyingHashSet gets this object
		/// injected as its owner; any other ICollection is stored as-is.
		/// </summary>
		[MappedAttribute()]
		public ICollection<EmployeePaymentSummary> EmployeePaymentSummary {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "EmployeePaymentSummary");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_EmployeePaymentSummary);
				}
				return this._EmployeePaymentSummary;
			}
			set {
				this._EmployeePaymentSummary = value;
				if(value is NotifyingHashSet<EmployeePaymentSummary> collectionValue) {
					collectionValue.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Same replace-and-rebind pattern as EmployeePaymentSummary.
		/// </summary>
		[MappedAttribute()]
		public ICollection<EmployeePayrollCategoryRegisters> EmployeePayrollCategoryRegisters {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "EmployeePayrollCategoryRegisters");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_EmployeePayrollCategoryRegisters);
				}
				return this._EmployeePayrollCategoryRegisters;
			}
			set {
				this._EmployeePayrollCategoryRegisters = value;
				if(value is NotifyingHashSet<EmployeePayrollCategoryRegisters> collectionValue) {
					collectionValue.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Mapped collection behind TrackingLines. The tracking collection is built from it once,
		/// and PrepareForInsert and PrepareForUpdate copy tracked lines back into it.
		/// </summary>
		[MappedAttribute()]
		public ICollection<EmployeePayrollDetailsLineBase> EmployeePayrollDetailsLine {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "EmployeePayrollDetailsLine");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_EmployeePayrollDetailsLine);
				}
				return this._EmployeePayrollDetailsLine;
			}
			set {
				this._EmployeePayrollDetailsLine = value;
				if(value is NotifyingHashSet<EmployeePayrollDetailsLineBase> collectionValue) {
					collectionValue.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Mapped collection behind EntitlementAccrualTracking, synchronised the same way as
		/// EmployeePayrollDetailsLine.
		/// </summary>
		[MappedAttribute()]
		public ICollection<EmployeePayrollDetailsEntitlementAccrual> EmployeePayrollDetailsEntitlementAccrual {
			get {
				if(this._LazyLoader != null) {
					this._LazyLoader.Load(this, "EmployeePayrollDetailsEntitlementAccrual");
				}
				if(_LoadInvoker != null) {
					_LoadInvoker.Invoke(_EmployeePayrollDetailsEntitlementAccrual);
				}
				return this._EmployeePayrollDetailsEntitlementAccrual;
			}
			set {
				this._EmployeePayrollDetailsEntitlementAccrual = value;
				if(value is NotifyingHashSet<EmployeePayrollDetailsEntitlementAccrual> collectionValue) {
					collectionValue.InjectEntityServices(this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		#endregion

		#region INotifyPropertyChanging Members
		[field: global::System.NonSerialized]
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raises the event with one shared static args instance whose property name is empty, so
		/// every property's changing notification looks the same to listeners.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if (this.PropertyChanging != null) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		#endregion

		#region INotifyPropertyChanged Members
		[field: global::System.NonSerialized]
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Unlike the changing event, this creates new args carrying the property name on each
		/// call.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName) {
			if(this.PropertyChanged != null) {
				this.PropertyChanged(
					this,
					new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Attach and Detach handlers
		/// <summary>
		/// Callback given to the EmployeePaymentSummary hash set: raises changing on this owner,
		/// then points the added child back at this object.
		/// </summary>
		private void attach_EmployeePaymentSummary(EmployeePaymentSummary entity) {
			this.SendPropertyChanging();
			entity.EmployeePayrollDetails = this;
		}

		/// <summary>
		/// Detach counterpart: raises changing on this owner and clears the child's back-reference
		/// to null.
		/// </summary>
		private void detach_EmployeePaymentSummary(EmployeePaymentSummary entity) {
			this.SendPropertyChanging();
			entity.EmployeePayrollDetails = null;
		}

		/// <summary>
		/// Attach callback for category registers, same pattern as the payment summary callbacks.
		/// </summary>
		private void attach_EmployeePayrollCategoryRegisters(EmployeePayrollCategoryRegisters entity) {
			this.SendPropertyChanging();
			entity.EmployeePayrollDetails = this;
		}

		private void detach_EmployeePayrollCategoryRegisters(EmployeePayrollCategoryRegisters entity) {
			this.SendPropertyChanging();
			entity.EmployeePayrollDetails = null;
		}

		/// <summary>
		/// Attach callback for pay lines, typed on the line base class so any derived line type can
		/// be added.
		/// </summary>
		private void attach_EmployeePayrollDetailsLine(EmployeePayrollDetailsLineBase entity) {
			this.SendPropertyChanging();
			entity.EmployeePayrollDetails = this;
		}

		private void detach_EmployeePayrollDetailsLine(EmployeePayrollDetailsLineBase entity) {
			this.SendPropertyChanging();
			entity.EmployeePayrollDetails = null;
		}

		/// <summary>
		/// Attach callback for entitlement accruals.
		/// </summary>
		private void attach_EmployeePayrollDetailsEntitlementAccrual(EmployeePayrollDetailsEntitlementAccrual entity) {
			this.SendPropertyChanging();
			entity.EmployeePayrollDetails = this;
		}

		private void detach_EmployeePayrollDetailsEntitlementAccrual(EmployeePayrollDetailsEntitlementAccrual entity) {
			this.SendPropertyChanging();
			entity.EmployeePayrollDetails = null;
		}
		#endregion

		#region IEntityServices implementation
		/// <summary>
		/// Each factory is called only when its service is still null, so services given to the
		/// constructor are kept and calling this again does not replace anything already set.
		/// </summary>
		void IEntityServices.SetServices(
			Func<ILazyLoader> lazyLoader,
			Func<ILoadInvoker> loadInvoker,
			Func<IForceDetectChanges> forceDetectChanges) {
			if(this._LazyLoader == null) {
				this._LazyLoader = lazyLoader();
			}
			if(this._LoadInvoker == null) {
				this._LoadInvoker = loadInvoker();
			}
			if(_ForceDetectChanges == null) {
				this._ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// Drops all three services. Afterwards navigation getters no longer load and setters no
		/// longer force change detection, until SetServices is called again.
		/// </summary>
		void IEntityServices.ClearServices() {
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}

		/// <summary>
		/// Forwards to the injected service; without one, every setter's final call here is a
		/// silent no-op.
		/// </summary>
		void IEntityServices.ForceDetectChanges() {
			if(_ForceDetectChanges != null) {
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Writes the field directly, so RecordID becomes 0 with no events and no forced change
		/// detection.
		/// </summary>
		void IEntityServices.ResetEntityId() {
			this._RecordID = default(int);
		}

		/// <summary>
		/// Exposes the raw key. Other entities' navigation setters read this value to fill their
		/// foreign keys.
		/// </summary>
		int IEntityServices.RealId {
			get { return this._RecordID; }
		}
		#endregion
	}
}

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.API.Core;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.Utilities;
	using System.Data;
	using global::System.Collections;
	using global::System.Collections.ObjectModel;
	using global::System.ComponentModel;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;


	partial class EmployeePayrollDetails
	{
		/// <summary>
		/// In-memory termination value object with no mapping attribute. The persistence methods
		/// compare it with the EmployeeTerminationDetails entity to decide whether to insert,
		/// update or delete that row.
		/// </summary>
		private VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeeTerminationDetails _terminationDetails;
		/// <summary>
		/// Shared by every SendPropertyChanging call; the empty name means no specific property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		/// <summary>
		/// this() supplies fresh collections, a new UID and a timestamp before Copy overlays the
		/// other object's state.
		/// </summary>
		public EmployeePayrollDetails(EmployeePayrollDetails other) : this() {
			Copy(other);
		}

		/// <summary>
		/// Identity used by the base business object, read straight from RecordID.
		/// </summary>
		public override int Id
		{
			get
			{
				return this.RecordID;
			}
		}

		/// <summary>
		/// Entity-to-value-object direction. The stored int method is cast to the enum, so an int
		/// with no matching member still passes through unchanged.
		/// </summary>
		private static void SetUpEmployeeTerminationDetails(IEmployeeTerminationDetails targetVO,
			EmployeeTerminationDetails source)
		{
			targetVO.TerminatedBy = source.TerminatedBy;
			targetVO.TerminationDate = source.TerminationDate;
			targetVO.TerminationMethod = (VALNEVIK.Huxley.API.Entities.PayrollAU.EmployeeTerminationMethod)source.TerminationMethod;
			targetVO.TerminationReason = source.TerminationReason;
		}

		/// <summary>
		/// Value-object-to-entity direction, used on insert and when reconciling on update; the
		/// enum is cast back to int.
		/// </summary>
		private static void SetUpEmployeeTerminationDetails(EmployeeTerminationDetails target,
			IEmployeeTerminationDetails sourceVO)
		{
			target.TerminatedBy = sourceVO.TerminatedBy;
			target.TerminationDate = sourceVO.TerminationDate;
			target.TerminationMethod = (int)sourceVO.TerminationMethod;
			target.TerminationReason = sourceVO.TerminationReason;
		}

		/// <summary>
		/// Builds the value object only when the foreign key is set and the navigation resolves;
		/// reading the navigation may trigger a lazy load. Otherwise TerminationDetails is left as
		/// it was.
		/// </summary>
		public void OnLoaded() {
			if(this.TerminationDetailsId.HasValue && this.EmployeeTerminationDetails != null) {
                TerminationDetails = new VALNEVIK.Huxley.BusinessLayer.ValueObjects.EmployeeTerminationDetailsVO();
				SetUpEmployeeTerminationDetails(TerminationDetails, this.EmployeeTerminationDetails);
			}
		}

		#region Employee Pay Components

		/// <summary>
		/// Created once, on the first TrackingLines read, and reused afterwards. Copy replaces it
		/// with a clone of the source's collection.
		/// </summary>
		private VALNEVIK.Huxley.BusinessLayer.Utilities.EntityTrackingCollection<IEmployeePayrollDetailsLineBase,
            VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase, EmployeePayrollDetailsLineBase>
			_lines;

		public
			VALNEVIK.Huxley.BusinessLayer.Utilities.EntityTrackingCollection
			<IEmployeePayrollDetailsLineBase, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase, EmployeePayrollDetailsLineBase> 
			TrackingLines
		{
			get
			{
				// On first access this reads EmployeePayrollDetailsLine, which may lazy-load, so
				// the tracking collection starts from whatever lines are loaded at that moment.
				if (
					object.Equals(_lines, null))
					_lines =
						new VALNEVIK.Huxley.BusinessLayer.Utilities
							.EntityTrackingCollection<IEmployeePayrollDetailsLineBase,
				VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase, EmployeePayrollDetailsLineBase>
							(this.EmployeePayrollDetailsLine.Cast<IEmployeePayrollDetailsLineBase>());
				return _lines;
			}
		}

		/// <summary>
		/// Lines and StandardPay both return the same tracking collection, so edits through either
		/// are seen by the persistence methods.
		/// </summary>
		public IList<IEmployeePayrollDetailsLineBase> Lines {
			get {
				return TrackingLines;
			}
		}

		public IList<IEmployeePayrollDetailsLineBase> StandardPay
		{
			get
			{
				return TrackingLines;
			}
		}

		public IEnumerable<IEmployeePayrollDetailsLineBase> InitialLoadedLines
		{
			get
			{
				// Example: loaded lines A and B, then B removed and new line C added. The lines
				// that are not new give {A}, Removed gives {B}, and the union returns {A, B}, the
				// lines that existed before editing.
				var lines = TrackingLines.Where(l => !l.IsNew);
				var removedLines = TrackingLines.Removed;

				return lines.Union(removedLines).ToList();
			}
		}

		#endregion

        #region Employee Entitlement accruals
        /// <summary>
        /// Accrual counterpart of _lines: built lazily from
        /// EmployeePayrollDetailsEntitlementAccrual on the first EntitlementAccrualTracking read.
        /// </summary>
        private VALNEVIK.Huxley.BusinessLayer.Utilities.EntityTrackingCollection<IEmployeePayrollDetailsEntitlementAccrual,
            VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsEntitlementAccrual, EmployeePayrollDetailsEntitlementAccrual>
            _entitlementAccrual;

        public
            VALNEVIK.Huxley.BusinessLayer.Utilities.EntityTrackingCollection
            <IEmployeePayrollDetailsEntitlementAccrual, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsEntitlementAccrual, EmployeePayrollDetailsEntitlementAccrual>
            EntitlementAccrualTracking
        {
            get
            {
                // The first read may lazy-load the mapped accrual collection, and later reads
                // return the same instance.
                if (_entitlementAccrual == null)
                    _entitlementAccrual = new VALNEVIK.Huxley.BusinessLayer.Utilities.EntityTrackingCollection<IEmployeePayrollDetailsEntitlementAccrual, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsEntitlementAccrual, EmployeePayrollDetailsEntitlementAccrual>(this.EmployeePayrollDetailsEntitlementAccrual.Cast<IEmployeePayrollDetailsEntitlementAccrual>());
                return _entitlementAccrual;
            }
        }

        /// <summary>
        /// Exposes the tracking collection itself, so adds and removals are recorded for the change
        /// lists.
        /// </summary>
        public IList<IEmployeePayrollDetailsEntitlementAccrual> EntitlementAccruals {
			get {
				return EntitlementAccrualTracking;
			}
		}
		#endregion

		/// <summary>
		/// Copies the entity fields first, then gives this object its own clones of the tracked
		/// lines, accruals and termination data. Reading the other object's tracking collections
		/// may build them on that object as a side effect.
		/// </summary>
		protected void Copy(EmployeePayrollDetails other)
		{
			this.CopyEntity(other);

			// For the child collections, need to re-route attaching each child to the new master
			_lines = other.TrackingLines.Clone();
			// The other object's value object must be an EmployeeTerminationDetailsVO, since it is
			// cast before cloning. Null stays null.
			_terminationDetails = other._terminationDetails != null
							? ((EmployeeTerminationDetailsVO)other._terminationDetails).Clone() : null;
			// Assigning the cloned entity through the setter links it to this object and sets
			// TerminationDetailsId from the clone.
			if (other.EmployeeTerminationDetails != null)
				this.EmployeeTerminationDetails = other.EmployeeTerminationDetails.Clone();

            _entitlementAccrual = other.EntitlementAccrualTracking.Clone();
        }

		/// <summary>
		/// Hides the base Clone and returns a copy built by the copy constructor.
		/// </summary>
		public new ISAPIEmployeePayrollDetails Clone() {
			return new EmployeePayrollDetails(this);
		}

		/// <summary>
		/// Performs additional task that need to be done before the object being inserted.
		/// </summary>
		public override void PrepareForInsert()
		{
			// Base preparation runs first. Each tracked line is prepared before all of them are
			// added to the mapped collection, so the saved graph holds the prepared lines.
			base.PrepareForInsert();

			foreach(var line in TrackingLines) {
				 ((EmployeePayrollDetailsLineBase)line).PrepareForInsert();                
            }

            this.EmployeePayrollDetailsLine.AddRange(TrackingLines.Cast<EmployeePayrollDetailsLineBase>());

			// A termination entity is created only when a value object exists. Assigning it
			// through the setter links both sides before the fields are copied in.
			if(TerminationDetails != null)
			{
				this.EmployeeTerminationDetails = new EmployeeTerminationDetails();
				SetUpEmployeeTerminationDetails(this.EmployeeTerminationDetails, TerminationDetails);
			}
            // Accruals follow the same order as lines: prepare each one, then add them all to the
            // mapped collection.
            foreach (var updateLines in EntitlementAccrualTracking)
            {
                ((EmployeePayrollDetailsEntitlementAccrual) updateLines).PrepareForInsert();
            }

            this.EmployeePayrollDetailsEntitlementAccrual.AddRange(this.EntitlementAccrualTracking.Cast<EmployeePayrollDetailsEntitlementAccrual>());
        }

		/// <summary>
		/// Gathers delete work for children before merging with the base list. Lines that are still
		/// new are skipped because they were never stored, while removed lines are always included.
		/// </summary>
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			var toInsert = new List<IPersistable>();
			var toDelete = new List<IPersistable>();

			foreach(var line in TrackingLines)
			{
				if(!line.IsNew)
				{
					var deletedChangeList = ((IPersistable)line).GetChangeListForDelete();
					toInsert.AddRange(deletedChangeList.ItemsToInsert);
					toDelete.AddRange(deletedChangeList.ItemsToDelete);
				}
			}
			foreach(var line in TrackingLines.Removed)
			{
				var deletedChangeList = ((IPersistable)line).GetChangeListForDelete();
				toInsert.AddRange(deletedChangeList.ItemsToInsert);
				toDelete.AddRange(deletedChangeList.ItemsToDelete);
			}

			// The linked termination row is queued for deletion together with this record.
			if(this.EmployeeTerminationDetails != null)
				toDelete.Add(this.EmployeeTerminationDetails);

			foreach (var accrual in EntitlementAccrualTracking)
			{
				if (!accrual.IsNew)
				{
					var deletedChangeList = ((IPersistable)accrual).GetChangeListForDelete();
					toInsert.AddRange(deletedChangeList.ItemsToInsert);
					toDelete.AddRange(deletedChangeList.ItemsToDelete);
				}
			}

			// Removed accruals are included without an IsNew check, matching the removed-lines
			// loop above.
			foreach (var accrual in EntitlementAccrualTracking.Removed)
			{
				var deletedChangeList = ((IPersistable)accrual).GetChangeListForDelete();
				toInsert.AddRange(deletedChangeList.ItemsToInsert);
				toDelete.AddRange(deletedChangeList.ItemsToDelete);
			}

            return new ChangeList<IPersistable>(toInsert, toDelete).MergeWith(base.GetChangeListForDelete());
        }

        /// <summary>
        /// The result is the base list followed by whatever each persisted or removed child returns
        /// from its own GetListForAttach; the toAttach list itself is not returned.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var toAttach = new List<IPersistable>();
            // Reading Lines here builds _lines if needed, which the next statement relies on when
            // it reads _lines directly.
            toAttach.AddRange((from l in this.Lines where !l.IsNew select l).Cast<IPersistable>());
            toAttach.AddRange(_lines.Removed.Cast<IPersistable>());

            toAttach.AddRange((from a in this.EntitlementAccrualTracking where !a.IsNew select a).Cast<IPersistable>());
            toAttach.AddRange(EntitlementAccrualTracking.Removed.Cast<IPersistable>());

			var subList = new List<IPersistable>();
            foreach (var p in toAttach)
            {
	            subList.AddRange(p.GetListForAttach());
            }
            return base.GetListForAttach().Concat(subList);
        }
        
		/// <summary>
		/// Performs any additional task that need to be done before the object being updated.
		/// </summary>
		public override void PrepareForUpdate()
		{
			// Base preparation first. Every current line is then put into the mapped collection
			// and prepared, and removed lines are taken out only if present, so unknown items are
			// ignored.
			base.PrepareForUpdate();

			foreach(var line in this.Lines)
			{
				this.EmployeePayrollDetailsLine.Add((EmployeePayrollDetailsLineBase)line);
				((IPersistable)line).PrepareForUpdate();
			}

			foreach(var lineRemoved in TrackingLines.Removed)
			{
				if(this.EmployeePayrollDetailsLine.Contains((EmployeePayrollDetailsLineBase)lineRemoved))
				{
					this.EmployeePayrollDetailsLine.Remove((EmployeePayrollDetailsLineBase)lineRemoved);
				}
			}

            // Same synchronisation for accruals: every current one is added and prepared, and each
            // removed one is dropped if contained.
            foreach (var accrual in this.EntitlementAccruals)
            {
                this.EmployeePayrollDetailsEntitlementAccrual.Add((EmployeePayrollDetailsEntitlementAccrual)accrual);
                ((IPersistable)accrual).PrepareForUpdate();
            }

            foreach (var accrual in EntitlementAccrualTracking.Removed)
            {
                if (this.EmployeePayrollDetailsEntitlementAccrual.Contains((EmployeePayrollDetailsEntitlementAccrual)accrual))
                {
                    this.EmployeePayrollDetailsEntitlementAccrual.Remove((EmployeePayrollDetailsEntitlementAccrual)accrual);
                }
            }
        }

		/// <summary>
		/// Perform additional task that need to be done to get the changes to be updated in the database
		/// </summary>
		/// <returns></returns>
		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			// Reads _lines and _entitlementAccrual directly, so both must already exist;
			// PrepareForUpdate creates them by reading Lines and EntitlementAccruals.
			var toInsert = new List<IPersistable>();
			var toDelete = new List<IPersistable>();

			foreach(var line in _lines)
			{
				// New lines contribute their insert list. Persisted lines contribute both the
				// inserts and deletes from their update list.
				if (line.IsNew)
				{
					var insertChangeList = ((IPersistable)line).GetChangeListForInsert();
					toInsert.AddRange(insertChangeList.ItemsToInsert);
				}
				else
				{
					var updateChangeList = ((IPersistable)line).GetChangeListForUpdate();
					toInsert.AddRange(updateChangeList.ItemsToInsert);
					toDelete.AddRange(updateChangeList.ItemsToDelete);
				}
            }
			foreach(var lineRemoved in _lines.Removed)
			{
            	// A removed line that was never saved has no row to delete, so it is skipped.
            	if (lineRemoved.IsNew)
				{
					continue;
				}
				var deletedChangeList = ((IPersistable)lineRemoved).GetChangeListForDelete();
					toInsert.AddRange(deletedChangeList.ItemsToInsert);
					toDelete.AddRange(deletedChangeList.ItemsToDelete);
			}

			foreach (var accrual in _entitlementAccrual)
			{
				if (accrual.IsNew)
				{
					var insertChangeList = ((IPersistable)accrual).GetChangeListForInsert();
					toInsert.AddRange(insertChangeList.ItemsToInsert);
				}
				else
				{
					var updateChangeList = ((IPersistable)accrual).GetChangeListForUpdate();
					toInsert.AddRange(updateChangeList.ItemsToInsert);
					toDelete.AddRange(updateChangeList.ItemsToDelete);
				}
			}

			// Removed accruals get the same never-saved check as removed lines.
			foreach (var accrual in _entitlementAccrual.Removed)
			{
				if (accrual.IsNew)
				{
					continue;
				}
				var deletedChangeList = ((IPersistable)accrual).GetChangeListForDelete();
				toInsert.AddRange(deletedChangeList.ItemsToInsert);
				toDelete.AddRange(deletedChangeList.ItemsToDelete);
			}

			// Reconciles the entity with the value object. If both exist, the fields are copied
			// into the entity. If only the entity exists, it is deleted and unlinked. If only the
			// value object exists, a new entity is created, linked and inserted. If neither
			// exists, nothing happens.
			if (this.EmployeeTerminationDetails != null && TerminationDetails != null)
			{
				SetUpEmployeeTerminationDetails(this.EmployeeTerminationDetails, TerminationDetails);
            } else {
				if (this.EmployeeTerminationDetails != null && TerminationDetails == null)
				{
					toDelete.Add(this.EmployeeTerminationDetails);
					// Clearing through the setter removes this object from the entity's collection
					// and sets TerminationDetailsId to null.
					this.EmployeeTerminationDetails = null;
				}
				else {
					if (this.EmployeeTerminationDetails == null && TerminationDetails != null)
					{
						this.EmployeeTerminationDetails = new EmployeeTerminationDetails();
						SetUpEmployeeTerminationDetails(this.EmployeeTerminationDetails, TerminationDetails);
						toInsert.Add(this.EmployeeTerminationDetails);
					}
				}
			}
            return new ChangeList<IPersistable>(toInsert, toDelete).MergeWith(base.GetChangeListForUpdate());
        }

        /// <summary>
        /// The interface view casts the stored int to the enum and back; the MapPropertyFrom
        /// attribute ties it to the Gender column.
        /// </summary>
        [MapPropertyFrom("Gender")]
		Gender IEmployeePayrollDetails.EmployeeGender
		{
			get
			{
				return (Gender)Gender;
			}

			set
			{
				Gender = (int)value;
			}
		}

		/// <summary>
		/// Interface view of PayFrequency as FrequencyOfPay, converted by cast in both directions.
		/// </summary>
		[MapPropertyFrom("PayFrequency")]
		FrequencyOfPay IEmployeePayrollDetails.PayFrequency
		{
			get
			{
				return (FrequencyOfPay)PayFrequency;
			}

			set
			{
				PayFrequency = (int)value;
			}
		}

		[MapPropertyFrom("PayBasis")]
		EmployeePayBasis IEmployeePayrollDetails.PayBasis
		{
			get
			{
				return (EmployeePayBasis)PayBasis;
			}

			set
			{
				PayBasis = (int)value;
			}
		}

		/// <summary>
		/// Passes straight through to the validated decimal property, so the precision check still
		/// applies.
		/// </summary>
		[MapPropertyFrom("WeeklyPayPeriodHours")]
		decimal IEmployeePayrollDetails.WeeklyPayPeriodHours
		{
			get
			{
				return WeeklyPayPeriodHours;
			}

			set
			{
				WeeklyPayPeriodHours = value;
			}
		}

		[MapPropertyFrom("EmploymentBasis")]
		EmploymentType IEmployeePayrollDetails.EmploymentBasis
		{
			get
			{
				return (EmploymentType)EmploymentBasis;
			}

			set
			{
				EmploymentBasis = (int)value;
			}
		}

		[MapPropertyFrom("EmploymentCategory")]
		EmploymentCategory IEmployeePayrollDetails.EmploymentCategory
		{
			get
			{
				return (EmploymentCategory)EmploymentCategory;
			}

			set
			{
				EmploymentCategory = (int)value;
			}
		}

		/// <summary>
		/// Public typed view of the EmploymentStatus column. It goes through the int property, so
		/// its events and change detection still fire.
		/// </summary>
		[MapPropertyFrom("EmploymentStatus")]
		public EmploymentStatus Status
		{
			get { return (EmploymentStatus)EmploymentStatus; }
			set { EmploymentStatus = (int)value; }
		}

		[MapPropertyFrom("PaySlipDelivery")]
		PaySlipDeliveryOptions IEmployeePayrollDetails.PaySlipDelivery
		{
			get
			{
				return (PaySlipDeliveryOptions)PaySlipDelivery;
			}

			set
			{
				PaySlipDelivery = (int)value;
			}
		}

		#region Employee Termination Details

		// Convenience method to use LLBLGen's EmployeeTerminationDetails entity within TerminationDetails VO
		public DateTime? TerminationDate
		{
			// Reads through the value object and returns null when there is none. It is not stored
			// as a column of its own.
			get { return TerminationDetails == null ? null : TerminationDetails.TerminationDate; }
			set
			{
				// Events fire on every assignment, even when the date is unchanged. Setting null
				// drops the whole value object, which leads GetChangeListForUpdate to delete an
				// existing termination row.
				SendPropertyChanging();

				if(!value.HasValue)
				{
					TerminationDetails = null;
				}
				else if(TerminationDetails == null)
				{
					// With no value object yet, one is created from the date alone; otherwise only
					// the date of the existing object changes.
					TerminationDetails = new EmployeeTerminationDetailsVO(value.Value);
				}
				else
				{
					TerminationDetails.TerminationDate = value.Value;
				}

				SendPropertyChanged("TerminationDate");
			}
		}

		/// <summary>
		/// Plain field access with no events or forced change detection. The persistence methods
		/// read this to decide the termination row's fate.
		/// </summary>
		public IEmployeeTerminationDetails TerminationDetails
		{
			get
			{
				return _terminationDetails;
			}
			set
			{
			    _terminationDetails = value;
			}
		}

		[MapPropertyFrom("IncomeStream")]
		IncomeStreamOptions? IEmployeePayrollDetails.IncomeStream
		{
			// Null stays null; any other stored int is cast to the enum without range checking.
			get
			{
				int? ret = IncomeStream;
				if(!ret.HasValue)
					return null;
				else
					return (IncomeStreamOptions?)ret.GetValueOrDefault();
			}
			set
			{
				// Converts the enum back to a nullable int and writes through IncomeStream, so its
				// change events fire.
				var ret = value;
				int? useRet;
				if(!ret.HasValue)
				{
					int? nullRet = null;
					useRet = nullRet;
				}
				else
					useRet = (int)ret.GetValueOrDefault();
				IncomeStream = useRet;
			}
		}

		#endregion

		[MapPropertyFrom("EmploymentBasis")]
		StpEmploymentBasis IEmployeePayrollDetails.StpEmploymentBasis
        {
			// Derived from EmploymentBasis and Status through the extension mapping; the
			// StpEmploymentBasis column field is not used.
			get { return ((IEmployeePayrollDetails)this).EmploymentBasis.MapFromEmploymentTypeAndStatus(((IEmployeePayrollDetails)this).Status); }
			set
            {
				(((IEmployeePayrollDetails)this).EmploymentBasis, ((IEmployeePayrollDetails)this).Status) = value.MapFromStpEmploymentBasis();
            }
        }

        /// <summary>
        /// Plain auto-property with no mapping attribute and no notification; nothing in this class
        /// reads it.
        /// </summary>
        public bool UseSuppliedUid { get; set; }
	}
}

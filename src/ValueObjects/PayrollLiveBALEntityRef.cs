/*
 * Serializable value objects for pay-run time allocation, ETP details, payment summary company and
 * provider details, employee termination details, and typed payroll category references. Each
 * class derives from ValueObjectBase and supplies its own ValueEquals and HashCode, so equality
 * depends on field content rather than on reference. Cloning follows one pattern. A public Clone
 * calls a copy constructor, and an explicit interface Clone forwards to it, so callers holding
 * only the interface still get a concrete copy. Most setters call SendObjectPropertyChanged with
 * the property name after storing the value. The time allocation, ETP and category reference types
 * make no such calls.
 */
using System;

using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects
{
	/// <summary>
	/// Value object for hours paid against an optional timesheet and an optional activity slip.
	/// Both ids are nullable, so either link can be absent, and null counts as a distinct value in
	/// equality. For example, (null, 5, 7.5m) and (3, 5, 7.5m) are unequal.
	/// </summary>
	[Serializable]
	public class PayRunTimeAllocationDataVO: ValueObjectBase<PayRunTimeAllocationDataVO>, ICloneable<PayRunTimeAllocationDataVO>, ISAPIPayRunTimeAllocationData, IPayRunTimeAllocationData, ICloneable<ISAPIPayRunTimeAllocationData>
	{
		#region Constructors, destructors, etc...

		public PayRunTimeAllocationDataVO(int? timesheetId, int? activitySlipId, decimal hoursPaid)
		{
			HoursPaid = hoursPaid;
			TimeSheetId = timesheetId;
			ActivitySlipId = activitySlipId;
		}

		public PayRunTimeAllocationDataVO(PayRunTimeAllocationDataVO other)
		{
			// Copies all three properties. They are all value types, so the copy shares no state
			// with other.
			HoursPaid = other.HoursPaid;
			TimeSheetId = other.TimeSheetId;
			ActivitySlipId = other.ActivitySlipId;
		}

		#endregion

		#region IValueObject methods / Value Equality

		protected override int HashCode()
		{
			var hashGenerator = new HashGenerator();
			// ActivitySlipId is left out of the hash while ValueEquals checks it. Equal objects
			// still hash alike. Objects that differ only in activity slip share a hash value but
			// compare unequal.
			hashGenerator.Include(HoursPaid).Include(TimeSheetId);
			return hashGenerator.GetHashCode();
		}

		protected override bool ValueEquals(PayRunTimeAllocationDataVO other)
		{
			// The nullable ids compare with lifted ==, so two nulls are equal and null against a
			// number is not.
			return (HoursPaid == other.HoursPaid && TimeSheetId == other.TimeSheetId && ActivitySlipId == other.ActivitySlipId);
		}

		#endregion

		#region ICloneable<T> Members

		public PayRunTimeAllocationDataVO Clone()
		{
			return new PayRunTimeAllocationDataVO(this);
		}

		/// <summary>
		/// Explicit implementation so a caller holding ISAPIPayRunTimeAllocationData gets a copy
		/// through the same copy constructor as the public Clone.
		/// </summary>
		ISAPIPayRunTimeAllocationData ICloneable<ISAPIPayRunTimeAllocationData>.Clone()
		{
			return Clone();
		}
		#endregion

		#region Properties

		public decimal HoursPaid { get; set; }

		public int? TimeSheetId { get; set; }

		public int? ActivitySlipId { get; set; }

		#endregion
	}

	/// <summary>
	/// Holds ETP details. The death benefit is kept as an int in its backing field and exposed as
	/// DeathBenefitType through casts. Unlike the payment summary types, its setters raise no
	/// property change notifications.
	/// </summary>
	[Serializable]
	public class EtpDetailsVO : ValueObjectBase<EtpDetailsVO>, ICloneable<EtpDetailsVO>, ISAPIEtpDetails, IEtpDetails, ICloneable<ISAPIEtpDetails>
	{
		#region Constructors, destructors, etc...

		public EtpDetailsVO()
		{
		}

		public EtpDetailsVO(EtpDetailsVO other)
		{
			// Copies through other's public properties. The death benefit is cast back to int for
			// storage, so the enum value round-trips unchanged.
			_paymentDate = other.PaymentDate;
			_isTransitional = other.IsTransitional;
			_isFromEarlyIncomeYear = other.IsFromEarlyIncomeYear;
			_deathBenefit = (int)other.DeathBenefit;
			_etpCode = other.EtpCode;
		}


		#endregion

		#region Fields
		#region Other

		private DateTime _paymentDate;
		private bool _isTransitional;
		private bool _isFromEarlyIncomeYear;
		/// <summary>
		/// Backing store for DeathBenefit. The cast in the getter accepts any int, including values
		/// that have no named DeathBenefitType member.
		/// </summary>
		private int _deathBenefit;
		/// <summary>
		/// Nullable, so details without a code can be represented; a null code equals only another
		/// null code.
		/// </summary>
		private EtpCodeType? _etpCode;
		#endregion
		#endregion

		#region Properties

		public DateTime PaymentDate
		{
			get { return _paymentDate; }
			set { _paymentDate = value; }
		}

		public bool IsTransitional
		{
			get { return _isTransitional; }
			set { _isTransitional = value; }
		}

		public bool IsFromEarlyIncomeYear
		{
			get { return _isFromEarlyIncomeYear; }
			set { _isFromEarlyIncomeYear = value; }
		}

		public DeathBenefitType DeathBenefit
		{
			get { return (DeathBenefitType)_deathBenefit; }
			set { _deathBenefit = (int)value; }
		}

		public EtpCodeType? EtpCode
		{
			get { return _etpCode; }
			set { _etpCode = value; }
		}

		#endregion

		#region ValueObjectBase, IValueObject, IDomainObject Overrides

		protected override bool ValueEquals(EtpDetailsVO other)
		{
			// Compares this instance's fields with the other's properties. _etpCode ==
			// other.EtpCode uses lifted equality, so two null codes match.
			return (_paymentDate == other.PaymentDate
				&& _isTransitional == other.IsTransitional
				&& _isFromEarlyIncomeYear == other.IsFromEarlyIncomeYear
				&& _deathBenefit == (int)other.DeathBenefit
				&& _etpCode == other.EtpCode);
		}

		protected override int HashCode()
		{
			var hashGenerator = new HashGenerator();
			// Includes the same five values that ValueEquals compares, in a fixed order.
			hashGenerator.Include(PaymentDate).Include(IsTransitional).Include(IsFromEarlyIncomeYear).Include(DeathBenefit).Include(EtpCode);

			return hashGenerator.GetHashCode();
		}
		#endregion

		#region ICloneable<T> Members

		public EtpDetailsVO Clone()
		{
			return new EtpDetailsVO(this);
		}

		ISAPIEtpDetails ICloneable<ISAPIEtpDetails>.Clone()
		{
			return Clone();
		}

		#endregion
	}

	/// <summary>
	/// Payment summary contact details for the company. The default constructor leaves every string
	/// field null and AbnBranch at 0. Each setter stores the value and then raises
	/// SendObjectPropertyChanged with the property name.
	/// </summary>
	[Serializable]
	public class PaymentSummaryCompanyContactDetailsVO : ValueObjectBase<PaymentSummaryCompanyContactDetailsVO>, ICloneable<PaymentSummaryCompanyContactDetailsVO>, ISAPIPaymentSummaryCompanyContactDetails, IPaymentSummaryCompanyContactDetails, ICloneable<ISAPIPaymentSummaryCompanyContactDetails>
	{
		#region Fields
		#region Other
		private string _name;
		private string _phone;
		private string _fax;
		private string _email;
		private string _abnOrWpn;
		/// <summary>
		/// Branch number kept as an int, separate from the string AbnOrWpn, and compared as part of
		/// equality.
		/// </summary>
		private int _abnBranch;
		private string _authorizedSignatory;

		#endregion
		#endregion

		#region Constructors, destructors, etc...

		public PaymentSummaryCompanyContactDetailsVO()
		{

		}

		public PaymentSummaryCompanyContactDetailsVO(PaymentSummaryCompanyContactDetailsVO other)
		{
			// Strings are immutable and copied by reference, so a later assignment on other does
			// not show through in this copy. Fields are set directly, so no notifications fire
			// while the copy is built.
			_name = other.Name;
			_phone = other.Phone;
			_fax = other.Fax;
			_email = other.Email;
			_abnOrWpn = other.AbnOrWpn;
			_abnBranch = other.AbnBranch;
			_authorizedSignatory = other.AuthorizedSignatory;
		}
		#endregion

		#region Properties

		#endregion



		public string Name
		{
			get { return _name; }
			// The notification goes out after the field is stored, so a listener that reads Name
			// sees the new value.
			set { _name = value; SendObjectPropertyChanged("Name"); }
		}

		public string Phone
		{
			get { return _phone; }
			set { _phone = value; SendObjectPropertyChanged("Phone"); }
		}

		public string Fax
		{
			get { return _fax; }
			set { _fax = value; SendObjectPropertyChanged("Fax"); }
		}

		public string Email
		{
			get { return _email; }
			set { _email = value; SendObjectPropertyChanged("Email"); }
		}

		public string AbnOrWpn
		{
			get { return _abnOrWpn; }
			set { _abnOrWpn = value; SendObjectPropertyChanged("AbnOrWpn"); }
		}

		public int AbnBranch
		{
			get { return _abnBranch; }
			set { _abnBranch = value; SendObjectPropertyChanged("AbnBranch"); }
		}

		public string AuthorizedSignatory
		{
			get { return _authorizedSignatory; }
			set { _authorizedSignatory = value; SendObjectPropertyChanged("AuthorizedSignatory"); }
		}

		#region ICloneable<T> Members

		/// <summary>
		/// Forwards to the public Clone so both clone paths go through the copy constructor.
		/// </summary>
		ISAPIPaymentSummaryCompanyContactDetails VALNEVIK.Huxley.API.Core.ICloneable<ISAPIPaymentSummaryCompanyContactDetails>.Clone()
		{
			return Clone();
		}

		public PaymentSummaryCompanyContactDetailsVO Clone()
		{
			return new PaymentSummaryCompanyContactDetailsVO(this);
		}

		#endregion

		#region ValueObjectBase, IValueObject, IDomainObject Overrides

		protected override bool ValueEquals(PaymentSummaryCompanyContactDetailsVO other)
		{
			// String == compares values and accepts nulls, so a fresh instance with all-null
			// fields equals another fresh instance.
			return (Name == other.Name && Phone == other.Phone && Fax == other.Fax
				&& Email == other.Email && AbnOrWpn == other.AbnOrWpn && AbnBranch == other.AbnBranch && AuthorizedSignatory == other.AuthorizedSignatory);
		}

		protected override int HashCode()
		{
			var hashGenerator = new HashGenerator();
			// Includes every field that ValueEquals compares, in a fixed order.
			hashGenerator.Include(Name).Include(Phone).Include(Fax).Include(Email).Include(AbnOrWpn).Include(AbnBranch).Include(AuthorizedSignatory);

			return hashGenerator.GetHashCode();
		}
		#endregion
	}

	/// <summary>
	/// Payment summary name and address for the company. As with the company contact details, the
	/// default constructor leaves all eight strings null.
	/// </summary>
	[Serializable]
	public class PaymentSummaryCompanyDetailsVO : ValueObjectBase<PaymentSummaryCompanyDetailsVO>, ICloneable<PaymentSummaryCompanyDetailsVO>, ISAPIPaymentSummaryCompanyDetails, IPaymentSummaryCompanyDetails, ICloneable<ISAPIPaymentSummaryCompanyDetails>
	{
		#region Fields
		#region Other
		private string _companyName;
		private string _tradingName;
		private string _streetAddress1;
		private string _streetAddress2;
		private string _city;
		private string _state;
		private string _postcode;
		private string _country;
		#endregion
		#endregion

		#region Constructors, destructors, etc...
		public PaymentSummaryCompanyDetailsVO()
		{

		}

		public PaymentSummaryCompanyDetailsVO(PaymentSummaryCompanyDetailsVO other)
		{
			// Assigns the backing fields directly, so building the copy raises no property change
			// notifications.
			_companyName = other.CompanyName;
			_tradingName = other.TradingName;
			_streetAddress1 = other.StreetAddress1;
			_streetAddress2 = other.StreetAddress2;
			_city = other.City;
			_state = other.State;
			_postcode = other.Postcode;
			_country = other.Country;
		}

		#endregion

		#region Properties

		public string CompanyName
		{
			get { return _companyName; }
			set { _companyName = value; SendObjectPropertyChanged("CompanyName"); }
		}

		public string TradingName
		{
			get { return _tradingName; }
			set { _tradingName = value; SendObjectPropertyChanged("TradingName"); }
		}

		public string StreetAddress1
		{
			get { return _streetAddress1; }
			set { _streetAddress1 = value; SendObjectPropertyChanged("StreetAddress1"); }
		}

		public string StreetAddress2
		{
			get { return _streetAddress2; }
			set { _streetAddress2 = value; SendObjectPropertyChanged("StreetAddress2"); }
		}

		public string City
		{
			get { return _city; }
			set { _city = value; SendObjectPropertyChanged("City"); }
		}

		public string State
		{
			get { return _state; }
			set { _state = value; SendObjectPropertyChanged("State"); }
		}

		public string Postcode
		{
			get { return _postcode; }
			set { _postcode = value; SendObjectPropertyChanged("Postcode"); }
		}

		public string Country
		{
			get { return _country; }
			set { _country = value; SendObjectPropertyChanged("Country"); }
		}

		#endregion

		#region ICloneable<T> Members

		ISAPIPaymentSummaryCompanyDetails VALNEVIK.Huxley.API.Core.ICloneable<ISAPIPaymentSummaryCompanyDetails>.Clone()
		{
			return Clone();
		}

		public PaymentSummaryCompanyDetailsVO Clone()
		{
			return new PaymentSummaryCompanyDetailsVO(this);
		}

		#endregion

		#region ValueObjectBase, IValueObject, IDomainObject Overrides

		protected override bool ValueEquals(PaymentSummaryCompanyDetailsVO other)
		{
			// TradingName and StreetAddress2 take part like the other fields. An empty string in
			// one instance and null in the same field of another therefore makes the two unequal,
			// because "" == null is false.
			return (CompanyName == other.CompanyName && TradingName == other.TradingName && StreetAddress1 == other.StreetAddress1 && StreetAddress2 == other.StreetAddress2
						 && City == other.City && State == other.State && Postcode == other.Postcode && Country == other.Country);
		}

		protected override int HashCode()
		{
			var hashGenerator = new HashGenerator();
			hashGenerator.Include(CompanyName).Include(TradingName).Include(StreetAddress1).Include(StreetAddress2).Include(City).Include(State).Include(Postcode).Include(Country);

			return hashGenerator.GetHashCode();
		}
		#endregion
	}

	/// <summary>
	/// Termination details for an employee: date, who terminated, reason and method. The date
	/// constructor starts both strings as empty and the method as Unspecified. The parameterless
	/// constructor passes the value returned by DateUtility.NowForServices() as the date.
	/// </summary>
	[Serializable]
	public class EmployeeTerminationDetailsVO : ValueObjectBase<EmployeeTerminationDetailsVO>, ISAPIEmployeeTerminationDetails, IEmployeeTerminationDetails, ICloneable<ISAPIEmployeeTerminationDetails>, ICloneable<EmployeeTerminationDetailsVO>
	{
		#region Constructors, destructors, etc...

		/// <summary>
		/// Chains to the date constructor, so a default instance gets the same empty-string and
		/// Unspecified defaults.
		/// </summary>
		public EmployeeTerminationDetailsVO()
		: this(DateUtility.NowForServices())
		{
		}

		public EmployeeTerminationDetailsVO(DateTime terminationDate)
		{
			_terminationDate = terminationDate;
			// Empty strings rather than null matter here, because ValueEquals calls Equals on this
			// instance's TerminatedBy and TerminationReason.
			_terminatedBy = string.Empty;
			_terminationReason = string.Empty;
			_terminationMethod = EmployeeTerminationMethod.Unspecified;
		}

		public EmployeeTerminationDetailsVO(EmployeeTerminationDetailsVO other)
		{
			// Copies other's values as they stand, so if other holds a null TerminatedBy or
			// TerminationReason, the copy does too.
			_terminationDate = other.TerminationDate;
			_terminatedBy = other.TerminatedBy;
			_terminationReason = other.TerminationReason;
			_terminationMethod = other.TerminationMethod;
		}

		#endregion

		#region ICloneable Members

		ISAPIEmployeeTerminationDetails ICloneable<ISAPIEmployeeTerminationDetails>.Clone()
		{
			return Clone();
		}

		public EmployeeTerminationDetailsVO Clone()
		{
			return new EmployeeTerminationDetailsVO(this);
		}

		#endregion

		#region ValueObjectBase, IValueObject, IDomainObject Overrides

		protected override bool ValueEquals(EmployeeTerminationDetailsVO other)
		{
			// TerminatedBy and TerminationReason use instance Equals on this object's values, so
			// both must be non-null here; null on the other side simply compares unequal. DateTime
			// == compares ticks only, so two dates with the same ticks but a different Kind are
			// equal.
			return (TerminationDate == other.TerminationDate
				&& TerminatedBy.Equals(other.TerminatedBy)
				&& TerminationReason.Equals(other.TerminationReason)
				&& TerminationMethod == other.TerminationMethod);
		}

		protected override int HashCode()
		{
			var hashGenerator = new HashGenerator();
			// Includes the four values that ValueEquals compares.
			hashGenerator.Include(TerminationDate).Include(TerminatedBy).Include(TerminationReason).Include(TerminationMethod);

			return hashGenerator.GetHashCode();
		}
		#endregion
		#region Fields

		#region Other

		private DateTime _terminationDate;
		private string _terminatedBy;
		private string _terminationReason;
		private EmployeeTerminationMethod _terminationMethod;

		#endregion

		#endregion

		#region Properties

		public DateTime TerminationDate
		{
			get { return _terminationDate; }
			set
			{
				_terminationDate = value;
				SendObjectPropertyChanged("TerminationDate");
			}
		}

		public string TerminatedBy
		{
			get { return _terminatedBy; }
			set
			{
				_terminatedBy = value;
				SendObjectPropertyChanged("TerminatedBy");
			}
		}

		public EmployeeTerminationMethod TerminationMethod
		{
			get { return _terminationMethod; }
			set
			{
				_terminationMethod = value;
				SendObjectPropertyChanged("TerminationMethod");
			}
		}

		public string TerminationReason
		{
			get { return _terminationReason; }
			set
			{
				_terminationReason = value;
				SendObjectPropertyChanged("TerminationReason");
			}
		}

		#endregion
	}

	/// <summary>
	/// Payment summary contact and address details for the provider. Unlike the company types, the
	/// default constructor sets all twelve strings to empty, so a new instance starts with no null
	/// field.
	/// </summary>
	[Serializable]
	public class PaymentSummaryProviderContactDetailsVO : ValueObjectBase<PaymentSummaryProviderContactDetailsVO>, ICloneable<PaymentSummaryProviderContactDetailsVO>, ISAPIPaymentSummaryProviderContactDetails, IPaymentSummaryProviderContactDetails, ICloneable<ISAPIPaymentSummaryProviderContactDetails>
	{
		#region Fields
		#region Other
		private string _name;
		private string _phone;
		private string _fax;
		private string _email;
		private string _abnOrWpn;
		private string _fileReference;
		private string _address1;
		private string _address2;
		private string _city;
		private string _state;
		private string _postCode;
		private string _country;
		#endregion
		#endregion

		#region Constructors, destructors, etc...
		public PaymentSummaryProviderContactDetailsVO()
		{
			// Starting from empty strings means a default instance equals another default
			// instance. It differs from an instance whose fields were set to null, since "" ==
			// null is false.
			_name = string.Empty;
			_phone = string.Empty;
			_fax = string.Empty;
			_email = string.Empty;
			_abnOrWpn = string.Empty;
			_fileReference = string.Empty;
			_address1 = string.Empty;
			_address2 = string.Empty;
			_city = string.Empty;
			_state = string.Empty;
			_postCode = string.Empty;
			_country = string.Empty;
		}

		public PaymentSummaryProviderContactDetailsVO(PaymentSummaryProviderContactDetailsVO other)
		{
			// Copies straight into the backing fields, so no notifications fire while the copy is
			// built.
			_name = other.Name;
			_phone = other.Phone;
			_fax = other.Fax;
			_email = other.Email;
			_abnOrWpn = other.AbnOrWpn;
			_fileReference = other.FileReference;
			_address1 = other.Address1;
			_address2 = other.Address2;
			_city = other.City;
			_state = other.State;
			_postCode = other.PostCode;
			_country = other.Country;
		}

		#endregion

		#region Properties
		public string Name
		{
			get { return _name; }
			set { _name = value; SendObjectPropertyChanged("Name"); }
		}

		public string Phone
		{
			get { return _phone; }
			set { _phone = value; SendObjectPropertyChanged("Phone"); }
		}

		public string Fax
		{
			get { return _fax; }
			set { _fax = value; SendObjectPropertyChanged("Fax"); }
		}

		public string Email
		{
			get { return _email; }
			set { _email = value; SendObjectPropertyChanged("Email"); }
		}

		public string AbnOrWpn
		{
			get { return _abnOrWpn; }
			set { _abnOrWpn = value; SendObjectPropertyChanged("AbnOrWpn"); }
		}

		public string FileReference
		{
			get { return _fileReference; }
			set { _fileReference = value; SendObjectPropertyChanged("FileReference"); }
		}

		public string Address1
		{
			get { return _address1; }
			set { _address1 = value; SendObjectPropertyChanged("Address1"); }
		}

		public string Address2
		{
			get { return _address2; }
			set { _address2 = value; SendObjectPropertyChanged("Address2"); }
		}

		public string City
		{
			get { return _city; }
			set { _city = value; SendObjectPropertyChanged("City"); }
		}

		public string State
		{
			get { return _state; }
			set { _state = value; SendObjectPropertyChanged("State"); }
		}

		public string PostCode
		{
			get { return _postCode; }
			set { _postCode = value; SendObjectPropertyChanged("PostCode"); }
		}

		public string Country
		{
			get { return _country; }
			set { _country = value; SendObjectPropertyChanged("Country"); }
		}

		#endregion

		#region ICloneable<T> Members
		public PaymentSummaryProviderContactDetailsVO Clone()
		{
			return new PaymentSummaryProviderContactDetailsVO(this);
		}

		/// <summary>
		/// Forwards to the public Clone so the interface path also uses the copy constructor.
		/// </summary>
		ISAPIPaymentSummaryProviderContactDetails ICloneable<ISAPIPaymentSummaryProviderContactDetails>.Clone()
		{
			return Clone();
		}
		#endregion

		#region ValueObjectBase, IValueObject, IDomainObject Overrides

		protected override bool ValueEquals(PaymentSummaryProviderContactDetailsVO other)
		{
			// Compares all twelve fields with string ==, including FileReference, which has no
			// counterpart in the company contact type.
			return (Name == other.Name && Phone == other.Phone && Fax == other.Fax
				&& Email == other.Email && AbnOrWpn == other.AbnOrWpn && FileReference == other.FileReference && Address1 == other.Address1 && Address2 == other.Address2 && City == other.City
				&& State == other.State && PostCode == other.PostCode && Country == other.Country);
		}

		protected override int HashCode()
		{
			var hashGenerator = new HashGenerator();
			// Includes the same twelve fields as ValueEquals, in a fixed order.
			hashGenerator.Include(Name).Include(Phone).Include(Fax).Include(Email).Include(AbnOrWpn).Include(FileReference).Include(Address1).Include(Address2).Include(City).Include(State).Include(PostCode).Include(Country);

			return hashGenerator.GetHashCode();
		}
		#endregion
	}

	/// <summary>
	/// Payment summary name and address for the provider. Like the provider contact type, it
	/// defaults every string to empty, and it has no trading name field.
	/// </summary>
	[Serializable]
	public class PaymentSummaryProviderDetailsVO : ValueObjectBase<PaymentSummaryProviderDetailsVO>, ICloneable<PaymentSummaryProviderDetailsVO>, ISAPIPaymentSummaryProviderDetails, IPaymentSummaryProviderDetails, ICloneable<ISAPIPaymentSummaryProviderDetails>
	{
		#region Fields
		#region Other
		private string _companyName;
		private string _streetAddress1;
		private string _streetAddress2;
		private string _city;
		private string _state;
		private string _postcode;
		private string _country;
		#endregion
		#endregion

		#region Constructors, destructors, etc...
		public PaymentSummaryProviderDetailsVO()
		{
			_companyName = string.Empty;
			_streetAddress1 = string.Empty;
			_streetAddress2 = string.Empty;
			_city = string.Empty;
			_state = string.Empty;
			_postcode = string.Empty;
			_country = string.Empty;
		}

		/// <summary>
		/// Assigns the backing fields directly, so building the copy raises no notifications.
		/// </summary>
		public PaymentSummaryProviderDetailsVO(PaymentSummaryProviderDetailsVO other)
		{
			_companyName = other.CompanyName;
			_streetAddress1 = other.StreetAddress1;
			_streetAddress2 = other.StreetAddress2;
			_city = other.City;
			_state = other.State;
			_postcode = other.Postcode;
			_country = other.Country;
		}

		#endregion

		#region Properties


		public string CompanyName
		{
			get { return _companyName; }
			set { _companyName = value; SendObjectPropertyChanged("CompanyName"); }
		}

		public string StreetAddress1
		{
			get { return _streetAddress1; }
			set { _streetAddress1 = value; SendObjectPropertyChanged("StreetAddress1"); }
		}

		public string StreetAddress2
		{
			get { return _streetAddress2; }
			set { _streetAddress2 = value; SendObjectPropertyChanged("StreetAddress2"); }
		}

		public string City
		{
			get { return _city; }
			set { _city = value; SendObjectPropertyChanged("City"); }
		}

		public string State
		{
			get { return _state; }
			set { _state = value; SendObjectPropertyChanged("State"); }
		}

		public string Postcode
		{
			get { return _postcode; }
			set { _postcode = value; SendObjectPropertyChanged("Postcode"); }
		}

		public string Country
		{
			get { return _country; }
			set { _country = value; SendObjectPropertyChanged("Country"); }
		}
		#endregion

		#region ICloneable<T> Members

		ISAPIPaymentSummaryProviderDetails ICloneable<ISAPIPaymentSummaryProviderDetails>.Clone()
		{
			return Clone();
		}

		public PaymentSummaryProviderDetailsVO Clone()
		{
			return new PaymentSummaryProviderDetailsVO(this);
		}
		#endregion

		#region ValueObjectBase, IValueObject, IDomainObject Overrides

		protected override bool ValueEquals(PaymentSummaryProviderDetailsVO other)
		{
			// Compares all seven address and name fields with string ==, so null and empty in the
			// same field compare unequal.
			return (CompanyName == other.CompanyName && StreetAddress1 == other.StreetAddress1 && StreetAddress2 == other.StreetAddress2 && City == other.City
					 && State == other.State && Postcode == other.Postcode && Country == other.Country);
		}

		protected override int HashCode()
		{
			var hashGenerator = new HashGenerator();
			hashGenerator.Include(CompanyName).Include(StreetAddress1).Include(StreetAddress2).Include(City).Include(State).Include(Postcode).Include(Country);

			return hashGenerator.GetHashCode();
		}
		#endregion
	}

	/// <summary>
	/// Generic base for a payroll category reference: a category type from TEnumType plus an
	/// integer id, with an IsUserDefined flag. Equality and hashing cover only the type and the id,
	/// so two references that differ only in IsUserDefined are equal. TCloneable must have a
	/// parameterless constructor, which Clone uses to build the copy.
	/// </summary>
	[Serializable]
	public abstract class PayrollCategoryRefBaseVO<TEnumType, TCloneable> : ValueObjectBase<PayrollCategoryRefBaseVO<TEnumType, TCloneable>>, IPayrollCategoryRef<TEnumType>, IPayrollCategoryRef, ICloneable<TCloneable>
		where TEnumType: IConvertible
		where TCloneable: IPayrollCategoryRef<TEnumType>, new()
	{
		#region fields

		private int _payrollCategoryId;

		private TEnumType _payrollCategoryType;

		#endregion

		#region Constructor and default constructor

		public PayrollCategoryRefBaseVO()
			: this(default(TEnumType), 0) {}

		public PayrollCategoryRefBaseVO(PayrollCategoryRefBaseVO<TEnumType, TCloneable> other)
			: this(other.PayrollCategoryTypeEnum, other.PayrollCategoryId) {}

		public PayrollCategoryRefBaseVO(TEnumType type, int payrollCategoryId)
		{
			// Sets the backing fields directly. The parameterless and copy constructors both chain
			// here, the first with default(TEnumType) and 0. Neither constructor sets
			// IsUserDefined, so it starts false.
			_payrollCategoryId = payrollCategoryId;
			_payrollCategoryType = type;
		}

		#endregion

		protected override int HashCode()
		{
			var hash = new HashGenerator();
			// The type's integer value is shifted left by five bits before being included with the
			// id. For example, a type that converts to 3 contributes 96, and an id of 42 is then
			// included unchanged. ToInt32(null) passes no format provider.
			hash.Include((PayrollCategoryTypeEnum.ToInt32(null) << 5)).Include(PayrollCategoryId);
			return hash.GetHashCode();
		}

		protected override bool ValueEquals(PayrollCategoryRefBaseVO<TEnumType, TCloneable> other)
		{
			// The id is compared with == and the type with its Equals method; IsUserDefined is not
			// part of equality.
			return (this.PayrollCategoryId == other.PayrollCategoryId && PayrollCategoryTypeEnum.Equals(other.PayrollCategoryTypeEnum));
		}

		#region Properties

		public int PayrollCategoryId
		{
			get { return _payrollCategoryId; }
			set { _payrollCategoryId = value; }
		}

		public TEnumType PayrollCategoryTypeEnum
		{
			get { return _payrollCategoryType; }
			set { _payrollCategoryType = value; }
		}

		int IPayrollCategoryRef.PayrollCategoryTypeEnumAsInt
		{
			// Exposes the type through IPayrollCategoryRef as an int, using the same IConvertible
			// conversion as HashCode.
			get { return PayrollCategoryTypeEnum.ToInt32(null); }
		}

		public bool IsUserDefined { get; set; }
		#endregion

		/// <summary>
		/// A new TCloneable holding this reference's category type, id and user-defined flag.
		/// </summary>
		public virtual TCloneable Clone()
		{
			// Builds the copy through the IPayrollCategoryRef<TEnumType> members. Unlike the copy
			// constructor, this also carries IsUserDefined across.
			var clone = new TCloneable();
			clone.PayrollCategoryTypeEnum = PayrollCategoryTypeEnum;
			clone.PayrollCategoryId = PayrollCategoryId;
			clone.IsUserDefined = IsUserDefined;
			return clone;
		}
	}

	/// <summary>
	/// Adds a Description to the category reference. Description is not part of the inherited
	/// ValueEquals or HashCode, so two summaries that differ only in description are equal.
	/// </summary>
	[Serializable]
	public abstract class PayrollCategorySummaryBaseVO<TEnumType, TCloneable>: PayrollCategoryRefBaseVO<TEnumType, TCloneable>, IPayrollCategorySummary<TEnumType>
		where TEnumType: IConvertible
		where TCloneable: IPayrollCategoryRef<TEnumType>, new()
	{
		#region Constructor and default constructor
		public PayrollCategorySummaryBaseVO() { }

		public PayrollCategorySummaryBaseVO(TEnumType type, int payrollCategoryId, string desc)
			: base(type, payrollCategoryId)
		{
			// The base constructor has already stored the type and id; only the description is set
			// here.
			Description = desc;
		}

		#endregion

		public string Description { get; set; }

		public override TCloneable Clone()
		{
			// The base builds the TCloneable and copies type, id and IsUserDefined. Description is
			// copied only when TCloneable also implements IPayrollCategorySummary<TEnumType>;
			// otherwise the clone keeps whatever its own constructor set.
			var clone = base.Clone();
			var summary = clone as IPayrollCategorySummary<TEnumType>;
			if (summary != null)
			{
				summary.Description = Description;
			}
			return clone;
		}
	}
	/// <summary>
	/// Category reference over PayrollCategoryType that is its own clone target, so Clone returns a
	/// BasicPayrollCategoryRefVO. Clone's new() first sets Deduction, and the copied type then
	/// overwrites it.
	/// </summary>
	[Serializable]
	public class BasicPayrollCategoryRefVO: PayrollCategoryRefBaseVO<PayrollCategoryType, BasicPayrollCategoryRefVO>, IBasicPayrollCategoryRef
	{
		#region Constructor and default constructor
		public BasicPayrollCategoryRefVO()
		{
			// The base constructor first stores default(PayrollCategoryType) and id 0. This line
			// then replaces the type with Deduction, so a default instance is a Deduction
			// reference with id 0.
			PayrollCategoryTypeEnum = PayrollCategoryType.Deduction;
		}

		public BasicPayrollCategoryRefVO(PayrollCategoryType type, int payrollCategoryId)
		{
			// The base parameterless constructor runs first, and then both values are overwritten
			// through the properties; IsUserDefined stays false.
			PayrollCategoryTypeEnum = type;
			PayrollCategoryId = payrollCategoryId;
		}

		#endregion
	}
}

/*
 * Holds one address as a value object: fourteen string fields covering postal details, phone and
 * fax numbers, email and web addresses, a contact name and a salutation. Each property setter
 * stores a new value and raises a change notification through the base class only when the value
 * actually differs. Equality and hashing cover all fourteen fields, so two instances with the same
 * text compare equal. Copies come from the copy constructor, Clone or the duck-typed
 * CreateFromDynamic factory, and ToString renders only the postal fields as a multi-line block.
 */
using System;
using System.Linq;
using System.Text;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using VALNEVIK.Huxley.Utilities.General;
using ServiceAPI = VALNEVIK.Huxley.Services.API;

namespace VALNEVIK.Huxley.BusinessLayer.ValueObjects {
	[Serializable]
	public class AddressVO : ValueObjectBase<AddressVO>, ICloneable<AddressVO>, ISAPIAddress {
		/// <summary>
		/// Every field defaults to null and none is validated, so null, empty and any text are all
		/// allowed.
		/// </summary>
		private string _street, _city, _state, _postalCode, _country, _phone01, _phone02, _phone03, _fax, _email, _ccEmail, _webAddress, _contactName, _salutation;

		public AddressVO() {}

		/// <summary>
		/// Reads the source through its public getters. A null argument throws a
		/// NullReferenceException on the first read.
		/// </summary>
		public AddressVO(AddressVO other) {
			_street = other.Street;
			_city = other.City;
			_state = other.State;
			_postalCode = other.PostalCode;
			_country = other.Country;
			_phone01 = other.Phone01;
			_phone02 = other.Phone02;
			_phone03 = other.Phone03;
			_fax = other.Fax;
			_email = other.Email;
			_ccEmail = other.CCEmail;
			_webAddress = other.WebAddress;
			_contactName = other.ContactName;
			_salutation = other.Salutation;
		}

		/// <summary>
		/// Each member of the argument is bound at runtime, so a missing member or a value that
		/// cannot convert to string fails only when the call runs. It writes the backing fields
		/// directly, so no change notifications fire while the copy is built.
		/// </summary>
		public static AddressVO CreateFromDynamic(dynamic other) {
			var address = new AddressVO();
			address._street = other.Street;
			address._city = other.City;
			address._state = other.State;
			address._postalCode = other.PostalCode;
			address._country = other.Country;
			address._phone01 = other.Phone01;
			address._phone02 = other.Phone02;
			address._phone03 = other.Phone03;
			address._fax = other.Fax;
			address._email = other.Email;
			address._ccEmail = other.CCEmail;
			address._webAddress = other.WebAddress;
			address._contactName = other.ContactName;
			address._salutation = other.Salutation;
			return address;
		}

		public string Street {
			get { return _street; }
			set {
				// String inequality is an ordinal, case-sensitive value comparison, so setting the
				// same text again raises nothing. Changing null to an empty string still counts as
				// a change.
				if (_street != value)
				{
					_street = value;
					SendObjectPropertyChanged("Street");
				}
			}
		}

		public string City {
			get { return _city; }
			set {
				if (_city != value)
				{
					_city = value;
					SendObjectPropertyChanged("City");
				}
			}
		}

		public string State {
			get { return _state; }
			set {
				if (_state != value)
				{
					_state = value;
					SendObjectPropertyChanged("State");
				}
			}
		}

		public string PostalCode {
			get { return _postalCode; }
			set {
				if (_postalCode != value)
				{
					_postalCode = value;
					SendObjectPropertyChanged("PostalCode");
				}
			}
		}

		public string Country {
			get { return _country; }
			set {
				if (_country != value)
				{
					_country = value;
					SendObjectPropertyChanged("Country");
				}
			}
		}

		public string Phone01 {
			get { return _phone01; }
			set {
				if (_phone01 != value)
				{
					_phone01 = value;
					SendObjectPropertyChanged("Phone01");
				}
			}
		}

		public string Phone02 {
			get { return _phone02; }
			set {
				if (_phone02 != value)
				{
					_phone02 = value;
					SendObjectPropertyChanged("Phone02");
				}
			}
		}

		public string Phone03 {
			get { return _phone03; }
			set {
				if (_phone03 != value)
				{
					_phone03 = value;
					SendObjectPropertyChanged("Phone03");
				}
			}
		}

		public string Fax {
			get { return _fax; }
			set {
				if (_fax != value)
				{
					_fax = value;
					SendObjectPropertyChanged("Fax");
				}
			}
		}

		public string Email {
			get { return _email; }
			set {
				if (_email != value)
				{
					_email = value;
					SendObjectPropertyChanged("Email");
				}
			}
		}

		public string CCEmail {
			get { return _ccEmail; }
			set {
				if (_ccEmail != value)
				{
					_ccEmail = value;
					SendObjectPropertyChanged("CCEmail");
				}
			}
		}

		public string WebAddress {
			get { return _webAddress; }
			set {
				if (_webAddress != value)
				{
					_webAddress = value;
					SendObjectPropertyChanged("WebAddress");
				}
			}
		}

		public string ContactName {
			get { return _contactName; }
			set {
				if (_contactName != value)
				{
					_contactName = value;
					SendObjectPropertyChanged("ContactName");
				}
			}
		}

		public string Salutation {
			get { return _salutation; }
			set {
				if (_salutation != value)
				{
					_salutation = value;
					SendObjectPropertyChanged("Salutation");
				}
			}
		}

		/// <summary>
		/// Example: Street "1 Main St", City "Springfield", State "IL", PostalCode empty, Country
		/// "US" gives "1 Main St", a line break, "Springfield IL ", a line break, then "US". Phone,
		/// email and contact fields never appear in the output.
		/// </summary>
		public override string ToString() {
			bool hasLocality = false;
			var sb = new StringBuilder();
			if (!string.IsNullOrEmpty(Street))
			{
				sb.AppendLine(Street);
			}
			if (!string.IsNullOrEmpty(City))
			{
				hasLocality = true;
				sb.Append(City).Append(" ");
			}

			if (!string.IsNullOrEmpty(State))
			{
				hasLocality = true;
				sb.Append(State).Append(" ");
			}

			if (!string.IsNullOrEmpty(PostalCode))
			{
				hasLocality = true;
				sb.Append(PostalCode);
			}

			if (!string.IsNullOrEmpty(Country))
			{
				// Country gets its own line only after a city, state or postal code. With only
				// Street set, the newline AppendLine wrote after the street already separates the
				// two.
				if (hasLocality)
					{sb.AppendLine();}
				sb.Append(Country);
			}
			if (sb.Length > 0)
			{
				// Trim strips only the outer ends, such as the trailing newline when only Street
				// is set. Inner trailing spaces, like the one after "IL" above, remain.
				return sb.ToString().Trim();
			}
			return string.Empty;
		}

		/// <summary>
		/// Uses the same fields as ValueEquals, so equal instances hash equally. Add any new field
		/// to both lists.
		/// </summary>
		protected override int HashCode() {
			var hashGen = new HashGenerator();
			hashGen.Include(Street)
				.Include(City)
				.Include(State)
				.Include(PostalCode)
				.Include(Country)
				.Include(Phone01)
				.Include(Phone02)
				.Include(Phone03)
				.Include(Fax)
				.Include(Email)
				.Include(CCEmail)
				.Include(WebAddress)
				.Include(ContactName)
				.Include(Salutation);
			return hashGen.GetHashCode();
		}

		/// <summary>
		/// Comparison is ordinal and case-sensitive, and null differs from an empty string.
		/// </summary>
		protected override bool ValueEquals(AddressVO other) {
			return Street == other.Street
				&& City == other.City
				&& State == other.State
				&& PostalCode == other.PostalCode
				&& Country == other.Country
				&& Phone01 == other.Phone01
				&& Phone02 == other.Phone02
				&& Phone03 == other.Phone03
				&& Fax == other.Fax
				&& Email == other.Email
				&& CCEmail == other.CCEmail
				&& WebAddress == other.WebAddress
				&& ContactName == other.ContactName
				&& Salutation == other.Salutation;
		}

		ISAPIAddress ICloneable<ISAPIAddress>.Clone() {
			return Clone();
		}

		/// <summary>
		/// Copying the references is enough because strings are immutable.
		/// </summary>
		public AddressVO Clone() {
			return new AddressVO(this);
		}
	}
}

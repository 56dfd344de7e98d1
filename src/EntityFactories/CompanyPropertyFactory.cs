/*
 * Creates typed company property entries, one method for each value type: int, string, bool,
 * DateTime and float. Each method pairs a property name with a value and returns the matching
 * public API interface. This factory registers no type pairing.
 */
using System;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CompanyPropertyFactory : AggregateFactory<ISAPICompanyProperty, CompanyProperty>, ICompanyPropertyFactory
	{
		#region Constructor

		public CompanyPropertyFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile)
		{ }

		#endregion // Constructor

		/// <summary>
		/// Each typed method calls its own concrete class constructor, so the method the caller
		/// picks decides the value's type.
		/// </summary>
		public Huxley.API.Entities.ICompanyPropertyInt GetNewCompanyPropertyInt(string name, int value)
		{
			return new CompanyPropertyInt(name, value);
		}

		public Huxley.API.Entities.ICompanyPropertyString GetNewCompanyPropertyString(string name, string value)
		{
			return new CompanyPropertyString(name, value);
		}

		public Huxley.API.Entities.ICompanyPropertyBool GetNewCompanyPropertyBool(string name, bool value)
		{
			return new CompanyPropertyBool(name, value);
		}

		/// <summary>
		/// Passes the DateTime on as given; this method does not convert its kind or time zone.
		/// </summary>
		public Huxley.API.Entities.ICompanyPropertyDateTime GetNewCompanyPropertyDateTime(string name, DateTime value)
		{
			return new CompanyPropertyDateTime(name, value);
		}

		/// <summary>
		/// The floating-point property takes a float, not a double or decimal, so wider values lose
		/// precision when they are converted to the argument.
		/// </summary>
		public Huxley.API.Entities.ICompanyPropertyFloat GetNewCompanyPropertyFloat(string name, float value)
		{
			return new CompanyPropertyFloat(name, value);
		}
	}
}

namespace VALNEVIK.Huxley.BusinessLayer.Entities.ORMs.PetaPoco
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Allows control over the default mappings from POCO column / property name
	/// </summary>
	public interface IMapper
	{
		/// <summary>
		/// Given a type, fill in the poco table info (ti) with the table name and primary key column name
		/// </summary>
		/// <param name="t">The POCO class type</param>
		/// <param name="ti">Data structure to fill in with table name and primary key</param>
		void GetTableInfo(Type t, TableInfo ti);
 
		/// <summary>
		/// Given a property info, return the name of the database property, whether this is a results-only property (i.e. joint) via a 
		/// return value / out parameter.
		/// </summary>
		/// <param name="pi">Runtime property information about the DTO property we're reading from</param>
		/// <param name="columnName">Out: Data store field/column name</param>
		/// <param name="resultColumn">Out: Indicates whether the given property is only usable for results</param>
		/// <returns>True if we could successfully map the property to a data source column</returns>
		bool MapPropertyToColumn(PropertyInfo pi, ref string columnName, ref bool resultColumn);
 
		/// <summary>
		/// Given a property and object value, convert it from the datastore data into a POCO type.  Generally, if the property info type is the 
		/// same as the source type than no conversion will be attempted.  In this case, if that's not true, then it would prefer to perform
		/// the conversion
		/// </summary>
		/// <param name="pi">Runtime property information about the DTO property we're reading from</param>
		/// <param name="SourceType">Type of the source data</param>
		/// <returns>Delegate containing the conversion logic</returns>
		Func<object, object> GetFromDbConverter(PropertyInfo pi, System.Type SourceType);
 
		/// <summary>
		/// Given a type, useful for collections to determine the type of items that will be added to the target as the target at that point
		/// will be null.  This will return a conversion method for the given type to the type that the database can consume
		/// </summary>
		/// <param name="SourceType">Runtime type of the value</param>
		/// <returns>Delegate containing the conversion logic</returns>
		Func<object, object> GetToDbConverter(System.Type SourceType);
	}
 
	/// <summary>
	/// Adds the ability to define conversion methods by the destination type.  This is useful for some conversions, where as if you say take
	/// a POCO string property, and store it in something like decimal, then it could cause an OverflowException while parsing the property.
	/// DefaultMapper includes a base conversion method for the POCO type, value, mapper, tableinfo, and a generic conversion method given
	/// convention over configuration type of methods like ToTypeName or ConvertToTypeName.
	/// </summary>
	public interface IMapper2 : IMapper
	{
		/// <summary>
		/// Identical to GetFromDbConverter, but this allows us to override on destination 
		/// </summary>
		/// <param name="DestType">Destination type of the conversion</param>
		/// <param name="SourceType">Source type of the conversion</param>
		Func<object, object> GetFromDbConverter(System.Type DestType, System.Type SourceType);
	}
}

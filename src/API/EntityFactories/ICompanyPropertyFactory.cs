namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities;
    using Services.API.Entities;

    /// <summary>
    /// CompanyProperty factory to create CompanyProperty objects with convenient set methods.
    /// </summary>
    public interface ICompanyPropertyFactory : IAggregateFactory<ISAPICompanyProperty>
    {
		#region GetNewItem Methods
		/// <summary>
		/// Initialises a  ICompanyPropertyInt object with the specified name and value.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="value">The property value.</param>
		/// <returns>The newly built ICompanyPropertyInt object.</returns>
		ICompanyPropertyInt GetNewCompanyPropertyInt(string name, int value);

		/// <summary>
		/// Initialises a  ICompanyPropertyString object with the specified namne and Value.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="value">The property value.</param>
		ICompanyPropertyString GetNewCompanyPropertyString(string name, string value);

		/// <summary>
		/// Initialises a  ICompanyPropertyBool object with the specified namne and Value.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="value">The property value.</param>
		ICompanyPropertyBool GetNewCompanyPropertyBool(string name, bool value);

		/// <summary>
		/// Initialises a  ICompanyPropertyDateTime object with the specified namne and Value.
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="value">The property value.</param>
		ICompanyPropertyDateTime GetNewCompanyPropertyDateTime(string name, System.DateTime value);

		/// <summary>
		/// Initialises a  ICompanyPropertyFloat object with the specified name and Value
		/// </summary>
		/// <param name="name">The property name.</param>
		/// <param name="value">The property value.</param>
		ICompanyPropertyFloat GetNewCompanyPropertyFloat(string name, float value);
		#endregion
	}
}

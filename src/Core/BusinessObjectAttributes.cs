using System;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	/// <summary>
	///  (MapPropertyToAttribute) notifies mapper that the property uses a different name in the business model when being converted to the to service model.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal class MapPropertyToAttribute : System.Attribute
	{
		/// <summary>
		/// Holds the name given to the constructor; the mapper uses it instead of the property's
		/// own name when converting to the service model.
		/// </summary>
		public string PropertyName { get; private set; }
		internal MapPropertyToAttribute(string notifyAsName)
		{
			PropertyName = notifyAsName;
		}
	}

	/// <summary>
	///  (MapPropertyFromAttribute) notifies mapper that the property uses a different name in the business model when being converted from the service model.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal class MapPropertyFromAttribute : System.Attribute
	{
		/// <summary>
		/// Same role as MapPropertyTo, but read when converting from the service model to the
		/// business model.
		/// </summary>
		public string PropertyName { get; private set; }
		internal MapPropertyFromAttribute(string notifyAsName)
		{
			PropertyName = notifyAsName;
		}
	}

}

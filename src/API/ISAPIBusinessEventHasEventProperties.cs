using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
	/// <summary>
	/// Implemented by business events that carry a collection of event properties.
	/// </summary>
	public interface ISAPIBusinessEventHasEventProperties
	{
		/// <summary>
		/// Event properties for the Business Event.
		/// </summary>
		ICollection<EventProperty> EventProperty { get; set; }

	}
}

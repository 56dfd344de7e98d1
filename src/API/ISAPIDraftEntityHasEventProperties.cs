using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
	/// <summary>
	/// Implemented by draft entities that carry their own collection of properties.
	/// </summary>
	public interface ISAPIDraftEntityHasEventProperties
	{
		/// <summary>
		/// The Event Properties of the DraftEntity.
		/// </summary>
		ICollection<DraftEntityProperty> DraftEntityProperty { get; set; }

	}
}

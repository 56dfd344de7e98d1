/*
 * Base class for value objects: the sealed equality override casts the other object to T and
 * passes it to ValueEquals, which every subclass must implement.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using Newtonsoft.Json;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	[Serializable]
	public abstract class ValueObjectBase<T> : DomainObjectBase, IValueObject where T : ValueObjectBase<T>
	{
		protected override sealed bool ObjectEquals(DomainObjectBase other)
		{
			return ValueEquals( (T) other);
		}

		// Only value objects provide this
		protected abstract bool ValueEquals(T other);
	}
}

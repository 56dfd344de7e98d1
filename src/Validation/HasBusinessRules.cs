/*
 * Declares an attribute for classes only. It has no members.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Validation
{
    using System;

	[AttributeUsage(AttributeTargets.Class)]
	public class HasBusinessRules : Attribute
	{
	}
}

/*
 * Declares no eager-load queries of its own and relies on the base class's parameterless
 * constructor.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Core
{
	using VALNEVIK.Huxley.DataAccessLayer.Data;

	internal class EmptyEagerLoadConfiguration : EagerLoadConfiguration
	{
		public EmptyEagerLoadConfiguration()
		{
		}
	}
}

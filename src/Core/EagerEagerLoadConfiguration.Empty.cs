using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace NonDefaultNamespace.VALNEVIK.Huxley.BusinessLayer.Core
{
	partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
	{
	}
}

using System.Collections.Generic;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// The ids of an account and of the header accounts above it, which a balance change is
    /// applied to together.
    /// </summary>
    public interface IAccountHierarchy : IEnumerable<int>
    {
        int[] ToArray();
    }
}

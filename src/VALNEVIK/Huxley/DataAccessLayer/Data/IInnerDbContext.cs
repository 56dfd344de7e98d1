using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// A context that can open inner contexts on its options; their changes are merged into it
    /// when it submits.
    /// </summary>
    public interface IInnerDbContext
    {
        IEnumerable<DbContext> InnerDbContexts { get; }

        DbContext NewInnerDbContext();
    }
}

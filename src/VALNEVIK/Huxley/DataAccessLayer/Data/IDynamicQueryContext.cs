using System.Collections.Generic;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// Runs SQL texts on the session's connection; parameters are given as an object whose
    /// properties are named like the SQL parameters.
    /// </summary>
    public interface IDynamicQueryContext
    {
        IEnumerable<TResult> ExecuteQuery<TResult>(string query, object parameters = null);

        IEnumerable<object> ExecuteQuery(string query, object parameters = null);

        TResult ExecuteScalar<TResult>(string query, object parameters = null);

        IEnumerable<TResult> ExecuteDynamicQuery<TResult>(string query, params object[] parameters);
    }
}

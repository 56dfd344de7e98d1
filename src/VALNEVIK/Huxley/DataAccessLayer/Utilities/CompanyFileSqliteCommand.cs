using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// A command of a <see cref="CompanyFileSqliteConnection"/>: the reader it gives through
    /// <see cref="DbCommand"/> (the way Dapper and EF Core call it) is a
    /// <see cref="ModelTypedDataReader"/>. SQL Server's DATEADD names its date part as a bare word,
    /// which SQLite would read as a column; the command hands it on as text. SQL Server matches
    /// parameter names whatever their case and SQLite only exactly, so each parameter takes the
    /// name the text gives it.
    /// </summary>
    public class CompanyFileSqliteCommand : SqliteCommand
    {
        private static readonly Regex DateAddPart = new Regex(@"\bDATEADD\s*\(\s*([A-Za-z]+)\s*,", RegexOptions.IgnoreCase);

        public override string CommandText
        {
            get { return base.CommandText; }
            set { base.CommandText = value == null ? null : DateAddPart.Replace(value, "DATEADD('$1',"); }
        }

        public override SqliteDataReader ExecuteReader(CommandBehavior behavior)
        {
            foreach (SqliteParameter parameter in Parameters)
            {
                var used = Regex.Match(CommandText, "[@:$]" + Regex.Escape(parameter.ParameterName.TrimStart('@', ':', '$')) + @"\b", RegexOptions.IgnoreCase);
                if (used.Success)
                {
                    parameter.ParameterName = used.Value;
                }
            }
            return base.ExecuteReader(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new ModelTypedDataReader(ExecuteReader(behavior));
        }
    }
}

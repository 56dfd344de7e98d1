/*
 * Orders tax table versions by revision date, then by version number, so the newer of two tables
 * can be picked. Equality and hashing use the same two fields, which keeps them consistent with
 * the ordering.
 */
using System;

namespace VALNEVIK.Huxley.API.Services.PayrollAU
{
    /// <summary>
    /// The revision date and file version of a tax table file. A later revision date, then a
    /// higher version, is the newer table.
    /// </summary>
    [Serializable]
    public class TaxTableVersion : IComparable<TaxTableVersion>, IEquatable<TaxTableVersion>
    {
        public TaxTableVersion(DateTime revisionDate, int version)
        {
            RevisionDate = revisionDate;
            Version = version;
        }

        public DateTime RevisionDate { get; }

        public int Version { get; }

        public int CompareTo(TaxTableVersion other)
        {
            // A null other sorts below any instance.
            if (other == null) return 1;
            var byDate = RevisionDate.CompareTo(other.RevisionDate);
            // The version only breaks ties between equal dates, so a later date with v1 still
            // beats an earlier date with v9.
            return byDate != 0 ? byDate : Version.CompareTo(other.Version);
        }

        public bool Equals(TaxTableVersion other)
        {
            return other != null && RevisionDate == other.RevisionDate && Version == other.Version;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TaxTableVersion);
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, so equal versions land in the same
            // dictionary bucket.
            return HashCode.Combine(RevisionDate, Version);
        }

        public override string ToString()
        {
            return string.Format("{0:yyyy-MM-dd} v{1}", RevisionDate, Version);
        }
    }
}

using System.Collections.Generic;

namespace VALNEVIK.Huxley.Utilities.General
{
    /// <summary>
    /// Builds a hash code from the values that make up an object's value equality, in the order
    /// they are included: <c>new HashGenerator().Include(a).Include(b)</c>. A null value counts as 0.
    /// </summary>
    public class HashGenerator
    {
        private const int Seed = 17;
        private const int Multiplier = 31;

        private int _hash = Seed;

        public HashGenerator Include<T>(T value)
        {
            unchecked
            {
                _hash = _hash * Multiplier + (value == null ? 0 : EqualityComparer<T>.Default.GetHashCode(value));
            }
            return this;
        }

        public override int GetHashCode()
        {
            return _hash;
        }

        public override bool Equals(object obj)
        {
            return obj is HashGenerator other && other._hash == _hash;
        }

        public static implicit operator int(HashGenerator generator)
        {
            return generator == null ? 0 : generator._hash;
        }
    }
}

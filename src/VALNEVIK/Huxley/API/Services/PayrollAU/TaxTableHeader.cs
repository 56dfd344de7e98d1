using System;

namespace VALNEVIK.Huxley.API.Services.PayrollAU
{
    /// <summary>
    /// The header of a tax table file: the lowest product version that may load it, and its
    /// version.
    /// </summary>
    [Serializable]
    public class TaxTableHeader
    {
        public TaxTableHeader(string minProductVersion, TaxTableVersion taxTableVersion)
        {
            MinProductVersion = minProductVersion;
            TaxTableVersion = taxTableVersion;
        }

        /// <summary>Empty when the file does not state it.</summary>
        public string MinProductVersion { get; }

        public TaxTableVersion TaxTableVersion { get; }
    }
}

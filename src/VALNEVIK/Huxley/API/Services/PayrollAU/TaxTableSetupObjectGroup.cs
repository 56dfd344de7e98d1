using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Services.PayrollAU
{
    /// <summary>
    /// The lines of one tax table (scale) of a tax table file, in file order.
    /// </summary>
    [Serializable]
    public class TaxTableSetupObjectGroup
    {
        private readonly List<TaxTableLineItem> _lines = new List<TaxTableLineItem>();

        public TaxTableSetupObjectGroup(string key, TaxTableVersion version)
        {
            Key = key;
            Version = version;
        }

        public string Key { get; }

        public TaxTableVersion Version { get; }

        public IList<TaxTableLineItem> Lines
        {
            get { return _lines.AsReadOnly(); }
        }

        public void Add(TaxTableLineItem line)
        {
            if (line == null) throw new ArgumentNullException(nameof(line));
            _lines.Add(line);
        }
    }
}

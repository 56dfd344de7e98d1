using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.API.Services.PayrollAU
{
    /// <summary>
    /// A parsed tax table file: its header, its tables and the text it was read from.
    /// </summary>
    [Serializable]
    public class TaxTableDocument
    {
        public TaxTableDocument(TaxTableHeader header, IList<TaxTableSetupObjectGroup> taxTableSetUpObjects, string data)
        {
            Header = header;
            TaxTableSetUpObjects = taxTableSetUpObjects ?? new List<TaxTableSetupObjectGroup>();
            Data = data;
        }

        public TaxTableHeader Header { get; }

        public IList<TaxTableSetupObjectGroup> TaxTableSetUpObjects { get; }

        /// <summary>The file text as read (XML for a signed file).</summary>
        public string Data { get; }

        public TaxTableSetupObjectGroup GetGroup(string key)
        {
            return TaxTableSetUpObjects.FirstOrDefault(g => g.Key == key);
        }
    }
}

using System.Globalization;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Core
{
    /// <summary>
    /// The culture of a company file.
    /// </summary>
    public class Culture : ICulture
    {
        public Culture(CultureInfo cultureInfo)
        {
            CultureInfo = cultureInfo;
        }

        public CultureInfo CultureInfo { get; private set; }
    }
}

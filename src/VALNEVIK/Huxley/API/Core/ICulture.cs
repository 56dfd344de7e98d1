using System.Globalization;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The culture a company file formats numbers, dates and texts with.
    /// </summary>
    public interface ICulture
    {
        CultureInfo CultureInfo { get; }
    }
}

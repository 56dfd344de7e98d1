/*
 * Declares parsing tax table data into a TaxTableDocument, from either a string or a stream.
 */
using VALNEVIK.Huxley.API.Services.PayrollAU;
using System.IO;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
    public interface IPay2ValnevikParser
    {
        TaxTableDocument Parse(string taxTableData);
        TaxTableDocument Parse(Stream taxTableDataStream);
    }
}

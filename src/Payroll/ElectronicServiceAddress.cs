using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
  /// <summary>
  /// Represents an Electronic Service Address for an ATO requirement
  /// </summary>
  public class ElectronicServiceAddress : IElectronicServiceAddress
  {
    /// <summary>
    /// Alias of the electronic service address.
    /// </summary>
    public string Alias { get; set; }
  }
}

/*
 * An electronic service address, exposed only through its alias text.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface IElectronicServiceAddress
    {
        string Alias { get; set; }
    }
}

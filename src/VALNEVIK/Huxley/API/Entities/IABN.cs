/*
 * An ABN's number and branch, both held as settable strings.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IABN
    {
        string Number { get; set; }
        string Branch { get; set; }
    }
}

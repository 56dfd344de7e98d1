/*
 * A location contract exposing only a settable IAddress.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ILocation
    {
        IAddress Address { get; set; }
    }
}

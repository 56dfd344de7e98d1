/*
 * Pay method enum; its only named value, OnlineBanking, is zero.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum PayMethod
    {
        OnlineBanking,
    }
}

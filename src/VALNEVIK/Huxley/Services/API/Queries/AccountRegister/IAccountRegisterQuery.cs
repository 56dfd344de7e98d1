/*
 * Empty account register query contract, with no members and no base interfaces.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.AccountRegister
{
    public interface IAccountRegisterQuery
    {
    }
}

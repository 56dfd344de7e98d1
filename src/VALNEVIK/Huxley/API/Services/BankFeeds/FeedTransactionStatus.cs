/*
 * A bank feed transaction status enumeration that declares no named values.
 */
namespace VALNEVIK.Huxley.API.Services.BankFeeds
{
    public enum FeedTransactionStatus
    {
    }
}

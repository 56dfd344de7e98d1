namespace VALNEVIK.Huxley.API.Entities
{
    public enum JStatus
    {
        PendingReversal
    }
}

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// An amount that writes through to its owner when set.
    /// </summary>
    public interface IMutableAmount : IAmount
    {
        new decimal Value { get; set; }
    }
}

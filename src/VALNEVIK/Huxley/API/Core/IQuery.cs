namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A query built from criteria of type <typeparamref name="TCriterion"/>.
    /// </summary>
    public interface IQuery<TCriterion>
    {
        void Add(TCriterion criterion);
        void AddNot(TCriterion criterion);
    }
}

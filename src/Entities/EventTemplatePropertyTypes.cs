namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of an event template property: the kind of value it holds. None is the base
    /// property, as 6 is for every property table.
    /// </summary>
    public enum EventTemplatePropertyTypes
    {
        Int = 1,
        String = 2,
        Float = 3,
        Bool = 4,
        DateTime = 5,
        None = 6
    }
}

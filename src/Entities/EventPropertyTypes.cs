namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of an event property that holds a string (the other kinds are in
    /// EventPropertyType).
    /// </summary>
    public enum EventPropertyTypes
    {
        String = 2
    }
}

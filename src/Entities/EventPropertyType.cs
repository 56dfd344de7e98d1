namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of an event property: the kind of value it holds (2 is a string, see
    /// EventPropertyTypes; 6 the base property).
    /// </summary>
    public enum EventPropertyType
    {
        PropertyTypeInt = 1,
        PropertyTypeFloat = 3,
        PropertyTypeBool = 4,
        PropertyTypeDateTime = 5
    }
}

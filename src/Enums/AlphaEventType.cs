namespace VALNEVIK.Huxley.BusinessLayer.Enums
{
    /// <summary>
    /// Stored Type of the build item templates and their lines. The numbers follow the other
    /// event templates (inventory adjustment 11) and line templates (receive item 23, inventory
    /// adjustment 24).
    /// </summary>
    public enum AlphaEventType : byte
    {
        BuildItemEventTemplate = 10,
        BuildItemEventLineTemplate = 25
    }
}

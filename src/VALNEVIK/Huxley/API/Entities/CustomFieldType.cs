namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Kind of record a custom field belongs to. Values are the numbers stored in
    /// CustomField.FieldType; the code names none of them.
    /// </summary>
    public enum CustomFieldType
    {
    }
}

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Kind of record a custom list belongs to. Values are the numbers stored in
    /// CustomList.ListType; the code names none of them.
    /// </summary>
    public enum CustomListType
    {
    }
}

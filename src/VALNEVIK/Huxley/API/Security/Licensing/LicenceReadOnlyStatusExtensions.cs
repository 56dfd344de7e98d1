/*
 * Every status other than NotReadOnly counts as read-only, including undefined int values.
 */
namespace VALNEVIK.Huxley.API.Security.Licensing
{
    public static class LicenceReadOnlyStatusExtensions
    {
        public static bool IsReadOnly(this LicenceReadOnlyStatus status)
        {
            return status != LicenceReadOnlyStatus.NotReadOnly;
        }
    }
}

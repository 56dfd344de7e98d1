namespace VALNEVIK.Huxley.DataUpgrader
{
    /// <summary>
    /// Brings the schema of a company file to a schema major version.
    /// </summary>
    public interface IUpgrader
    {
        void Upgrade(int targetMajorVersion);
    }
}

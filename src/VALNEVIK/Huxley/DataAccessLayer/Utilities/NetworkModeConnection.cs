namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// A company file in a shared library folder, opened in network mode.
    /// </summary>
    public class NetworkModeConnection : ConnectionBase
    {
        public NetworkModeConnection(string databasePath)
            : base(databasePath)
        {
        }

        public override bool IsForInProcOrNetworkMode
        {
            get { return true; }
        }
    }
}

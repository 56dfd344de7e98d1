namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// An online company file reached through the cloud proxy; the data is read from its local
    /// working copy at the given path.
    /// </summary>
    public class CloudFileProxyConnection : ConnectionBase
    {
        public CloudFileProxyConnection(string localCopyPath)
            : base(localCopyPath)
        {
        }

        public override bool IsForInProcOrNetworkMode
        {
            get { return false; }
        }
    }
}

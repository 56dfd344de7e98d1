namespace VALNEVIK.Huxley.Utilities.ServiceContext
{
    /// <summary>
    /// Implemented by a service context that reaches its company files through a server: where the
    /// server is and whether it runs on this machine.
    /// </summary>
    public interface INetworkContext
    {
        string Host { get; }

        int Port { get; }

        bool IsLocalServer { get; }
    }
}

using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Progress reported by an archiving agent, in percent.
    /// </summary>
    public class AgentProgressEventArgs : EventArgs
    {
        public AgentProgressEventArgs(int percent)
        {
            Percent = percent;
        }

        public int Percent { get; }
    }
}

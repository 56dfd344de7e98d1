using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Progress of a long operation (such as a backup), in percent.
    /// </summary>
    public class PercentCompleteEventArgs : EventArgs
    {
        public PercentCompleteEventArgs(int percent)
        {
            Percent = percent;
        }

        public int Percent { get; }
    }
}

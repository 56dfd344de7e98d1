using System;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.ServiceModel.Common
{
    /// <summary>
    /// What this process knows about its sessions on company files.
    /// </summary>
    public static class CompanyFileSessionCache
    {
        private static readonly DateTime _startDateTime = DateUtility.NowForServices();

        /// <summary>
        /// When this process started serving company files (the service clock at the first use of
        /// this class). In network mode, login sessions created before it belong to an earlier
        /// holder of the file.
        /// </summary>
        public static DateTime StartDateTime
        {
            get { return _startDateTime; }
        }
    }
}

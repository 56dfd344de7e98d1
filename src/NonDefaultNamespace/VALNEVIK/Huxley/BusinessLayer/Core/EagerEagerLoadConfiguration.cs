namespace NonDefaultNamespace.VALNEVIK.Huxley.BusinessLayer.Core
{
    using global::VALNEVIK.Huxley.DataAccessLayer.Data;

    internal partial class EagerEagerLoadConfiguration : EagerLoadConfiguration
    {
        /// <summary>
        /// Include rules are fixed at construction, before any query uses this configuration.
        /// </summary>
        public EagerEagerLoadConfiguration()
        {
            // Runs on every new instance, so each configuration registers its includes once.
            SetupIncludes();
        }
    }
}

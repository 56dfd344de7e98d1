namespace VALNEVIK.Huxley.Utilities.Context
{
    public static class IdExtensions
    {
        /// <summary>
        /// Whether the key is that of an entity not saved yet: the store hands out positive keys,
        /// so 0 (a new entity, or the default of a lookup that found nothing) and below are new.
        /// </summary>
        public static bool IsNew(this int id)
        {
            return id <= 0;
        }

        /// <summary>
        /// No key at all counts as new too.
        /// </summary>
        public static bool IsNew(this int? id)
        {
            return !id.HasValue || id.Value.IsNew();
        }
    }
}

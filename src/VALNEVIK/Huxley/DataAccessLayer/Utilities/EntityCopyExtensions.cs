namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// <see cref="LinqEntityCopier"/> called on the target: line.CopyValueTypes(sourceLine).
    /// </summary>
    public static class EntityCopyExtensions
    {
        /// <summary>
        /// Copies the source's value-typed and string properties onto the target; with includeId
        /// false the target keeps its own key, so the copy stays a new entity.
        /// </summary>
        public static void CopyValueTypes(this object target, object source, bool includeId = true)
        {
            LinqEntityCopier.CopyValueTypes(target, source, includeId);
        }
    }
}

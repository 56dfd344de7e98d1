namespace VALNEVIK.Huxley.BusinessLayer
{
    /// <summary>
    /// Resolves service implementations at run time. The class constraint on T means only reference
    /// types can be resolved.
    /// </summary>
    public interface IIocContainer
    {
        /// <summary>
        /// Returns resolved implementation of class or interface of type T.
        /// </summary>
        /// <typeparam name="T">The class or interface to which desired implementation should be resolved to.</typeparam>
        /// <returns>Resolved concrete implementation of class or interface.</returns>
        T Resolve<T>() where T : class;
    }
}

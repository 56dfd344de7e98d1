namespace VALNEVIK.Huxley.BusinessLayer
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The object seen as <typeparamref name="T"/> (an interface it implements, or the class it
        /// is); throws InvalidCastException when it is not one.
        /// </summary>
        public static T As<T>(this object source)
        {
            return (T)source;
        }
    }
}

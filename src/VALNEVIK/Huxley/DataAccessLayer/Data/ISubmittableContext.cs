namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    public interface ISubmittableContext
    {
        /// <summary>
        /// Saves all queued changes to the database.
        /// </summary>
        bool SubmitChanges();
    }
}

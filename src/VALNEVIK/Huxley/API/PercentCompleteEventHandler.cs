/*
 * Handler for PercentComplete events, such as IBackupManager's backup progress.
 */
namespace VALNEVIK.Huxley.API
{
    public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);
}

/*
 * Receives a save's warnings; the handler sets e.Proceed to save anyway.
 */
namespace VALNEVIK.Huxley.API.Services.Core
{
    public delegate void WarningsConfirmationDelegate(WarningsConfirmationEventArgs e);
}

using System;

namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// What is to be done, or was done, with a transaction's form: printed, emailed, both or
    /// nothing. Stored as a short. Print and Email combine as flags, Both being the two together.
    /// </summary>
    [Flags]
    public enum DocumentAction
    {
        None = 0,
        Print = 1,
        Email = 2,
        Both = Print | Email,
        EmailAndPrint = Both,

        // Names the transactions use for their default when no delivery is stored: the form is
        // only saved, with nothing to print or email.
        DoNothing = None,
        NotRequired = None,
        NotDelivered = None,
        Save = None,
        Saved = None,
        Create = None,
        Quote = None,
        Action = None,
        Item = None,
        ProcessDocument = None
    }
}

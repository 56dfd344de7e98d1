namespace VALNEVIK.Huxley.API.Forms
{
    /// <summary>
    /// The kind of identifier a form's instant-payment (PayID) value is; stored as an int.
    /// </summary>
    public enum PayIdType
    {
    }
}

namespace VALNEVIK.Huxley.API.Configuration
{
    /// <summary>
    /// Products in ascending order of features, so a higher code includes the lower ones.
    /// </summary>
    public enum ProductCode
    {
        VALNEVIKMasterInvoicing = 1
    }
}

/*
 * Tax code kinds, with None at zero and no members for 1 or 2.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Stored in TaxCode.TaxCodeType; GST is 3.
    /// </summary>
    public enum TaxCodeType
    {
        None = 0,
        GST = 3,
        /// <summary>
        /// Members after GST count on from it, so Duty is 4 and Threshold 20; inserting one shifts
        /// every later stored value.
        /// </summary>
        Duty,
        ABN,
        CommonwealthBackPay,
        TFNFreeBackPay,
        Cash,
        GrossWithholding,
        Unknown,
        TFN,
        Medicare,
        Consolidated,
        Free,
        In,
        Linked,
        Out,
        PostEvent,
        Standard,
        Threshold
    }
}

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Names of the event properties (the Name column of EventProperty, the keys of an event's
    /// Properties dictionary).
    /// </summary>
    public static class EventPropertyKeys
    {
        public const string IsTaxInclusiveOnScreen = "IsTaxInclusiveOnScreen";
        public const string CanApplySurcharge = "CanApplySurcharge";
        public const string CanApplyBPay = "CanApplyBPay";
        public const string Layout = "Layout";
        public const string CreatedByScreen = "CreatedByScreen";
    }
}

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of a sale order property: the kind of value it holds; 6 is the base property.
    /// </summary>
    public static class SaleOrderPropertyType
    {
        public const int Int = 1;
        public const int String = 2;
        public const int Float = 3;
        public const int SaleOrderPropertyBool = 4;
        public const int DateTime = 5;
        public const int SaleOrderProperty = 6;
    }
}

/*
 * An immutable value of compliance region, product code and product level, compared by value. The
 * bool constructor maps true to Education and false to Standard, and the parameterless one uses
 * the None region, the default code and Standard.
 */
using System;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Framework.Core
{
    /// <summary>
    /// An immutable product profile. The default profile has no compliance region and no product.
    /// </summary>
    [Serializable]
    public class ProductProfile : IProductProfile
    {
        public ProductProfile()
            : this(ComplianceRegion.None, default(ProductCode), false)
        {
        }

        public ProductProfile(ComplianceRegion complianceRegion, ProductCode productCode, bool isEducation)
            : this(complianceRegion, productCode, isEducation ? ProductLevel.Education : ProductLevel.Standard)
        {
        }

        public ProductProfile(ComplianceRegion complianceRegion, ProductCode productCode, ProductLevel level)
        {
            ComplianceRegion = complianceRegion;
            ProductCode = productCode;
            Level = level;
        }

        public ComplianceRegion ComplianceRegion { get; }

        public ProductCode ProductCode { get; }

        public ProductLevel Level { get; }

        public override bool Equals(object obj)
        {
            var other = obj as IProductProfile;
            // Any IProductProfile with the same three values is equal, not only this class.
            return other != null && other.ComplianceRegion == ComplianceRegion && other.ProductCode == ProductCode && other.Level == Level;
        }

        public override int GetHashCode()
        {
            // For example, with region 1, code 2 and level 0: 397 ^ 2 = 399, 399 * 397 = 158403,
            // and 158403 ^ 0 = 158403.
            return ((int)ComplianceRegion * 397 ^ (int)ProductCode) * 397 ^ (int)Level;
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", ComplianceRegion, ProductCode, Level);
        }
    }
}

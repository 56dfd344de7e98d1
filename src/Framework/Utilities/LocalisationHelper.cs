using System.Globalization;
using System.IO;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.Framework.Utilities
{
    /// <summary>
    /// The culture localised texts are read in, and the region's resources.
    /// </summary>
    public static class LocalisationHelper
    {
        /// <summary>
        /// Embedded resource holding the public certificate that tax table files are signed against.
        /// </summary>
        public const string TaxTableDataVerificationCertResource = "VALNEVIK.Huxley.BusinessLayer.Resources.TaxTableDataVerification.cer";

        /// <summary>
        /// Culture of localised texts; set by each company file as it sets up its culture, so it
        /// is the same for all of them.
        /// </summary>
        public static CultureInfo ResourceCulture { get; set; }

        /// <summary>
        /// The certificate that verifies the signature of tax table files. A build that ships
        /// none cannot verify any file, so every file is refused.
        /// </summary>
        public static byte[] GetTaxTableDataVerificationCert()
        {
            using (var stream = typeof(LocalisationHelper).Assembly.GetManifestResourceStream(TaxTableDataVerificationCertResource))
            {
                if (stream == null)
                {
                    throw new HuxleyServiceException(ExceptionCodes.InvalidTaxTableFileAuthenticity,
                        "No certificate to verify tax table files is shipped");
                }

                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }
    }
}

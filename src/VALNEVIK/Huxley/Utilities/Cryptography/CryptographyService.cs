using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.Utilities.Cryptography
{
    /// <summary>
    /// Checks XML signatures (XML-DSig), as on the tax table files.
    /// </summary>
    public class CryptographyService : ICryptographyService
    {
        /// <summary>
        /// True when <paramref name="document"/> carries exactly one enveloped signature and it was
        /// made with the key of <paramref name="certificate"/>. The certificate itself is trusted as
        /// given; its chain is not checked.
        /// </summary>
        public bool VerifyXmlDocument(X509Certificate2 certificate, XmlDocument document)
        {
            if (certificate == null) throw new ArgumentNullException(nameof(certificate));
            if (document == null) throw new ArgumentNullException(nameof(document));

            var signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1)
                return false;

            var signedXml = new SignedXml(document);
            signedXml.LoadXml((XmlElement)signatures[0]);
            return signedXml.CheckSignature(certificate, true);
        }
    }
}

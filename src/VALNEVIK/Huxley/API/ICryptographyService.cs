using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Checks the signature of signed documents (such as the tax table files).
    /// </summary>
    public interface ICryptographyService
    {
        bool VerifyXmlDocument(X509Certificate2 certificate, XmlDocument document);
    }
}

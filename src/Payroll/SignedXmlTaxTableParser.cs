/*
 * Parses a signed XML tax table only after its signature verifies. Both public overloads load the
 * text or stream into an XmlDocument and check it against the certificate from LocalisationHelper,
 * and only then pass that same document to XmlTaxTableParser, which reads the header and hands the
 * Body text to PlainTaxTableParser. A failed check throws a HuxleyServiceException with
 * InvalidTaxTableFileAuthenticity, and nothing is parsed.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Services.PayrollAU;
using VALNEVIK.Huxley.BusinessLayer.Framework.Utilities;
using VALNEVIK.Huxley.Utilities.Cryptography;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
	public class SignedXmlTaxTableParser : IPay2ValnevikParser
	{
		private readonly ICryptographyService _cryptographyService;
		private readonly XmlTaxTableParser _xmlTaxTableParser;

		public SignedXmlTaxTableParser()
			: this(new CryptographyService(), new XmlTaxTableParser(new PlainTaxTableParser()))
		{
		}

		/// <summary>
		/// Lets a caller supply the verification service and the inner parser; the public
		/// constructor wires in the default implementations.
		/// </summary>
		internal SignedXmlTaxTableParser(ICryptographyService cryptographyService, XmlTaxTableParser xmlTaxTableParser)
		{
			_cryptographyService = cryptographyService;
			_xmlTaxTableParser = xmlTaxTableParser;
		}

		public TaxTableDocument Parse(string taxTableData)
		{
			var signedXmlDocument = new XmlDocument();
			signedXmlDocument.LoadXml(taxTableData);

			return Parse(signedXmlDocument);
		}

		public TaxTableDocument Parse(Stream taxTableDataStream)
		{
			var signedXmlDocument = new XmlDocument();
			signedXmlDocument.Load(taxTableDataStream);

			return Parse(signedXmlDocument);
		}

		private TaxTableDocument Parse(XmlDocument signedXmlDocument)
		{
			RejectInvalidSignature(signedXmlDocument);
			
			return _xmlTaxTableParser.Parse(signedXmlDocument);
		}
		
		private void RejectInvalidSignature(XmlDocument signedXmlDocument)
		{	     
			var x509Cert = new X509Certificate2(LocalisationHelper.GetTaxTableDataVerificationCert());
			var isValidSignature = _cryptographyService.VerifyXmlDocument(x509Cert, signedXmlDocument);

			if (!isValidSignature)
			{
				throw new HuxleyServiceException(ExceptionCodes.InvalidTaxTableFileAuthenticity, "Unknown Digital Signature");
			}
		}
	}
}

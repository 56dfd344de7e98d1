/*
 * Parses an XML tax table whose root holds a Header and a Body element. The header gives the
 * minimum product version, an integer version and the revision date. The Body's text is a plain
 * fixed-width table handed to PlainTaxTableParser, whose groups are kept while its own header is
 * discarded. The document's InnerXml is stored as the raw data.
 */
using System.Collections.Generic;
using System.IO;
using VALNEVIK.Huxley.API.Services.PayrollAU;
using System;
using System.Xml;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
	/// <summary>
	/// Parses an xml tax table file
	/// </summary>
	public class XmlTaxTableParser : IPay2ValnevikParser
	{
		private readonly PlainTaxTableParser plainTaxTableParser;

		public XmlTaxTableParser(PlainTaxTableParser plainTaxTableParser)
		{
			this.plainTaxTableParser = plainTaxTableParser;
		}

		public virtual TaxTableDocument Parse(string taxTableData)
		{
			var signedXmlDocument = new XmlDocument();
			signedXmlDocument.LoadXml(taxTableData);

			return Parse(signedXmlDocument);
		}

		public virtual TaxTableDocument Parse(Stream taxTableDataStream)
		{
			var signedXmlDocument = new XmlDocument();
			signedXmlDocument.Load(taxTableDataStream);

			return Parse(signedXmlDocument);
		}

		public TaxTableDocument Parse(XmlDocument xmlDocument)
		{
			var taxTableHeader = ParseHeader(xmlDocument);
			var taxTableSetupObjectGroups = ParseTaxTableSetupObjectGroup(xmlDocument);
			return new TaxTableDocument(taxTableHeader, taxTableSetupObjectGroups, xmlDocument.InnerXml);
		}

		private static TaxTableHeader ParseHeader(XmlDocument xmlDoc)
		{
			// The element indexer gives null for a missing child, so an absent Header,
			// MinProductVersion, Version or RevisionDate throws NullReferenceException below.
			var taxTableHeader = xmlDoc.DocumentElement["Header"];

			var minProductVersion = taxTableHeader["MinProductVersion"].InnerText;
			var taxTableVersion = int.Parse(taxTableHeader["Version"].InnerText);
			// Parsed with the current culture, unlike the plain parser's fixed en-US date.
			var revisionDate = DateTime.Parse(taxTableHeader["RevisionDate"].InnerText);

			return new TaxTableHeader(minProductVersion, new TaxTableVersion(revisionDate, taxTableVersion));
		}

		private IList<TaxTableSetupObjectGroup> ParseTaxTableSetupObjectGroup(XmlDocument xmlDocument)
		{
			var body = xmlDocument.DocumentElement["Body"].InnerText;
			// The groups returned carry the version the plain parser builds from the body's own
			// leading date and file version 1, not the version read from this header.
			var plainTaxTable = plainTaxTableParser.Parse(body);

			return plainTaxTable.TaxTableSetUpObjects;
		}
	}
}

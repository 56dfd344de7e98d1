/*
 * Parses a fixed-width text tax table: the first 8 characters hold the revision date, a
 * 159-character header after them is skipped, and the rest is cut into 53-character lines. Each
 * line becomes a TaxTableLineItem and is grouped by its key into TaxTableSetupObjectGroup objects
 * that share one TaxTableVersion, built from the revision date and a fixed file version of 1. The
 * stream overload decodes the bytes as UTF-8 and then follows the same string path, and the raw
 * text is kept in the resulting TaxTableDocument.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using VALNEVIK.Huxley.API.Services.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
	/// <summary>
	/// Parses a plain text tax table file
	/// </summary>
	public class PlainTaxTableParser : IPay2ValnevikParser
	{
		private const string UnknownMinRequiredProductVersion = "";
		private const int UnknownFileVersion = 1;
		private const int RevisionDateStartIndex = 0;
		private const int RevisionDateByteCount = 8;
		private const int HeaderByteCount = 159;
		private const int TaxTableLineByteCount = 53;

		/// <summary>
		/// A fixed culture, so the date text is read the same way whatever the machine's regional
		/// settings.
		/// </summary>
		private readonly CultureInfo RevisionDateTimeCultureInfo = new CultureInfo("en-US");

		public virtual TaxTableDocument Parse(string taxTableData)
		{
			return ParseFromString(taxTableData);
		}

		public virtual TaxTableDocument Parse(Stream taxTableDataStream)
		{
			var dataLength = (int) taxTableDataStream.Length;
			var bytes = new byte[dataLength];
			taxTableDataStream.Position = 0;
			taxTableDataStream.Read(bytes, 0, dataLength);
			
			var taxTableString = Encoding.UTF8.GetString(bytes);
			return ParseFromString(taxTableString);
		}

		private TaxTableDocument ParseFromString(string taxTableData)
		{
			var taxTableHeader = ParseHeader(taxTableData);
			var taxTableSetuObjectGroups = ParseTaxTableSetupObjectGroups(taxTableData, taxTableHeader.TaxTableVersion);
			return new TaxTableDocument(taxTableHeader, taxTableSetuObjectGroups, taxTableData);
		}

		private TaxTableHeader ParseHeader(string data)
		{
			var revisionDate = GetRevisionDate(data);
			return new TaxTableHeader(UnknownMinRequiredProductVersion, new TaxTableVersion(revisionDate, UnknownFileVersion));
		}

		private DateTime GetRevisionDate(string data)
		{
			var revisionDateString = data.Substring(RevisionDateStartIndex, RevisionDateByteCount);
			return System.Convert.ToDateTime(revisionDateString, RevisionDateTimeCultureInfo);
		}

		private static IList<TaxTableSetupObjectGroup> ParseTaxTableSetupObjectGroups(string data, TaxTableVersion version)
		{
			var dict = new Dictionary<string, TaxTableSetupObjectGroup>();

			foreach (var taxTableLine in GetTaxTableLines(data))
			{
				var key = taxTableLine.GetKey();

				// Lines sharing a key go into one group, in the order they appear in the input.
				if (!dict.ContainsKey(key))
				{
					dict.Add(key, new TaxTableSetupObjectGroup(key, version));
				}

				dict[key].Add(taxTableLine);
			}

			return dict.Values.ToList();
		}

		private static IEnumerable<TaxTableLineItem> GetTaxTableLines(string data)
		{
			// Drops the date and header together, 8 + 159 = 167 characters; input shorter than 167
			// characters throws here.
			var dataWithoutHeader = data.Substring(RevisionDateByteCount + HeaderByteCount);

			var taxTableLineIndex = 0;
			var taxTableLines = new List<TaxTableLineItem>();

			while (HasMoreData(dataWithoutHeader, taxTableLineIndex))
			{
				var startIndexOfLine = taxTableLineIndex*TaxTableLineByteCount;
				var remainingBytes = dataWithoutHeader.Length - startIndexOfLine;
				// The last line may be short: with 120 characters left, lines start at 0, 53 and
				// 106, and the third takes only 14.
				var numberOfBytesToGet = System.Math.Min(TaxTableLineByteCount, remainingBytes);

				var dataLine = dataWithoutHeader.Substring(startIndexOfLine, numberOfBytesToGet);
				var taxTableLine = new TaxTableLineItem(dataLine);

				// Lines whose key is null or empty are skipped.
				if (!string.IsNullOrEmpty(taxTableLine.GetKey()))
				{
					taxTableLines.Add(taxTableLine);
				}

				taxTableLineIndex++;
			}

			return taxTableLines;
		}

		private static bool HasMoreData(string linesData, int nextLineIndex)
		{
			return nextLineIndex*TaxTableLineByteCount < linesData.Length;
		}
	}
}

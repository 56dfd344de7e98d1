/*
 * Reads a tax table file from disk and parses it with the injected parser; Get builds a reader
 * that expects signed XML.
 */
using System;
using System.IO;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Services.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.Payroll
{
	public class TaxTableFileReader
	{
		private readonly IPay2ValnevikParser _pay2ValnevikParser;
		
		public TaxTableFileReader(IPay2ValnevikParser pay2ValnevikParser)
		{
			_pay2ValnevikParser = pay2ValnevikParser;
		}
			 
		public virtual TaxTableDocument Read(string taxTableFilePath)
		{	 
			// Checked outside the try block, so a missing file throws TaxTableNotFound rather than
			// being wrapped.
			RejectIfFileDoesNotExist(taxTableFilePath);
 
			try
			{
				var taxTableData = File.ReadAllText(taxTableFilePath);
				return _pay2ValnevikParser.Parse(taxTableData);
			}
			catch(Exception ex)
			{
				// Any read or parse failure, including a rejected signature, is rethrown as
				// TaxTableReadError with the original as the inner exception.
				throw new HuxleyServiceException(ExceptionCodes.TaxTableReadError, ex);
			}
		}

		public virtual TaxTableDocument Parse(string xml)
		{
			return _pay2ValnevikParser.Parse(xml);
		}

		private static void RejectIfFileDoesNotExist(string taxTableFilePath)
		{
			if (!File.Exists(taxTableFilePath))
			{
				throw new HuxleyServiceException(ExceptionCodes.TaxTableNotFound);
			}
		}

		public static TaxTableFileReader Get()
		{
		    return new TaxTableFileReader(new SignedXmlTaxTableParser());
		}
	}
}

/*
 * Builds the spread and margin profile endpoints by resolving fixed relative paths against the
 * given base URI.
 */
using System;

namespace Swan.Public.Api.Trading.Client.v001.FinancialProfile
{
	internal class FinancialProfileClientConfiguration
	{
		public Uri SpreadsUri { get; set; }
		public Uri MarginsUri { get; set; }

		public FinancialProfileClientConfiguration(Uri baseUri)
		{
			SpreadsUri = new Uri(baseUri, "FinancialProfile/Spreads");
			MarginsUri = new Uri(baseUri, "FinancialProfile/Margins");
		}
	}
}

/*
 * Turns one streamed Lightstreamer update into a PositionDto. FieldNames lists the base class's
 * standard names followed by the keys declared here. GetData reads each value back by position
 * through the matching index constants. Every position field is read with a non-nullable getter,
 * so the position is always built and no field is treated as optional.
 */
using System.Globalization;

using Lightstreamer.DotNet.Client;

using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Model.v001.Booking;
// ReSharper disable UnusedMember.Local

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
	internal class PositionDeserializer : Deserializer<PositionDto>
	{
		protected const string IdentifierSurrogateId = "id.sid";
		protected const string ClientAccountId = "caid";
		protected const string TradingAccountId = "taid";
		protected const string MarketId = "mid";
		protected const string MarketName = "mn";
		protected const string Quantity = "q";
		protected const string CurrentPrice = "cp";
		protected const string OpenPnL = "opl";
		protected const string CurrencyId = "cid";
		protected const string MarginRequirement = "mr";
		protected const string Status = "s";

		private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

		/// <summary>
		/// Positions start at 6, after the standard names, and run in the same order as the Add
		/// calls in FieldNames. Changing one list without the other makes GetData read the wrong
		/// field.
		/// </summary>
		protected const int IdentifierSurrogateIdIndex = 6;
		protected const int ClientAccountIdIndex = 7;
		protected const int TradingAccountIdIndex = 8;
		protected const int MarketIdIndex = 9;
		protected const int MarketNameIndex = 10;
		protected const int QuantityIndex = 11;
		protected const int CurrentPriceIndex = 12;
		protected const int OpenPnLIndex = 13;
		protected const int CurrencyIdIndex = 14;
		protected const int MarginRequirementIndex = 15;
		protected const int StatusIndex = 16;

		public override LightstreamerMessage<PositionDto> GetData(IUpdateInfo serializedData)
		{
			// The raw surrogate id is wrapped in a PositionIdentifierDto before it is passed to
			// the DTO.
			var positionIdentifierSurrogateId = serializedData.GetLong(IdentifierSurrogateIdIndex);
			var positionIdentifier = new PositionIdentifierDto(positionIdentifierSurrogateId);
			var clientAccountId = serializedData.GetInt(ClientAccountIdIndex);
			var tradingAccountId = serializedData.GetInt(TradingAccountIdIndex);
			var marketId = serializedData.GetInt(MarketIdIndex);
			var marketName = serializedData.GetNewValue(MarketNameIndex);
			var quantity = serializedData.GetDecimal(QuantityIndex);
			var currentPrice = serializedData.GetDecimal(CurrentPriceIndex);
			var openPnL = serializedData.GetDecimal(OpenPnLIndex);
			var currencyId = serializedData.GetInt(CurrencyIdIndex);
			var marginRequirement = serializedData.GetDecimal(MarginRequirementIndex);
			var status = serializedData.GetEnum<PositionStatus>(StatusIndex);

			var position = new PositionDto(
				positionIdentifier,
				clientAccountId,
				tradingAccountId,
				marketId,
				marketName,
				quantity,
				currentPrice,
				openPnL,
				currencyId,
				marginRequirement,
				status
				);

			// The base class's GetMessage wraps the position together with the raw update into the
			// returned message.
			return GetMessage(position, serializedData);
		}

		public override string[] FieldNames
		{
			get
			{
				// A fresh list is built on each read, and its order must match the index constants
				// above.
				var fieldNames = GetStandardFieldNames();
				fieldNames.Add(IdentifierSurrogateId);
				fieldNames.Add(ClientAccountId);
				fieldNames.Add(TradingAccountId);
				fieldNames.Add(MarketId);
				fieldNames.Add(MarketName);
				fieldNames.Add(Quantity);
				fieldNames.Add(CurrentPrice);
				fieldNames.Add(OpenPnL);
				fieldNames.Add(CurrencyId);
				fieldNames.Add(MarginRequirement);
				fieldNames.Add(Status);

				return fieldNames.ToArray();
			}
		}
	}
}

using System;

namespace Swan.Api.Model
{
	/// <summary>
	/// Header names sent with API requests; changing a value changes the header name on the wire.
	/// </summary>
	internal class ApiConstants
	{
		public const string ApiAuthorizationHeader = "Authorization";
		public const string ApiAuthorizationBrokerHeader = "Broker";
		public const string ApiAuthorizationApiKeyHeader = "ApiKey";
		public const string ApiContentType = "Content-Type";
		public const string ApiContentEncoding = "Content-Encoding";
		public const string ApiClientIdentifier = "X-API-Client-Identifier";
		/// <summary>
		/// Version header; ApiVersion currently has only v001.
		/// </summary>
		public const string ApiVersionHeader = "X-API-Version";
		public const string ApiProductTypeHeader = "X-API-ProductType";
		public const string ApiTradingAccountIdHeader = "X-API-TradingAccountId";
		public const string ApiDeleteMetadata = "X-API-DeleteMetadata";
	}
}

using System.IO;
using ServiceStack.Text;

namespace Swan.Api.Client.Extensions
{
	/// <summary>
	/// Extension methods for JSON.
	/// </summary>
	internal static class JsonExtensions
	{
		/// <summary>
		/// Initializes the <see cref="JsonExtensions" /> class.
		/// </summary>
		static JsonExtensions()
		{
			// These settings are global to ServiceStack.Text for the whole process and take effect
			// on first use of this class.
			JsConfig.IncludeNullValues = true;
			JsConfig.ThrowOnError = true;
			JsConfig.DateHandler = DateHandler.ISO8601;
			// Enums go over the wire as numbers, so reordering enum members changes the serialized
			// values.
			JsConfig.TreatEnumAsInteger = true;
			JsConfig.ExcludeTypeInfo = true;
		}

		/// <summary>
		/// JSONs the serializer.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static string ToJson(this object value)
		{
			var json = ServiceStack.StringExtensions.ToJson<object>(value);

			return json;
		}

		/// <summary>
		/// JSONs the deserializer.
		/// </summary>
		/// <typeparam name="T">JSON deserialization target type.</typeparam>
		/// <param name="json">The json.</param>
		/// <returns>An object that is the result of parsing the JSON to <typeparamref name="T" />.</returns>
		public static T FromJson<T>(this string json)
		{
			// Handle the special case resulting from a NULL.
			if (json == "null")
			{
				json = null;
			}

			var result = ServiceStack.StringExtensions.FromJson<T>(json);

			return result;
		}

		/// <summary>
		/// JSONs the deserializer.
		/// </summary>
		/// <typeparam name="T">JSON deserialization target type.</typeparam>
		/// <param name="jsonStream">The json stream.</param>
		/// <returns>An object that is the result of parsing the JSON to <typeparamref name="T" />.</returns>
		public static T FromJson<T>(this Stream jsonStream)
		{
			// Disposes the caller's stream; it cannot be read again after this call.
			using (jsonStream)
			{
				var result = JsonSerializer.DeserializeFromStream<T>(jsonStream);

				return result;
			}
		}
	}
}

// Replacement of JsonFx (JsonFx.Json.JsonReader): hands on to System.Text.Json, public fields included.
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			ReadCommentHandling = JsonCommentHandling.Skip,
			AllowTrailingCommas = true
		};

		public static T Deserialize<T>(string value)
		{
			return JsonSerializer.Deserialize<T>(value, options);
		}
	}
}

// Stand-in for the JsonFx reader and writer, handing on to System.Text.Json with public fields included.
using System;
using System.Text.Json;

namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader
	{
		public static object Deserialize(string value, Type type)
		{
			return JsonSerializer.Deserialize(value, type, JsonWriter.options);
		}
	}

	public static class JsonWriter
	{
		internal static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string Serialize(object value)
		{
			return JsonSerializer.Serialize(value, options);
		}
	}
}

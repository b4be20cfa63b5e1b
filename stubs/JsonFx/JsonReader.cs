// Stand-in for JsonFx's JsonReader (JsonFx.Json): deserializes through Newtonsoft.Json (member names matched without regard to case; unknown members ignored).
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value);
		}
	}
}

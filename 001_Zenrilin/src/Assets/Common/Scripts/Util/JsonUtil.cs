namespace Assets.Common.Scripts.Util
{
    /// <summary>
    /// JSON helpers for the server's replies and the files kept on the device.
    /// </summary>
    public static class JsonUtil
    {
        /// <summary>
        /// Reads JSON text into T; names are matched to T's fields and properties.
        /// </summary>
        public static T DeserializeJsonData<T>(this string json)
        {
            return global::JsonFx.Json.JsonReader.Deserialize<T>(json);
        }

        /// <summary>
        /// Reads JSON text whose top level is an array.
        /// </summary>
        public static T[] DeserializeJsonDataArray<T>(this string json)
        {
            return global::JsonFx.Json.JsonReader.Deserialize<T[]>(json);
        }

        public static string SerializeJsonData(object data)
        {
            return global::MiniJSON.Json.Serialize(data);
        }
    }
}

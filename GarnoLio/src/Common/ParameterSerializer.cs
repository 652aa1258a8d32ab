using Newtonsoft.Json;

namespace GarnoLio.Common
{
    /// <summary>
    /// Turns a page's navigation parameters into the string an intent carries, and back.
    /// </summary>
    public static class ParameterSerializer
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// No text gives the type's default.
        /// </summary>
        public static T Deserialize<T>(string value)
        {
            return string.IsNullOrEmpty(value) ? default(T) : JsonConvert.DeserializeObject<T>(value);
        }
    }
}

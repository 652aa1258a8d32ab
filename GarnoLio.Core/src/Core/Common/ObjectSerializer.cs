using System.Text;
using Newtonsoft.Json;

namespace GarnoLio.Core.Common
{
    /// <summary>
    /// Turns an object into bytes and back, to hand it between pages or keep it in a temp file.
    /// </summary>
    public static class ObjectSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static byte[] Serialize(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, Settings));
        }

        /// <summary>
        /// No bytes give the type's default.
        /// </summary>
        public static T Deserialize<T>(byte[] data)
        {
            if (data == null || data.Length == 0)
                return default(T);

            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data), Settings);
        }
    }
}

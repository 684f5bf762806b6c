using Newtonsoft.Json;

namespace MILELOR.Common
{
    public class SerializeHelper
    {
        /// <summary>
        /// The object of the JSON text; null where the text is empty or not JSON of that type.
        /// </summary>
        public static T FromJson<T>(string json) where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json ?? "");
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}

// Stand-in for Selbera.Json, the JSON layer of the Selbera library, which is not shipped with this source.
// It hands each call on to Newtonsoft.Json.
namespace Selbera.Json
{
    public static class JsonConvert
    {
        public static string SerializeObject(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string value)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value);
        }
    }
}

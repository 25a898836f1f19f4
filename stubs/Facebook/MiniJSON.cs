// Stand-in for the Facebook SDK's MiniJSON: reads JSON with LitJson into the plain shapes the
// callers cast to (Dictionary<string, object>, List<object>, string, long, double, bool, null).
using System.Collections.Generic;
using LitJson;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        // Text that is not JSON gives null.
        public static object Deserialize(string json)
        {
            try
            {
                return ToPlain(JsonMapper.ToObject(json));
            }
            catch (JsonException)
            {
                return null;
            }
            catch (System.ArgumentNullException)
            {
                return null;
            }
        }

        private static object ToPlain(JsonData data)
        {
            if (data == null)
            {
                return null;
            }
            if (data.IsObject)
            {
                var dictionary = new Dictionary<string, object>();
                foreach (string key in data.Keys)
                {
                    dictionary[key] = ToPlain(data[key]);
                }
                return dictionary;
            }
            if (data.IsArray)
            {
                var list = new List<object>();
                for (int i = 0; i < data.Count; i++)
                {
                    list.Add(ToPlain(data[i]));
                }
                return list;
            }
            if (data.IsString)
            {
                return (string)data;
            }
            if (data.IsInt)
            {
                return (long)(int)data;
            }
            if (data.IsLong)
            {
                return (long)data;
            }
            if (data.IsDouble)
            {
                return (double)data;
            }
            return (bool)data;
        }
    }
}

// Stand-in for LitJson: the JSON object that the scripts fill and the mapper that reads an answer, handing the work to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            set { values[key] = value; }
        }

        public string ToJson()
        {
            return JsonSerializer.Serialize(values);
        }
    }

    public static class JsonMapper
    {
        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json);
        }
    }
}

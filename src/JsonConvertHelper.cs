/*
 * Turns a JSON string into a T by handing it to Newtonsoft.Json's JsonConvert.
 */
using Newtonsoft.Json;

public static class JsonConvertHelper
{
    public static T Convert<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }
}

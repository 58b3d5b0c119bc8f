/*
 * Serializes objects to JSON text and maps JSON text onto a given type through LitJson's
 * JsonMapper.
 */
using LitJson;

namespace Commons.Util;

public static class JsonUtil
{
    public static string ObjectToJson(object obj)
    {
        return JsonMapper.ToJson(obj);
    }

    public static T JsonToObject<T>(string json)
    {
        return JsonMapper.ToObject<T>(json);
    }
}

/*
 * Uses the same array wrapping as JsonHelper, plus a reader for text that already has the wrapped
 * object shape.
 */
using UnityEngine;

public class JsonHelper1
{
    public static T[] getJsonArray<T>(string json)
    {
        string newJson = "{ \"array\": " + json + "}";
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(newJson);
        return wrapper.array;
    }

    /// <summary>
    /// Expects the {"array": [...]} form, such as arrayToJson output; a bare array must go through
    /// getJsonArray.
    /// </summary>
    public static T[] getJsonArrayPure<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.array;
    }
 
    public static string arrayToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.array = array;
        return JsonUtility.ToJson(wrapper);
    }
 
    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] array;
    }
}

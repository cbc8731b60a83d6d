using System.Web.Script.Serialization;

namespace CertValidator;

/// <summary>
/// A wrapper class for all json
/// </summary>
internal static class CertJsonHelper
{
    private static JavaScriptSerializer serializer = new();

    /// <summary>
    /// Converts json to an object.
    /// </summary>
    /// <typeparam name="T">The type you wish to convert to.</typeparam>
    /// <param name="jsonText">The actual json to convert.</param>
    /// <returns>An object from the json given.</returns>
    internal static T FromString<T>(string jsonText)
    {

        return serializer.Deserialize<T>(jsonText);
    }

    /// <summary>
    /// Converts an object into json
    /// </summary>
    /// <param name="o">The object to convert.</param>
    /// <returns>A json string from the object given.</returns>
    internal static string ToJson(object o)
    {
        return serializer.Serialize(o);
    }
}

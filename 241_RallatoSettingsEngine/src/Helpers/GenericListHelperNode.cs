using System.Collections.Generic;
using Rallato.SettingsEngine.Serializers;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// A List&lt;T&gt; setting: the list is stored as its own XML string, since the file's
    /// serializer does not know the element type, and read back for the element type the caller
    /// names.
    /// </summary>
    public class GenericListHelperNode : SettingsNode
    {
        public GenericListHelperNode()
        {
        }

        internal GenericListHelperNode(string key, object list)
            : base(key, SettingsXMLWriter.GenerateXMLNodeString(list), true)
        {
        }

        /// <summary>Returns the List&lt;T&gt; of the stored elements.</summary>
        internal object Reconstitute<T>()
        {
            if (Value is List<T>)
                return Value;
            return SettingsXMLReader.ReconstituteFormXMLNodeString<List<T>>((string)Value) ?? new List<T>();
        }
    }
}

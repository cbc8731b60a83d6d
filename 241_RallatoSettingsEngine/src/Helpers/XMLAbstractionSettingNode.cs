/*
 * Turns objects into XML strings and back through SettingsXMLWriter and SettingsXMLReader. Liquefy
 * returns the string without storing it in Value. Both Reconstitute forms cast Value to a string
 * and parse it, so Value must hold such a string.
 */
using Rallato.SettingsEngine.Serializers;
using System;
using System.Xml.Serialization;

namespace Rallato.SettingsEngine.Helpers
{
    public class XMLAbstractionSettingNode : SettingsNode
    {
        private readonly bool objectConvertedToXML = false;

        internal string Liquefy(object o)
        {
            return SettingsXMLWriter.GenerateXMLNodeString(o);
        }

        internal T Reconstitute<T>()
        {
            if(objectConvertedToXML)
            {
                return (T)Value;
            }
            return SettingsXMLReader.ReconstituteFormXMLNodeString<T>((string)Value);
        }

        internal Object Reconstitute(Type typeOfObject)
        {
            if(objectConvertedToXML)
            {
                return Value;
            }
            return SettingsXMLReader.ReconstituteFormXMLNodeString((string)Value, typeOfObject);
        }
    }
}

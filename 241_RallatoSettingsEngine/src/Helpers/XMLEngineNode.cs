using Rallato.XMLEngine;
using System.Xml.Serialization;

namespace Rallato.SettingsEngine.Helpers
{
    public class XMLEngineNode : SettingsNode
    {
        /// <summary>
        /// A string Value is taken as XML already and returned unchanged, whatever o is.
        /// </summary>
        internal string Liquefy(object o)
        {
            //Check to see if o is already an XML string
            if(!(Value is string))
            {
                XLMGenerator generator = new XLMGenerator();
                Value = generator.ToXML(o);
            }
            return (string)Value;
        }

        /// <summary>
        /// After the first call Value holds the object itself, so later calls reuse it without
        /// parsing again.
        /// </summary>
        internal T Reconstitute<T>()
        {
            //Confirm that Value has not already been converted to the proper object type
            if (Value is string)
            {
                XLMGenerator generator = new XLMGenerator();
                Value = (T)generator.ToClass(typeof(T), (string)Value);
            }
            return (T)Value;
        }
    }
}

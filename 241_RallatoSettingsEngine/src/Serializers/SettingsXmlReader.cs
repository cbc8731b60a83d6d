using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Brivino.Logging;

namespace Rallato.SettingsEngine.Serializers
{
    /// <summary>
    /// XML Settings Reader.
    /// </summary>
    internal class SettingsXMLReader : XmlTextReader
    {
        static readonly ILog log = Logging.MakeLogger<SettingsXMLReader>();

    #region Static Methods
        /// <summary>
        /// Static method to generate a class from an XML node string.
        /// </summary>
        /// <typeparam name="T">Object Type.</typeparam>
        /// <param name="xmlString">XML Node String.</param>
        /// <returns>Object.</returns>
        public static T ReconstituteFormXMLNodeString<T>(string xmlString)
        {
            try
            {
                return (T)ReconstituteFormXMLNodeString(xmlString, typeof(T));
            }
            catch (Exception ex)
            {
                log.Error("Error reconstituting class : ", ex);
                return default(T);
            }
        }
	
        /// <summary>
        /// Static method to generate a class from an XML node string.
        /// </summary>
        /// <param name="xmlString">XML Node String.</param>
        /// <param name="typeOfObject">Object type</param>
        /// <returns>The serialized object.</returns>
        public static object ReconstituteFormXMLNodeString(string xmlString, Type typeOfObject)
        {
            try
            {
                // ASCII encoding turns non-ASCII characters into '?', so the input is expected to
                // be ASCII, as produced by SettingsXMLWriter.
                MemoryStream memstream = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(xmlString));
                XmlSerializer xmlS = new XmlSerializer(typeOfObject);
                object rebuildObject = xmlS.Deserialize(memstream);
                memstream.Close();

                return rebuildObject;
            }
            catch (Exception ex)
            {
                log.Error("Error reconstituting class : ", ex);
                return null;
            }
        }

        /// <summary>Loads the settings file provided.</summary>
        public static SettingsArray LoadSettingsFile(string fileName)
        {
            SettingsArray settings = null;
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                XmlSerializer xmlS = new XmlSerializer(typeof(SettingsArray));
                settings = (SettingsArray)xmlS.Deserialize(fs);
                fs.Close();
                fs.Dispose();
            }
            catch(Exception ex)
            {
                if(fs != null)
                    fs.Close();
                log.Error("Error loading settings file : ", ex);
            }

            return settings;
        }

    #endregion

    #region Public Methods
        /// <summary>Reads the inner xml.</summary>
        public override string ReadInnerXml()
        {
            return base.ReadInnerXml();
        }

        /// <summary>Reads the outer xml.</summary>
        public override string ReadOuterXml()
        {
            return base.ReadOuterXml();
        }

        /// <summary>Reads a sub-tree and returns it as an XmlReader instance.</summary>
        public override XmlReader ReadSubtree()
        {
            return base.ReadSubtree();
        }

        /// <summary>Gets the text value of the current node.</summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }
        }
    #endregion
    }
}

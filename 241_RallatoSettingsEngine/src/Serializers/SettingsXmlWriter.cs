/*
 * Serializes objects to XML with XmlSerializer through this XmlTextWriter subclass, whose only
 * constructor is private, so instances come only from its two static helpers.
 * GenerateXMLNodeString returns an object's XML as a string by way of a memory stream, and
 * Generate writes a SettingsArray to a file. Both pass a namespace table holding only the empty
 * name, which keeps the xsi and xsd namespace declarations out of the output. Both write UTF-8
 * without a byte-order mark, and both log and swallow exceptions, signalling failure with an empty
 * string or false.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Brivino.Logging;

namespace Rallato.SettingsEngine.Serializers
{
    /// <summary>
    /// XML Settings File Writer.
    /// </summary>
    internal class SettingsXMLWriter : XmlTextWriter
    {
        internal static readonly ILog log = Logging.MakeLogger<SettingsXMLWriter>();

    #region Static Methods
        /// <summary>Static method to generate an XML node string for an object.</summary>
        /// <param name="serializeMe"></param>
        /// <returns></returns>
        internal static string GenerateXMLNodeString(Object serializeMe)
        {
            // Stays empty on any failure, including a null argument, whose GetType throws inside
            // the try.
            String xmlString = String.Empty;
            try
            {
                XmlSerializer xmlS = new XmlSerializer(serializeMe.GetType());
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                SettingsXMLWriter xmlw = new SettingsXMLWriter(mStream);
                // These options are applied only when the writer exposes a settings object.
                if (xmlw.Settings != null)
                {
                    xmlw.Settings.OmitXmlDeclaration = true;
                    xmlw.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                }
                    
                xmlS.Serialize(xmlw, serializeMe, new XmlSerializerNamespaces(new[] { System.Xml.XmlQualifiedName.Empty }));
                // Serializing leaves the position at the end of the stream, so it is rewound;
                // without this ReadToEnd would return nothing.
                mStream.Seek(0, SeekOrigin.Begin);
                StreamReader sr = new StreamReader(mStream);
                
                xmlString = sr.ReadToEnd();
                
                sr.Close();
                xmlw.Close();
            }
            catch (Exception ex)
            {
                log.Error("There was an error generating the settings XML string : ", ex);
            }

            return xmlString;
        }

        /// <summary>Called by SettingsEngine to generate and save settings to a file from the class provided.</summary>
        internal static bool Generate(string fileName, SettingsArray settings)
        {
            FileStream fs = null;
            SettingsXMLWriter xmlw = null;

            try
            {
                XmlSerializer xmlS = new XmlSerializer(typeof(SettingsArray));
                // FileMode.Create creates the file or truncates an existing one.
                fs = new FileStream(fileName, FileMode.Create);
                xmlw = new SettingsXMLWriter(fs);

                xmlS.Serialize(xmlw, settings, new XmlSerializerNamespaces(new[] { System.Xml.XmlQualifiedName.Empty }));
            }
            catch (Exception ex)
            {
                log.Error("There was an error generating the settings file : ", ex);
                // The finally block still runs before false is returned.
                return false;
            }
            finally
            {
                // The writer is flushed and closed before the file stream so that buffered XML
                // reaches the file.
                if(xmlw != null)
                {
                    xmlw.Flush();
                    xmlw.Close();
                    xmlw = null;
                }

                if(fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Disposes the writer.
        /// </summary>
        protected override void Dispose(bool disposing) { base.Dispose(disposing); }

        /// <summary>
        /// Private settings xml writer
        /// </summary>
        /// <param name="stream">Stream we are to write to</param>
        private SettingsXMLWriter(Stream stream) : base(stream, new UTF8Encoding(false)) { }
    }
}

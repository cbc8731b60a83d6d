#region Using Directives

using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

using Rallato.Common.RecurringTasks;

#endregion

namespace Rallato.ApptBook.API
{
    ///<summary>
    /// Helper class for appointment purge settings.
    ///</summary>
    public class PurgeApptData
    {
        /// <summary>Gets or sets the flag that determines if appointments should be purged</summary>
        public bool PurgeAppointments { get; set; }

        /// <summary>
        /// Gets or sets the integer value for the purge date.
        /// </summary>
        public int UnitValue { get; set; }

        /// <summary>
        /// Gets or sets the offset from current date to subtract from the UnitValue.
        /// </summary>
        public ERelativeDateOffset UnitOffset { get; set; }

        /// <summary>
        /// Reconstitutes a new PurgeApptData object from the specified serialized data. If an error occurs
        /// the return value will be null.
        /// </summary>
        public static PurgeApptData Reconstitute(byte[] serializeData)
        {
            PurgeApptData settings = null;

            try
            {
                // A null array throws inside the try, so it also returns null.
                using (MemoryStream stream = new MemoryStream(serializeData))
                {
                    XmlSerializer formatter = new XmlSerializer(typeof(PurgeApptData));

                    settings = (PurgeApptData)formatter.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                // Errors go only to the console, and callers see only the null return.
                Console.WriteLine("Error Reconstituting purge appointment data: " + ex.Message);
            }
            return settings;
        }

        /// <summary>
        /// Serializes memebers of the class.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            byte[] serializeData = null;

            try
            {
                //establishing an xmlserializer for the current type.
                XmlSerializer formatter = new XmlSerializer(this.GetType());

                // allocation of output stream
                using (MemoryStream tempStream = new MemoryStream())
                {
                    //changing serialization to xml with UTF8 encoding.
                    using (XmlTextWriter xnlWriter = new XmlTextWriter(tempStream, Encoding.UTF8))
                    {
                        // XmlTextWriter built this way can report null Settings, and then the
                        // declaration and namespace options are not applied.
                        if (xnlWriter.Settings != null)
                        {
                            // these values represent a very rare case when we do not want
                            //an xml serializer declaration to be constructed
                            xnlWriter.Settings.OmitXmlDeclaration = true;
                            xnlWriter.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                        }
                        // .net framework xml serializer serializing the object into a OmitXmlDeclaration
                        //and the namespace does not duplicate values.
                        formatter.Serialize(xnlWriter, this, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));

                        // ToArray returns only the bytes written, without the unused part of the
                        // internal buffer.
                        serializeData = tempStream.ToArray();
                        //This will close the io object tempStream
                        xnlWriter.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Returns null on failure, and callers store that as the settings.
                Console.WriteLine("There was an error generating the settings XML string : " + ex.Message);
            }

            return serializeData;
        }

        /// <summary>
        /// Generates the line description for the settings.
        /// </summary>
        public string BuildLineDescription()
        {
            return string.Empty + "Purge items dated " + UnitValue + " " +
                          RecurrancePatternExtensionHelper.StringValue(UnitOffset, true);
        }
    }
}

/*
 * Holds one outgoing text blast (message, confirmation email, sender, and the existing and new
 * patient recipients) and converts it to and from XML with XmlSerializer. Serialize writes the
 * current instance to a string, and the static Deserialize rebuilds an instance from such a
 * string. The public parameterless constructor and the public read/write properties are what
 * XmlSerializer needs to round-trip the object.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;

namespace BlastASAP.Core
{
    public class BlastTextData
    {
        #region properties
        public string Text { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string Texter { get; set; } = string.Empty;
        /// <summary>
        /// CustomerId and SoftwareType keep these initial values in both constructors because
        /// neither constructor assigns them.
        /// </summary>
        public string CustomerId { get; set; } = "@CustomerIdHere";
        public string SoftwareType { get; set; } = "Pelnero";
        public List<TextPatientData> PatientList { get; set; } = new List<TextPatientData>();
        public List<TextNewPatientData> NewPatientList { get; set; } = new List<TextNewPatientData>();
        public string SamplePhone { get; set; } = string.Empty;
        #endregion

        /// <summary>
        /// XmlSerializer calls this constructor on deserialization and then fills in any properties
        /// present in the XML.
        /// </summary>
        public BlastTextData()
        {
            this.Text = string.Empty;
            this.Email = string.Empty;
            this.Texter = string.Empty;
            this.PatientList = new List<TextPatientData>();
            this.NewPatientList = new List<TextNewPatientData>();
        }
        /// <summary>
        /// The lists are stored as passed, so later changes to the caller's lists show up here and
        /// in the serialized XML.
        /// </summary>
        public BlastTextData(string text, string email, string texter, List<TextPatientData> patList, List<TextNewPatientData> newPatList)
        {
            this.Text = text;
            this.Email = email;
            this.Texter = texter;
            this.PatientList = patList;
            this.NewPatientList = newPatList;
        }

        /// <summary>
        /// Returns xml of this.
        /// </summary>
        public string Serialize()
        {
            string xml = string.Empty;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(BlastTextData));
                using (StringWriter sw = new StringWriter())
                {
                    using (XmlTextWriter writer = new XmlTextWriter(sw))
                    {
                        if (writer.Settings != null)
                        {
                            writer.Settings.OmitXmlDeclaration = true;
                            writer.Settings.NamespaceHandling = System.Xml.NamespaceHandling.OmitDuplicates;
                        }
                        // The serializer writes into the StringWriter, and the XML returned is
                        // whatever that StringWriter holds.
                        serializer.Serialize(sw, this);
                        xml = sw.ToString();
                        writer.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The exception is written to the console and then rethrown unchanged, so callers
                // still see the failure.
                throw;
            }
            return xml;
        }

        /// <summary>
        /// Converts xml back to this data class.
        /// </summary>
        /// <param name="xml"></param>
        public static BlastTextData Deserialize(string xml)
        {
            BlastTextData retVal = null;
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BlastTextData));
                    retVal = (BlastTextData)serializer.Deserialize(sr);
                }
            }
            catch (Exception ex)
            {
                // Any parse or type error is swallowed after logging its message, so callers must
                // check the result for null.
                Console.WriteLine("Error Reconstituting charge report data: " + ex.Message);
            }
            return retVal;
        }
    }
}

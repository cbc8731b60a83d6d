/*
 * Holds one patient record: paired local patient and site ids, a Guid, demographics, and
 * modification, upload and download timestamps. ToXml turns the whole record into an XML string
 * with XmlSerializer.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Region
    using System;

    using System.Xml.Serialization;
    using System.IO;
    #endregion

    public class Patient {
        
        #region Field Region

        public string LocalPatientId1;
        
        public string LocalPatientId2;
        
        public Guid PatientGuid;
        
        // this is the Id of Practice or location
        public string LocalSiteId1;
        
        public string LocalSiteId2;
        
        public string LastName;
        
        public string FirstName;
        
        public string MiddleName;
        
        public DateTime DOB;
        
        public string SSN;
        
        public string MRN;
        
        public string Address1;
        
        public string Address2;
        
        public string City;
        
        public string State;
        
        public string Zip;
        
        public string Phone;

        public string Gender;

        public DateTime LastModified;
        
        public DateTime LastUpload;
        
        public DateTime LastDownload;

        #endregion Field Region

        /// <summary>
        /// Serializes by the runtime type, so a derived class's public fields are written too, and
        /// every public field here becomes an element. Because the target is a StringWriter, the
        /// XML declaration in the result names utf-16 as the encoding.
        /// </summary>
        public string ToXml()
        {
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
            System.IO.StringWriter sw = new System.IO.StringWriter();

            xmlSerializer.Serialize(sw, this);
            
            string xml = sw.ToString();

            sw.Close();
            sw.Dispose();

            return xml;
        }
                
    } // end class Patient
}

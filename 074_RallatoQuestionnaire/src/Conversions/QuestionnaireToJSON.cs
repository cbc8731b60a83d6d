/*
 * Serializes ResponseSet, HTMLToPDFObject and PracticeInfo to JSON strings and reads the first two
 * back from streams, all with DataContractJsonSerializer. The writing methods share one pattern:
 * serialize into a MemoryStream, rewind it and read it back as text. The reading methods
 * deserialize straight from the caller's stream.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using Rallato.Common;

namespace Rallato.Questionnaire.Conversions
{
    public class QuestionnaireToJSON
    {
        bool _MaskSSN;
        public QuestionnaireToJSON(bool maskSSN=false)
        {
            _MaskSSN = maskSSN;
        }

        public string Build(ResponseSet responseSet ,bool includeSignatures, bool isBlank)
        {

            MemoryStream stream1 = new MemoryStream();

            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(ResponseSet));

            ser.WriteObject(stream1, responseSet);

            // Rewinds after writing; without this, ReadToEnd would start at the end of the data
            // and return an empty string.
            stream1.Position = 0;

            // The serializer writes UTF-8 by default, which is also StreamReader's default
            // decoding.
            StreamReader sr = new StreamReader(stream1);

            return sr.ReadToEnd();

        }
        
        /// <summary>
        /// Reads from the stream's current position; JSON that does not fit ResponseSet makes
        /// ReadObject throw a SerializationException.
        /// </summary>
        public ResponseSet ReadResponseSet(Stream stream)
        { 
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(ResponseSet));

            ResponseSet responseSet = (ResponseSet)ser.ReadObject(stream);

            return responseSet;
        }

        /// <summary>
        /// Members missing from the JSON keep their type defaults, not the defaults set by the
        /// HTMLToPDFObject constructor.
        /// </summary>
        public static HTMLToPDF.HTMLToPDFObject ReadPDFObject(Stream stream)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(HTMLToPDF.HTMLToPDFObject));

            HTMLToPDF.HTMLToPDFObject pdfObj = (HTMLToPDF.HTMLToPDFObject)ser.ReadObject(stream);

            return pdfObj;
        }

        public static string BuildPDf(HTMLToPDF.HTMLToPDFObject pdfObject)
        {

            MemoryStream stream1 = new MemoryStream();

            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(HTMLToPDF.HTMLToPDFObject));

            ser.WriteObject(stream1, pdfObject);

            stream1.Position = 0;

            StreamReader sr = new StreamReader(stream1);

            return sr.ReadToEnd();
        }

        public string GetPracticeInfo(PracticeInfo practiceInfo)
        {

            MemoryStream stream1 = new MemoryStream();

            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(PracticeInfo));

            ser.WriteObject(stream1, practiceInfo);

            stream1.Position = 0;

            StreamReader sr = new StreamReader(stream1);

            return sr.ReadToEnd();
        }
    }
}

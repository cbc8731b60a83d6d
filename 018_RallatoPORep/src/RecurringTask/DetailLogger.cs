/*
 * Collects DetailLogData entries in memory, keeping only those whose level passes the threshold
 * given at construction, and turns the whole list into XML text and back. Serialize writes the
 * list as ASCII XML without the default namespace declarations, and Reconstitute replaces the list
 * with whatever parses from such text. Both report failures only on the console, returning an
 * empty string or leaving an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Rallato.Common.RecurringTasks;

namespace Rallato.PORep.RecurringTask
{
    public class DetailLogger
    {
        public DetailLogger(ELogLevel recordLogLevel) 
        {
            this._miniumSupportedLogLevel = recordLogLevel;
            this.Logs = new List<DetailLogData>();
        }
        public List<DetailLogData> Logs { get; private set; }
        public void AddLogEntry(ELogLevel logLevel, String details)
        {
            // Compares underlying enum values: an entry is kept only when its level is at or below
            // the constructor's level, so that level is the highest value recorded.
            if (logLevel <= this._miniumSupportedLogLevel)
            {
                this.Logs.Add(new DetailLogData(logLevel, details));
            }
        }

        public void Clear()
        {
            // Swaps in a new list instead of emptying the old one, so a list obtained earlier from
            // Logs keeps its entries.
            this.Logs = new List<DetailLogData>();
        }

        #region serialization functions
        public String Serialize()
        {
            String returnData = String.Empty;
            try
            {
                XmlSerializer serializer = new XmlSerializer(this.Logs.GetType());
                MemoryStream writerStream = new MemoryStream();
                XmlTextWriter writer = new XmlTextWriter(writerStream, System.Text.Encoding.ASCII);
                if (writer.Settings != null)
                {
                    writer.Settings.OmitXmlDeclaration = true;
                    writer.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                }
                serializer.Serialize(writer, this.Logs, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
                // Writing leaves the stream position at the end; rewinding lets the reader return
                // the whole document.
                writerStream.Seek(0, SeekOrigin.Begin);
                var mjsr = new StreamReader(writerStream);
                returnData = mjsr.ReadToEnd();
                mjsr.Close();
                writer.Close();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine( "Error serializing Log Entry Data : " + ex.Message );
            }

            return returnData;
        }

        public void Reconstitute(String serializedData)
        {
            // Reset first so a failed parse, including one caused by null or empty input, leaves
            // an empty list rather than the previous entries.
            this.Logs = new List<DetailLogData>();
            try
            {
                using (MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes(serializedData ?? String.Empty)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<DetailLogData>));
                    this.Logs = (List<DetailLogData>)serializer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Reconstituting Error Log Data : " + ex.Message);
            }
        }
        #endregion

        #region private props
        /// <summary>
        /// The only constructor assigns this field, so the initializer value never survives
        /// construction.
        /// </summary>
        private readonly ELogLevel _miniumSupportedLogLevel = ELogLevel.Error;
        #endregion
    }
}

/*
 * Data contract describing a stream. Each of its properties is marked DataMember, so
 * DataContractSerializer includes all of them.
 */
using System.Runtime.Serialization;

namespace BRIVINO.eServices.DigitalHighway.Streaming
{
    [DataContract]
    public class StreamInformation
    {
        [DataMember]
        public string VirtualFilePath { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public string HandlingInstructions { get; set; }

        [DataMember]
        public string ProgressNotificationAddress { get; set; }

        [DataMember]
        public long StreamSize { get; set; }

    }
}

/*
 * Defines the serializable records the snapshot service returns when a client asks for the
 * snapshot list: a result flag and an array with one entry per snapshot. Every entry field is
 * plain text, including date, time, size and the AES marker.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Rallato.Snapshot.Classes
{
    [DataContract]
    public class SnapshotListData
    {
        /// <summary>
        /// Result flag sent alongside the list.
        /// </summary>
        [DataMember]
        public bool returnValue;
        [DataMember]
        public SnapshotInfo[] Snapshots;
    }

    [DataContract]
    public class SnapshotInfo
    {
        /// <summary>
        /// Date and time are carried as strings exactly as the server fills them in.
        /// </summary>
        [DataMember]
        public string ssDate;
        [DataMember]
        public string ssTime;
        [DataMember]
        public string DatabaseVersion;
        [DataMember]
        public string Reason;
        [DataMember]
        public string Workstation;
        [DataMember]
        public string sizeOnHD;
        [DataMember]
        public string CommonPath;
        [DataMember]
        public string DSFFullPath;
        [DataMember]
        public string CreatedAsAES;
        [DataMember]
        public string ServerName;
    }
}

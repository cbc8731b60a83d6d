/*
 * Defines the shapes that XmlSerializer maps the web service's XML responses onto: case lists with
 * their indications, images and scans, client lists with their modules, and the status of a queued
 * request. No root attribute is set, so each response's root element must carry the class name,
 * such as <ArrayOfClientInfo> or <RequestStatus>, and each element name must match a property name
 * exactly.
 */
using System.Xml.Serialization;

namespace Automator.ThreeShapeConnector._3Shape
{
    #region case
    public class ArrayOfCaseInfo
    {
        /// <summary>
        /// XmlElement turns each &lt;CaseInfo&gt; child sitting directly under the root into one
        /// array entry, with no extra wrapper element between them.
        /// </summary>
        [XmlElement("CaseInfo")]
        public CaseInfo[] Cases { get; set; }
    }

    public class CaseInfo
    {
        public string CaseId { get; set; }
        public string PatientName { get; set; }
        public string PatientIntegrationId { get; set; }
        public string SentToLab { get; set; }
        /// <summary>
        /// DateTime properties must hold xs:dateTime text such as 2020-01-31T14:05:00; any other
        /// format makes deserialization throw.
        /// </summary>
        public System.DateTime CaseSentDate { get; set; }
        public System.DateTime DeliveryDate { get; set; }
        public System.DateTime CaseCreationDate { get; set; }
        /// <summary>
        /// Without an attribute, a nested array expects a wrapper element named after the property
        /// whose children are named after the item type, for example
        /// &lt;Indications&gt;&lt;IndicationInfo&gt;…&lt;/IndicationInfo&gt;&lt;/Indications&gt;.
        /// </summary>
        public IndicationInfo[] Indications { get; set; }
        public AttachedImageInfo[] AttachedImages { get; set; }
        public SurfaceScanInfo[] SurfaceScans { get; set; }
        public bool IsModelled { get; set; }
    }

    public class IndicationInfo
    {
        public int From { get; set; }
        public int To { get; set; }
        public string IndicationName { get; set; }
        public string Shade { get; set; }
    }

    public class AttachedImageInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class SurfaceScanInfo
    {
        public string Id { get; set; }
        public int From { get; set; }
        public int To { get; set; }
        public string ScanType { get; set; }
        public bool Sectioned { get; set; }
        public bool PhysicallyPrepared { get; set; }
        public System.DateTime TimeStamp { get; set; }
    } 
    #endregion

    public class ArrayOfClientInfo
    {
        /// <summary>
        /// Same pattern as the case list: repeated &lt;ClientInfo&gt; elements directly under
        /// &lt;ArrayOfClientInfo&gt;.
        /// </summary>
        [XmlElement("ClientInfo")]
        public ClientInfo[] Clients { get; set; }
    }

    public class ClientInfo
    {
        public string ClientId { get; set; }
        /// <summary>
        /// ThreeShapeClient.GetClientId matches this value against the chosen hostname, ignoring
        /// case.
        /// </summary>
        public string Hostname { get; set; }
        public bool IsBusy { get; set; }
        public ModuleInfo[] Modules { get; set; }
        public string OperatorName { get; set; }
        public string OperatorId { get; set; }
        public System.DateTime TimeStamp { get; set; }
    }

    public class ModuleInfo
    {
        public string Id { get; set; }
        public string Title { get; set; }
    }

    public class RequestStatus
    {
        public string RequestId { get; set; }
        /// <summary>
        /// WaitForRequestResult reads this code to decide whether to stop polling, keep polling, or
        /// throw.
        /// </summary>
        public int StatusCode { get; set; }
        public string StatusDescription { get; set; }
    }
}

/*
 * One-field payload that carries the idle message text under the idleMessage element. No length or
 * null check is made here.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.RequestModels
{
    public class IdleMessageRequest
    {
        #region Public Properties

        [DataMember(Name = "idleMessage")]
        [XmlElement(ElementName = "idleMessage")]
        public string IdleMessage { get; set; }

        #endregion
    }
}

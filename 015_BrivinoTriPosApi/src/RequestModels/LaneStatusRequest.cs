/*
 * Lane status query. The only constructor takes the lane ID, so every instance starts with one.
 * The lane ID serializes as laneId.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Brivino.TriPos.Api.RequestModels
{
    public class LaneStatusRequest
    {
        public LaneStatusRequest(int laneId)
        {
            LaneId = laneId;
        }

        #region Public Properties

        [DataMember(Name = "laneId")]
        [XmlElement("laneId")]
        public int LaneId { get; set; }

        #endregion
    }
}

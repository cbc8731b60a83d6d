/*
 * Gives the shape for deserializing a SidexisLink JSON response: a status with a numeric code and
 * a message.
 */
using System;

namespace Automator.SIDEXISConnector.SidexisLink
{
    public partial class SidexisLinkResponse
    {
        public Status Status { get; set; }
    }

    public class Status
    {
        public int Code { get; set; }
        public String Message { get; set; }
    }
}

/*
 * One routing rule: the broker address that a command type is sent to. ToString puts each value on
 * its own tab-indented line after a leading line break, for readable log output.
 */
using System;
using System.Xml.Serialization;

namespace BRIVINO.eServices.DigitalHighway.Settings.Model
{
    public class CommandRoutingNode
    {
        public String CommandType { get; set; }
        public String TargetBrokerAddress { get; set; }

        public override string ToString()
        {
            return "\r\n\tCommandType: " + CommandType + "\r\n\tTargetBrokerAddress: " + TargetBrokerAddress;
        }

    }
}

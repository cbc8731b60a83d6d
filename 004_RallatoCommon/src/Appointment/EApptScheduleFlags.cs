/*
 * Short-backed schedule kinds Fixed, Open and ASAP, serialized to XML as numbers.
 */
using System.Xml.Serialization;

namespace Rallato.Common.Appointment
{
	public enum EApptScheduleFlags : short
	{
		[XmlEnum("0")] Fixed = 0,
		[XmlEnum("1")] Open = 1,
		[XmlEnum("2")] ASAP = 2
	}
}

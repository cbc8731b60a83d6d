/*
 * Byte-backed appointment statuses whose XmlEnum names make XML carry each status's numeric value
 * as text.
 */
using System.Xml.Serialization;

namespace Rallato.Common.Appointment
{
	public enum EAppointmentStatus : byte
	{
		[XmlEnum("0")]
		None = 0,
		[XmlEnum("100")]
		Broken = 100,
		[XmlEnum("101")]
		WaitWillCall = 101,
		[XmlEnum("150")]
		Completed = 150,
		[XmlEnum("200")]
		UnscheduledPinBoard = 200,
	}
}

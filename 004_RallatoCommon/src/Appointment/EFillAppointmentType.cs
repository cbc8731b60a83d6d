/*
 * Fill-list appointment kinds 0 to 5; ASAP is 1 here but 2 in EAppointmentType.
 */
namespace Rallato.Common.Appointment
{
    public enum EFillAppointmentType
    {
        NoType = 0,
        ASAP = 1,
        Broken = 2,
        WillCall = 3,
        Pinboard = 4,
        CC = 5,
    }
}

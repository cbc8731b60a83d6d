/*
 * Appointment types numbered from 0 (NoType) through 6 (Pinboard).
 */
namespace Rallato.Common.Appointment
{
    public enum EAppointmentType
    {
        NoType = 0,
        Fixed = 1,
        ASAP = 2,
        Open = 3,
        Broken = 4,
        WillCall = 5,
        Pinboard = 6,
    }
}

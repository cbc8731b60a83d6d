/*
 * Supplies the product serial number, fetched once per process and cached in a static field shared
 * by all instances.
 */
using Rallato.Shared.Legacy;
using TrackDBAccess.Interfaces;

namespace TrackDBAccess.Helpers
{
    public class SerialNumberHelper : ISerialNumberHelper
    {
        private static string _serialNumber = null;

        public string GetSerialNumber()
        {
            if (_serialNumber == null)
            {
                var serial = LegacyFuncs.GetSerialNumber();
                if (string.IsNullOrEmpty(serial))
                {
                    // A null or empty serial is reported as EVALUATION, and that result is cached
                    // too.
                    _serialNumber = "EVALUATION";
                }
                else
                {
                    _serialNumber = serial;
                }
            }

            return _serialNumber;
        }
    }
}

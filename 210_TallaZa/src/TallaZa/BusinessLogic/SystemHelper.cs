/*
 * Reads two machine facts and swallows any exception. GetTempFolderPath returns the TEMP
 * environment variable, which is null when it is unset, and GetWorkStationName returns the
 * upper-cased host name, or empty on failure.
 */
using System;
using System.Net;
using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    public class SystemHelper : ISystemHelper
    {
        public string GetTempFolderPath()
        {
            var result = string.Empty;
            try
            {
                result = Environment.GetEnvironmentVariable("temp");
            }
            catch {}

            return result;
        }

        public string GetWorkStationName()
        {
            var result = string.Empty;
            try
            {
                result = Dns.GetHostName().ToUpperInvariant();
            }
            catch { }

            return result;
        }
    }
}

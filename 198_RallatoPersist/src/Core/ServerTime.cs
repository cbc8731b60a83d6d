/*
 * Returns the database server's clock through a connection, unless a test value has been stored in
 * _date; that value then applies to every caller in the process. Now and Date pass no connection,
 * so each read creates a new one from Manager.
 */
using System;
using Rallato.Persist.Common;

namespace Rallato.Persist.Core
{
    /// <summary>
    /// A static method to handle local versus server date/time
    /// </summary>
    public class ServerTime
    {
        private static DateTime _date = DateTime.MinValue;

        public static void SetForUnitTest(DateTime custom)
        {
            _date = custom;
        }

        public static void ResetForUnitTest()
        {
            _date = DateTime.MinValue;
        }

        public static DateTime Now
        {
            get { return GetServerTime(null); }
        }

        public static DateTime Date
        {
            get { return GetServerTime(null).Date; }
        }

        public static DateTime GetServerTime(IConnection con)
        {
            DateTime retTime = _date;

            // DateTime.MinValue means no override, so setting the test value to MinValue works the
            // same as a reset.
            if (_date != DateTime.MinValue)
                retTime = _date;
            else
            {
                if (con == null)
                {
                    Manager man = new Manager();
                    con = man.CreateConnection();
                }

                retTime = con.GetServerTime();
            }

            return retTime;
        }
    }
}

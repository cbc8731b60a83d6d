/*
 * Command-line entry point. It parses flags, connects to the Open Dental MySQL database from the
 * stored configuration, brings the schema up to date and signs in as the admin user. It then runs
 * one action chosen by priority: case import, referral import, image selection, then appointment
 * listing. If no action flag is given, only the setup runs. Results go to stdout and JSON log
 * lines to stderr; the exit code is 0 on success and 1 on any flag or runtime error.
 */
using VALDETIA.Common;
using VALDETIA.OD.Sync.Database;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace VALDETIA.OD.Sync.Core
{
    public partial class Program
    {
        /// <summary>
        /// Each value flag sets one of the locals below; a flag given twice keeps its last value.
        /// </summary>
        public static int Main(string[] args)
        {
            BridgeCase c = null;
            BridgeReferral r = null;
            long? patientAppointments = null;
            long? imageSelect = null;
            DateTime lastSync = DateTime.MinValue;
            // Filter for --patient-appointments that compares dates only; with no --last-sync,
            // MinValue keeps every appointment.
            bool at(OpenDentBusiness.Appointment a)
            {
                return a.AptDateTime.Date >= lastSync.Date;
            }

            // Each value flag consumes the next argument with i++, and continue moves on to the
            // flag after it.
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--image-select":
                        {
                            // A flag in last position has no value and exits with 1 before any
                            // database work.
                            if (i + 1 == args.Length)
                            {
                                PrintError("missing --image-select value");
                                return 1;
                            }

                            try
                            {
                                imageSelect = long.Parse(args[i + 1]);
                            }
                            catch (Exception)
                            {
                                PrintError($"invalid --image-select value: {args[i + 1]}");
                                return 1;
                            }

                            i++;
                            continue;
                        }

                    case "--patient-appointments":
                        {
                            if (i + 1 == args.Length)
                            {
                                PrintError("missing --patient-appointments value");
                                return 1;
                            }

                            try
                            {
                                patientAppointments = long.Parse(args[i + 1]);
                            }
                            catch (Exception)
                            {
                                PrintError($"invalid --patient-appointments value: {args[i + 1]}");
                                return 1;
                            }

                            i++;
                            continue;
                        }

                    case "--import-referral":
                        {
                            if (i + 1 == args.Length)
                            {
                                PrintError("missing --import-referral value");
                                return 1;
                            }

                            try
                            {
                                r = JsonConvert.DeserializeObject<BridgeReferral>(args[i + 1]);
                            }
                            catch (Exception)
                            {
                                PrintError($"invalid --import-referral value: {args[i + 1]}");
                                return 1;
                            }

                            i++;
                            continue;
                        }

                    case "--import-case":
                        {
                            if (i + 1 == args.Length)
                            {
                                PrintError("missing --import-case value");
                                return 1;
                            }

                            try
                            {
                                c = JsonConvert.DeserializeObject<BridgeCase>(args[i + 1]);
                            }
                            catch (Exception)
                            {
                                PrintError($"invalid --import-case value: {args[i + 1]}");
                                return 1;
                            }

                            i++;
                            continue;
                        }

                    case "--last-sync":
                        {
                            if (i + 1 == args.Length)
                            {
                                PrintError("missing --last-sync value");
                                return 1;
                            }

                            try
                            {
                                // A time without an offset is read as local time, using invariant
                                // culture formats.
                                lastSync = DateTime.Parse(
                                    args[i + 1],
                                    DateTimeFormatInfo.InvariantInfo,
                                    DateTimeStyles.AssumeLocal
                                );
                            }
                            catch (Exception)
                            {
                                PrintError($"invalid --last-sync value: {args[i + 1]}");
                                return 1;
                            }

                            i++;
                            continue;
                        }

                    // Any other argument, including a stray value, exits with 1.
                    default:
                        {
                            PrintError($"unknown flag {args[i]}");
                            return 1;
                        }
                }
            }

            try
            {
                var _config = new Common.RemoteConfiguration(Common.RemoteApp.Local);
                var connection = new OpenDentBusiness.DataConnection();
                var config = Configuration.Load();
                var connectionString = OpenDentBusiness.DataConnection.BuildSimpleConnectionString(
                    OpenDentBusiness.DatabaseType.MySql,
                    config.DatabaseComputerName,
                    config.DatabaseDatabase,
                    config.DatabaseUser,
                    config.DatabasePassword
                );
                connection.SetDb(connectionString);
                // Runs after the connection is set and before any import touches the sync tables.
                Schema.EnsureUpToDate();

                var cts = new CancellationTokenSource();
                var installDate = Prefs.InstallDate;

                // The admin user becomes the current user before any business call; without one
                // the run fails with exit code 1.
                var user = OpenDentBusiness.Userods.GetAdminUser();
                if (user == null)
                    throw new NullReferenceException("missing adminUser");
                OpenDentBusiness.Security.CurUser = user;

                // Only the first action in this chain runs even if several flags were given.
                if (c != null)
                {
                    // Blocks until the import finishes; its exceptions arrive wrapped and are
                    // caught below.
                    ImportCase(c, cts.Token).Wait(cts.Token);
                }
                else if (r != null)
                {
                    ImportReferral(r, cts.Token).Wait(cts.Token);
                }
                else if (imageSelect != null)
                {
                    // Opens the image selection dialog for the patient and prints the selected
                    // document's path only on OK with a non-empty path.
                    var form = new OpenDental.FormImageSelect();
                    form.PatNum = imageSelect.Value;
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string path = OpenDentBusiness.Documents.GetPath(form.SelectedDocNum);
                        if (!string.IsNullOrEmpty(path))
                        {
                            Console.Write(path);
                        }
                    }
                }
                else if (patientAppointments != null)
                {
                    // Prints one JSON string per matching appointment, formatted as "yyyy-MM-dd
                    // HH:mm" with invariant culture.
                    var rows = OpenDentBusiness.Appointments
                        .GetForPat(patientAppointments.Value)
                        .Where(at);

                    foreach (var row in rows)
                    {
                        var resp = JsonConvert.SerializeObject(row.AptDateTime.ToString(
                            "yyyy-MM-dd HH:mm",
                            DateTimeFormatInfo.InvariantInfo
                        ));
                        Console.Out.WriteLine(resp);
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the message and full exception to stderr, then exits with 1.
                PrintError(e);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Serializes any object to one JSON line on stderr, keeping stdout free for results.
        /// </summary>
        static void Print(object o)
        {
            var json = JsonConvert.SerializeObject(o);
            System.Console.Error.WriteLine(json);
        }

        static void PrintInfo(string message)
        {
            // Info entries carry a single "info" key.
            Print(new Dictionary<string, string>
            {
                { "info", message },
            });
        }

        static void PrintError(Exception ex)
        {
            // Error entries from exceptions carry the message under "error" and the full text,
            // including stack trace, under "exception".
            Print(new Dictionary<string, string>
            {
                { "error", ex.Message },
                { "exception", ex.ToString() },
            });
        }

        static void PrintError(string error)
        {
            // Flag and lookup errors carry only the "error" key.
            Print(new Dictionary<string, string>
            {
                { "error", error },
            });
        }
    }
}

/*
 * Command-line tool that picks one practice-database operation from its first argument. It prints
 * results to standard output after a ===START marker line, either as plain lines or as JSON. Main
 * runs all work in an async lambda. That lambda initializes the API with stored credentials, then
 * for most commands opens a Database from API.GetConnectionString and runs parameterized ODBC
 * queries or stored-procedure calls. The appointment lookups build a command and pass it to
 * GetAppointment, which calls GetAppointmentProcedures and SetProcedureTeeth on further
 * connections to add procedure codes and FDI tooth numbers. Failures end the process with exit
 * code 1 or 2.
 */
using VALDETIA.Pelnero.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using VALDETIA.Common;

namespace VALDETIA.Pelnero.Util
{
	/// <summary>
	/// JSON shape printed by GetAppointment. The JsonProperty names fix the snake_case keys, and
	/// unset members are written as JSON null because no null handling is configured. CaseId and
	/// LabId are nullable because they come from a left-joined table.
	/// </summary>
	class AppointmentGetResult
	{
		[JsonProperty("date")]
		public string Date { get; set; }
		[JsonProperty("provider_id")]
		public string ProviderID { get; set; }
		[JsonProperty("case_id")]
		public int? CaseId { get; set; }
		[JsonProperty("lab_id")]
		public int? LabId { get; set; }
		[JsonProperty("procedures")]
		public List<object> Procedures { get; set; }
		[JsonProperty("teeth")]
		public List<int> Teeth { get; set; }
		[JsonProperty("patient_guid")]
		public string PatientGuid { get; set; }
	}

	class Program
	{
		/// <summary>
		/// The index is the Universal tooth number minus one, and the value is the FDI number. For
		/// example, Universal 1 gives 18, 8 gives 11, 9 gives 21, 17 gives 38 and 32 gives 48.
		/// SetProcedureTeeth indexes it only after checking the range 1 to 32.
		/// </summary>
		private static readonly int[] universalToFdi = { 18, 17, 16, 15, 14, 13, 12, 11, 21, 22, 23, 24, 25, 26, 27, 28,
						38, 37, 36, 35, 34, 33, 32, 31, 41, 42, 43, 44, 45, 46, 47, 48};



		static void Main(string[] args)
		{
			// Every command runs inside this lambda so it can await. Main blocks on it, and any
			// exception that escapes is printed and ends the process with code 1.
			Func<Task> f = async () =>
			{
				// Runs before every branch, including the usage message.
				API.Initialize(
						VALDETIA.Common.Pelnero.Username,
						VALDETIA.Common.Pelnero.Password,
						VALDETIA.Common.Pelnero.Keyfile);
				// Prints the marker and then one returned path per line. An empty list prints only
				// the marker.
				if (args.Length == 2 && args[0] == "--select-files")
				{
					string patientGuid = args[1];
					List<string> files = API.ExtSelectFiles(patientGuid);
					Console.WriteLine("===START");
					foreach (string file in files)
						Console.WriteLine(file);
				}
				else if (args.Length == 2 && args[0] == "--more-info")
				{
					string patientGuid = args[1];
					API.MoreInfo(patientGuid);
				}
				else if (args.Length == 2 && args[0] == "--set-valdetia-path")
				{
					string exePath = args[1];
					API.VALDETIASetFilenamePath(exePath);
				}
				else if (args.Length == 2 && args[0] == "--chartnum-to-guid")
				{
					string chartNum = args[1];

					string cn = API.GetConnectionString();
					using (Database db = await Database.Open(cn, CancellationToken.None))
					{
						// TOP 1 keeps a single row if a chart number matches several patients, and
						// TRIM strips padding from the GUID.
						string sql = @"
                            SELECT TOP 1
                            TRIM(patient_guid) AS guid
                            FROM
                                admin.v_patient
                            WHERE
                                chart_num = ?
                        ";
						// ODBC ? placeholders are positional, so the name given to AddWithValue is
						// ignored and only the order of the Add calls matters.
						using (var cmd = new System.Data.Odbc.OdbcCommand(sql, db.Connection))
						{
							cmd.Parameters.AddWithValue("@chartnum", chartNum);
							using (var r = await cmd.ExecuteReaderAsync())
							{
								// An unknown chart number exits with code 1 and prints nothing,
								// not even the marker.
								if (!(await r.ReadAsync()))
								{
									Environment.Exit(1);
								}
								string guid = r.GetString(0);
								Console.WriteLine("===START");
								Console.WriteLine(guid);
							}
						}
					}
				}
				else if (args.Length == 2 && args[0] == "--get-patient")
				{
					string patientGuid = args[1];

					string cn = API.GetConnectionString();
					using (Database db = await Database.Open(cn, CancellationToken.None))
					{
						// Unlike --chartnum-to-guid, an unknown GUID returns with exit code 0 and
						// no output.
						Patient patient = await db.PatientFromGuid(patientGuid, CancellationToken.None);
						if (patient == null)
						{
							return;
						}
						// gender starts as an empty string and dob as null, so both keys always
						// appear in the JSON. They are filled in below only when the values are
						// known.
						var patObj = new Dictionary<string, object>
						{
							{ "first_name", patient.FirstName },
							{ "last_name", patient.LastName },
							{ "external_id", patient.ChartNum },
							{ "pm_id", patient.PatientGuid },
							{ "provider_id", patient.PriProviderId },
							{ "email", patient.Email},
							{ "telephone", patient.HomePhone },
							{ "gender", "" },
							{ "dob", null }
						};
						// Any gender other than Male or Female keeps the empty string.
						switch (patient.Gender)
						{
							case PatientGender.Male:
								patObj["gender"] = "M";
								break;
							case PatientGender.Female:
								patObj["gender"] = "F";
								break;
						}
						if (patient.BirthDate != null)
						{
							// The birth date is printed as a date only, in yyyy-MM-dd form, with
							// any time part dropped.
							patObj["dob"] = (((DateTime)patient.BirthDate).ToString("yyyy-MM-dd"));
						}
						Console.WriteLine("===START");
						Console.WriteLine(JsonConvert.SerializeObject(patObj));
					}
				}
				else if (args.Length == 2 && args[0] == "--get-provider")
				{
					string providerId = args[1];

					string cn = API.GetConnectionString();
					using (Database db = await Database.Open(cn, CancellationToken.None))
					{
						// The left join keeps providers that have no erxprovinfo row. Their email
						// column is null, which is why email is added below only when it is not
						// null.
						string sql = @"
                            SELECT
                                p.rscid AS external_id,
                                TRIM(p.title) as title,
                                TRIM(p.firstname) as first_name,
                                TRIM(p.lastname) as last_name,
                                TRIM(p.mi) as middle_initial,
                                p.specialty as ""type"",
                                TRIM(e.email) AS email,
                                TRIM(p.id1)AS license
                            FROM
                                admin.rsc as p
                            LEFT JOIN
                                admin.erxprovinfo AS e
                            ON
                                p.rscid = e.providerid
                            WHERE
                                p.rscid = ?
                        ";
						using (var cmd = new System.Data.Odbc.OdbcCommand(sql, db.Connection))
						{
							cmd.Parameters.AddWithValue("@provider_id", providerId);
							using (var r = await cmd.ExecuteReaderAsync())
							{
								if (!(await r.ReadAsync()))
								{
									// An unknown provider id returns with exit code 0 and prints
									// nothing.
									return;
								}
								// Columns are read by ordinal in SELECT order, and type is read as
								// a 16-bit integer. Email at ordinal 6 is left out here because it
								// may be null, so the key is absent from the JSON rather than
								// null.
								var provObj = new Dictionary<string, object>
								{
									{ "external_id", r.GetString(0) },
									{ "title", r.GetString(1) },
									{ "first_name", r.GetString(2) },
									{ "last_name", r.GetString(3) },
									{ "middle_initial", r.GetString(4) },
									{ "type", r.GetInt16(5) },
									{ "license", r.GetString(7) }
								};
								if (!(await r.IsDBNullAsync(6)))
								{
									provObj["email"] = r.GetString(6);
								}
								Console.WriteLine("===START");
								Console.WriteLine(JsonConvert.SerializeObject(provObj));
							}
						}
					}
				}
				else if (args.Length == 3 && args[0] == "--get-patient-appts")
				{
					string patientGuid = args[1];

					string after = args[2];
					// Only the shape is checked: four digits, then one or two digits for month and
					// day. A calendar-invalid value such as month 13 still passes, and a mismatch
					// exits with code 2.
					if (!Regex.IsMatch(after, @"^\d{4}-\d{1,2}-\d{1,2}$"))
					{
						Environment.Exit(2);
					}

					// The left join with lc.ddxlabcaseid IS NULL keeps only appointments that have
					// no lab case linked. The lower date bound is passed as the raw argument
					// string for the driver to compare.
					string sql = @"
                        SELECT
                            va.appointment_date,
                            va.start_hour,
                            va.start_minute
                        FROM
                            admin.v_appointment AS va
                        LEFT JOIN
                            admin.lc_ddxlabcase AS lc
                        ON
                            lc.appointmentid = va.appointment_id
                        WHERE
                            patient_guid = ?
                        AND
                            appointment_date >= ?
                        AND
                            lc.ddxlabcaseid IS NULL
                        ORDER BY
                            appointment_date
                    ";
					string cn = API.GetConnectionString();
					using (Database db = await Database.Open(cn, CancellationToken.None))
					{
						using (var cmd = new System.Data.Odbc.OdbcCommand(sql, db.Connection))
						{
							cmd.Parameters.AddWithValue("@guid", patientGuid);
							cmd.Parameters.AddWithValue("@after", after);
							using (var r = await cmd.ExecuteReaderAsync())
							{
								// The marker is printed before the rows, so a patient with no
								// matching appointments prints only the marker.
								Console.WriteLine("===START");
								while (await r.ReadAsync())
								{
									DateTime date = r.GetDateTime(0);
									// Date and start time are stored separately and recombined
									// here. For example, start_hour 9 and start_minute 30 print as
									// yyyy-MM-dd 09:30:00.
									DateTime apptDate = new DateTime(date.Year, date.Month, date.Day, r.GetInt16(1), r.GetInt16(2), 0, DateTimeKind.Local);
									Console.WriteLine(apptDate.ToString("yyyy-MM-dd HH:mm:00"));
								}
							}
						}
					}
				}
				else if (args.Length == 6 && args[0] == "--update-case-status")
				{
					// int.Parse throws on non-numeric input, which reaches the catch in Main and
					// exits with code 1.
					int caseId = int.Parse(args[1]);
					int labId = int.Parse(args[2]);
					string patientGuid = args[3];
					string appointment = args[4];
					int statusId = int.Parse(args[5]);

					// uses: lc_ddxlabcase, v_patient, v_appointment
					string cn = API.GetConnectionString();
					using (Database db = await Database.Open(cn, CancellationToken.None))
					{
						// get appointment id
						string sql;
						int appointmentId;
						// The appointment argument is used as an appointment id when it parses as
						// an integer. Otherwise it is treated as a date and looked up for this
						// patient.
						if (!int.TryParse(appointment, out appointmentId))
						{
							sql = @"
                                SELECT TOP 1
                                    appointment_id
                                FROM
                                    admin.v_appointment
                                WHERE
                                    patient_guid = ?
                                AND
                                    appointment_date = ?
                            ";

							using (var cmd = new System.Data.Odbc.OdbcCommand(sql, db.Connection))
							{
								cmd.Parameters.AddWithValue("@patient_guid", (object)patientGuid);
								cmd.Parameters.AddWithValue("@appt_date", (object)appointment);
								using (var r = await cmd.ExecuteReaderAsync())
								{
									if (!(await r.ReadAsync()))
									{
										Console.Error.WriteLine("appointment not found");
										// A missing appointment or, below, a missing patient exits
										// with code 2 and a message on standard error.
										Environment.Exit(2);
									}
									appointmentId = r.GetInt32(0);
								}
							}
						}

						// get patient id
						sql = @"
                            SELECT TOP 1
                                patient_id
                            FROM
                                admin.v_patient
                            WHERE
                                patient_guid = ?
                        ";
						int patientId;
						using (var cmd = new System.Data.Odbc.OdbcCommand(sql, db.Connection))
						{
							cmd.Parameters.AddWithValue("@patient_guid", (object)patientGuid);
							using (var r = await cmd.ExecuteReaderAsync())
							{
								if (!(await r.ReadAsync()))
								{
									Console.Error.WriteLine("patient not found");
									Environment.Exit(2);
								}
								patientId = r.GetInt32(0);
							}
						}

						// does existing row match specified lab case/lab/patient?
						sql = @"
                            SELECT TOP 1
                                appointmentId
                            FROM
                                admin.lc_ddxlabcase
                            WHERE
                                ddxlabcaseid = ?
                            AND
                                ddxlabid = ?
                            AND
                                patientid = ?
                        ";
						// These two flags encode three outcomes. With no matching row, insert
						// stays true and delete false. A row linked to another appointment sets
						// delete while insert stays true, so the row is removed and then added
						// again. A row on the same appointment clears insert, so it is edited or
						// removed in place.
						bool insert = true;
						bool delete = false;
						using (var cmd = new System.Data.Odbc.OdbcCommand(sql, db.Connection))
						{
							cmd.Parameters.AddWithValue("@labcaseid", caseId);
							cmd.Parameters.AddWithValue("@labid", labId);
							cmd.Parameters.AddWithValue("@patientid", patientId);
							using (var r = await cmd.ExecuteReaderAsync())
							{
								if (await r.ReadAsync())
								{ // row exists
									if (appointmentId != r.GetInt32(0))
									{ // appointment id doesn't match
										delete = true;
									}
									else
									{
										insert = false;
									}
								}
							}
						}

						// Delete existing row, if necessary
						if (delete)
						{
							// The delete is keyed on case id and lab id only, not on patient.
							using (var cmd = new System.Data.Odbc.OdbcCommand("call admin.sp_deletelc_ddxlabcase(?, ?)", db.Connection))
							{
								cmd.Parameters.AddWithValue("@caseid", caseId);
								cmd.Parameters.AddWithValue("@labid", labId);
								await cmd.ExecuteNonQueryAsync();
							}
						}

						// Insert or update
						if (statusId == 0 && !insert)
						{
							// Deleting the row
							using (var cmd = new System.Data.Odbc.OdbcCommand("call admin.sp_deletelc_ddxlabcase(?, ?)", db.Connection))
							{
								// Status 0 on a row already linked to the same appointment removes
								// that row instead of editing it.
								cmd.Parameters.AddWithValue("@caseid", caseId);
								cmd.Parameters.AddWithValue("@labid", labId);
								await cmd.ExecuteNonQueryAsync();
							}
						}
						else if (insert)
						{
							// Reached when no row existed or the old row was just deleted. Any
							// statusId, including 0, is passed through here.
							using (var cmd = new System.Data.Odbc.OdbcCommand("call admin.sp_addlc_ddxlabcase(?, ?, ?, ?, ?)", db.Connection))
							{
								cmd.Parameters.AddWithValue("@caseid", caseId);
								cmd.Parameters.AddWithValue("@labid", labId);
								cmd.Parameters.AddWithValue("@apptid", appointmentId);
								cmd.Parameters.AddWithValue("@patientId", patientId);
								cmd.Parameters.AddWithValue("@statusId", statusId);
								await cmd.ExecuteNonQueryAsync();
							}
						}
						else
						{
							// Same appointment and a non-zero status, so only the status is
							// changed.
							using (var cmd = new System.Data.Odbc.OdbcCommand("call admin.sp_editlc_ddxlabcase(?, ?, ?)", db.Connection))
							{
								cmd.Parameters.AddWithValue("@caseid", caseId);
								cmd.Parameters.AddWithValue("@labid", labId);
								cmd.Parameters.AddWithValue("@statusId", statusId);
								await cmd.ExecuteNonQueryAsync();
							}
						}
					}
				}
				else if (args.Length == 3 && args[0] == "--get-appointment-by-guid")
				{
					string patGuid = args[1];
					DateTime? date = default(DateTime?);
					try
					{
						// An unparseable date is swallowed and date stays null. The query then
						// matches on patient alone, and TOP 1 with no ORDER BY returns whichever
						// row the database yields first.
						date = DateTime.Parse(args[2], CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
					}
					catch (Exception) { } // invalid date

					string cn = API.GetConnectionString();
					using (Database db = await Database.Open(cn, CancellationToken.None))
					{
						string sql = @"
                            SELECT TOP 1
                                v_appointment.appointment_id,
                                v_appointment.appointment_date,
                                v_appointment.start_hour,
                                v_appointment.start_minute,
                                v_appointment.provider_id,
                                v_appointment.patient_guid,
                                lc_ddxlabcase.ddxlabcaseid,
                                lc_ddxlabcase.ddxlabid
                            FROM
                                admin.v_appointment
                            LEFT JOIN
                                admin.lc_ddxlabcase
                            ON
                                lc_ddxlabcase.appointmentId = v_appointment.appointment_id
                            WHERE
                                v_appointment.patient_guid = ?
                        ";
						if (date != null)
						{
							// The appended clause adds a second positional parameter, which is
							// added below in the same order.
							sql += "  AND v_appointment.appointment_date = ?";
						}

						using (var cmd = new System.Data.Odbc.OdbcCommand(sql, db.Connection))
						{
							cmd.Parameters.AddWithValue("@patientGuid", patGuid);
							if (date != null)
							{
								// Formatting to yyyy-MM-dd drops any time of day given in the
								// argument.
								cmd.Parameters.AddWithValue("@apptdate", ((DateTime)date).ToString("yyyy-MM-dd"));
							}
							// GetAppointment opens its own connections from cn for the follow-up
							// queries while db stays open.
							await GetAppointment(cn, cmd);
						}
					}
				}
				else if (args.Length == 2 && args[0] == "--get-appointment-by-id")
				{
					int apptId = int.Parse(args[1]);

					string cn = API.GetConnectionString();
					using (Database db = await Database.Open(cn, CancellationToken.None))
					{
						string sql = @"
                            SELECT TOP 1
                                v_appointment.appointment_id,
                                v_appointment.appointment_date,
                                v_appointment.start_hour,
                                v_appointment.start_minute,
                                v_appointment.provider_id,
                                v_appointment.patient_guid,
                                lc_ddxlabcase.ddxlabcaseid,
                                lc_ddxlabcase.ddxlabid
                            FROM
                                admin.v_appointment
                            LEFT JOIN
                                admin.lc_ddxlabcase
                            ON
                                lc_ddxlabcase.appointmentId = v_appointment.appointment_id
                            WHERE
                                v_appointment.appointment_id = ?
                        ";
						using (var cmd = new System.Data.Odbc.OdbcCommand(sql, db.Connection))
						{
							cmd.Parameters.AddWithValue("@apptId", apptId);
							await GetAppointment(cn, cmd);
						}
					}
				}
				else if (args.Length == 2 && args[0] == "--install")
				{
					string installDir = args[1];

					string chartPath = System.IO.Path.Combine(installDir, "bin", "VALDETIA.Pelnero.ChartPanel.dll");
					// Registers the ChartPanel assembly from the bin folder under installDir,
					// together with the class name. The identifier string and the final argument
					// are passed to the API unchanged.
					API.RegisterIntegrationComponent("50cae924-d15e-4058-84fc-ccef2b0b46a4",
						chartPath, "VALDETIA.Pelnero.ChartPanel.VALDETIAControl", 1);
				}
				else
				{
					// Any unrecognized command or wrong argument count lands here, prints the
					// usage text and exits with code 1.
					Console.Error.WriteLine("Commands:");
					Console.Error.WriteLine("  --select-files <patient guid>");
					Console.Error.WriteLine("  --more-info <patient guid>");
					Console.Error.WriteLine("  --set-valdetia-path <VALDETIA.exe full path>");
					Console.Error.WriteLine("  --chartnum-to-guid <patient chart number>");
					Console.Error.WriteLine("  --get-patient <patient guid>");
					Console.Error.WriteLine("  --get-provider <provider id>");
					Console.Error.WriteLine("  --get-patient-appts <patient guid> <after yyyy-MM-dd>");
					Console.Error.WriteLine("  --update-case-status <case id> <lab id> <patient guid> <appointment date/appointment ID> <status id>");
					Console.Error.WriteLine("  --get-appointment-by-guid <patient guid> <date>");
					Console.Error.WriteLine("  --install <install dir>");
					Environment.Exit(1);
				}
			};
			try
			{
				// GetResult rethrows the original exception rather than wrapping it in an
				// AggregateException, so err.ToString shows the real failure.
				f().GetAwaiter().GetResult();
			}
			catch (Exception err)
			{
				Console.Error.WriteLine(err.ToString());
				Environment.Exit(1);
			}
		}

		/// <summary>
		/// Reads the first row of cmd and prints it as AppointmentGetResult JSON. The command's
		/// SELECT must list appointment id, date, start hour, start minute, provider id, patient
		/// GUID, lab case id and lab id in that order. With no row it still prints the marker and
		/// an object with null fields and empty lists.
		/// </summary>
		private static async Task GetAppointment(string cn, System.Data.Odbc.OdbcCommand cmd)
		{
			// The lists are created up front so they serialize as empty arrays rather than null
			// when no procedures are found.
			AppointmentGetResult result = new AppointmentGetResult
			{
				Procedures = new List<object>(),
				Teeth = new List<int>()
			};
			using (DbDataReader r = await cmd.ExecuteReaderAsync())
			{
				if (!(await r.ReadAsync()))
				{
					Console.WriteLine("===START");
					Console.WriteLine(JsonConvert.SerializeObject(result));
					return;
				}
				int apptId = r.GetInt32(0);
				if (!(await r.IsDBNullAsync(1)))
				{
					DateTime d = r.GetDateTime(1);
					// A null date leaves Date null. Hour and minute are read only when the date is
					// present.
					result.Date = (new DateTime(d.Year, d.Month, d.Day, r.GetInt16(2), r.GetInt16(3), 0, DateTimeKind.Local)).ToString("yyyy-MM-dd HH:mm:00");
				}
				result.ProviderID = r.GetString(4);
				if (!(await r.IsDBNullAsync(5)))
				{
					result.PatientGuid = r.GetString(5);
				}
				if (!(await r.IsDBNullAsync(6)))
				{
					// Convert.ToInt32 on the raw value accepts whichever integer type the driver
					// returns for these columns.
					result.CaseId = Convert.ToInt32(r.GetValue(6));
				}
				if (!(await r.IsDBNullAsync(7)))
				{
					result.LabId = Convert.ToInt32(r.GetValue(7));
				}
				// A null result (no appt row) and an empty array both skip the tooth lookup,
				// leaving Procedures and Teeth empty.
				int[] procs = await GetAppointmentProcedures(cn, apptId);
				if (procs != null)
				{
					if (procs.Length > 0)
					{
						await SetProcedureTeeth(cn, procs, result);
					}
				}
				Console.WriteLine("===START");
				Console.WriteLine(JsonConvert.SerializeObject(result));
			}
		}

		/// <summary>
		/// Looks up the code and tooth range for every procedure id in a single query. It appends
		/// one Procedures entry per returned row, and one Teeth entry per tooth within that row's
		/// valid range.
		/// </summary>
		private static async Task SetProcedureTeeth(string cn, int[] procs, AppointmentGetResult result)
		{
			if (procs == null || procs.Length == 0)
			{
				return;
			}
			using (Database conn = await Database.Open(cn, CancellationToken.None))
			{
				// The ids are integers, so they are joined straight into the IN list: ids 12 and
				// 40 give IN(12, 40). The early return above keeps the list non-empty.
				string sql = string.Format(@"
                    SELECT
                        'ADA' as standard,
                        TRIM(proccode.adacode) as code,
                        fullproclog.toothrangestart,
                        fullproclog.toothrangeend
                    FROM
                        admin.fullproclog
                    JOIN
                        admin.proccode
                    ON
                        fullproclog.proccodeid = proccode.proccodeid
                    WHERE
                        fullproclog.procid IN({0})
                ", String.Join(", ", procs));
				using (var cmd = new System.Data.Odbc.OdbcCommand(sql, conn.Connection))
				{
					using (var r = await cmd.ExecuteReaderAsync())
					{
						while (await r.ReadAsync())
						{
							string standard = r.GetString(0);
							string code = r.GetString(1);
							short toothRangeStart = r.GetInt16(2);
							short toothRangeEnd = r.GetInt16(3);

							// The procedure is added before the range checks, so a row with an
							// invalid tooth range still lists its code.
							result.Procedures.Add(new { standard, code });

							// Normalizes a reversed range, so 5..3 becomes 3..5.
							if (toothRangeStart > toothRangeEnd)
							{ // checking just in case
								short tmp = toothRangeStart;
								toothRangeStart = toothRangeEnd;
								toothRangeEnd = tmp;
							}
							// If either end falls outside 1 to 32, no teeth are added for the row.
							// For example, a range of 0..0 adds none.
							if (toothRangeStart < 1 || toothRangeStart > 32 || toothRangeEnd < 1 || toothRangeEnd > 32)
							{ // checking just in case
								continue;
							}
							// For example, Universal range 3..5 adds FDI 16, 15 and 14 in that
							// order.
							for (short tooth = toothRangeStart; tooth <= toothRangeEnd; tooth++)
							{
								result.Teeth.Add(universalToFdi[tooth - 1]);
							}
						}
					}
				}
			}
		}

		// returns null if appointment could not be found
		private static async Task<int[]> GetAppointmentProcedures(string cn, int apptId)
		{
			// Reads the twenty codeid columns of the appointment row and returns the positive
			// values as procedure ids, in column order. Zero and negative slots are dropped, so an
			// appointment with no procedures gives an empty array rather than null.
			using (Database conn = await Database.Open(cn, CancellationToken.None))
			{
				string sql = @"
                    SELECT TOP 1
                        codeid1, codeid2, codeid3, codeid4, codeid5, codeid6, codeid7, codeid8, codeid9, codeid10,
                        codeid11, codeid12, codeid13, codeid14, codeid15, codeid16, codeid17, codeid18, codeid19, codeid20
                    FROM
                        admin.appt
                    WHERE
                        appt.apptid = ?
                ";

				using (var cmd = new System.Data.Odbc.OdbcCommand(sql, conn.Connection))
				{
					cmd.Parameters.AddWithValue("@apptid", apptId);
					using (var r = await cmd.ExecuteReaderAsync())
					{
						if (!(await r.ReadAsync()))
						{
							return null;
						}
						var l = new List<int>(20);
						for (int i = 0; i < 20; ++i)
						{
							// Columns are read by ordinal 0 to 19, matching codeid1 to codeid20 in
							// the SELECT.
							l.Add(r.GetInt32(i));
						}
						return l.Where(num => num > 0).ToArray();
					}
				}
			}
		}
	}
}

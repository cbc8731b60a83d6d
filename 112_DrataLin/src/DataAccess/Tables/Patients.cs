/*
 * Runs queries over the Patients table and returns patient ids, list view text or a new id. Each
 * id query sends its SQL through a DbDataAdapter from DataAccessLayer, fills a fresh DataSet and
 * copies the PatientId column of its first table into an int array, so callers get a detached
 * snapshot. AddPatient and RemovePatient open a connection themselves and run a single command.
 * Search values go in as parameters; the sort text is the one value joined into SQL text, and it
 * passes SafeSortOption first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;


namespace DrataLin.DataAccess.Tables
{
    static class Patients
    {
        /// <summary>
        /// Accepts one or more comma-separated column names, each starting with a letter or
        /// underscore and optionally followed by ASC or DESC in any case, with whitespace allowed
        /// around them. "NameLast DESC, NameFirst" matches; text with a quote, semicolon, bracket
        /// or parenthesis does not.
        /// </summary>
        private static readonly Regex SortOptionPattern = new Regex(
            @"^\s*[A-Za-z_][A-Za-z0-9_]*(\s+(ASC|DESC))?(\s*,\s*[A-Za-z_][A-Za-z0-9_]*(\s+(ASC|DESC))?)*\s*$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Returns the text unchanged when it matches SortOptionPattern and NameLast otherwise,
        /// including for null, so ORDER BY only ever receives a plain column list.
        /// </summary>
        private static string SafeSortOption(string sortOption)
        {
            if (sortOption == null || !SortOptionPattern.IsMatch(sortOption))
                return "NameLast";
            return sortOption;
        }

        public static IEnumerable<int> AllPatients
        {
            // The query runs on every get and has no ORDER BY, so the ids come in whatever order
            // the database returns.
            get
            {
                const string query = "SELECT PatientId FROM Patients";
                using (DbDataAdapter dataAdapter = DataAccessLayer.GetDbDataAdapter(query))
                {
                    using (DataSet patientsResult = new DataSet())
                    {
                        dataAdapter.Fill(patientsResult);
                        int[] ids = new int[patientsResult.Tables[0].Rows.Count];
                        for (int i = 0; i < ids.Length; i++)
                            ids[i] = (int)patientsResult.Tables[0].Rows[i]["PatientId"];
                        return ids;
                    }
                }
            }
        }


        public static IEnumerable<int> GetPatientsForSearch(string searchText, string sortOption)
        {
            if (sortOption == null)
                sortOption = "NameLast";
            sortOption = SafeSortOption(sortOption);
            string query;
            // searchText must hold at least one character, since its first character is read here.
            // A leading '#' limits the search to BridgeId prefixes, so "#CL" finds BridgeIds
            // starting with "CL", and that branch has no ORDER BY. Otherwise the text is a prefix
            // of the last name, the first name, the four first/last combinations joined by ", " or
            // a space, or BridgeId; "Doe, J" matches NameLast Doe with a NameFirst starting with
            // J.
            if(searchText[0] == '#')
				query = "SELECT PatientId FROM Patients WHERE BridgeId LIKE @SearchText + '%'";
			else
				query = 
				"SELECT PatientId FROM Patients WHERE NameLast LIKE @SearchText + '%'  \r\n  " +
                "OR NameFirst LIKE @SearchText + '%' \r\n " +
				"OR NameFirst + ', ' + NameLast LIKE @SearchText + '%'\r\n" +
				"OR NameLast + ', ' + NameFirst LIKE @SearchText + '%'\r\n" +
				"OR NameFirst + ' ' + NameLast LIKE @SearchText + '%'\r\n" +
				"OR NameLast + ' ' + NameFirst LIKE @SearchText + '%' \r\n " +
				"OR BridgeId LIKE @SearchText + '%'\r\n" +
				"ORDER BY " + sortOption;

            // The '#' is removed only after the query is chosen; stripping it earlier would make
            // the test above look at the second character.
            if (searchText[0] == '#')
                searchText = searchText.Remove(0, 1);
            using (DbDataAdapter dataAdapter = DataAccessLayer.GetDbDataAdapter(query))
            {
                // The text is bound as a parameter, but any % or _ in it still acts as a LIKE
                // wildcard, since the bound value becomes part of the pattern.
                DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "@SearchText", searchText);
                using (DataSet patientsResult = new DataSet())
                {
                    dataAdapter.Fill(patientsResult);
                    int[] ids = new int[patientsResult.Tables[0].Rows.Count];
                    for (int i = 0; i < ids.Length; i++)
                        ids[i] = (int)patientsResult.Tables[0].Rows[i]["PatientId"];
                    return ids;
                }
            }
        }

		/// <summary>
		/// Returns every patient id ordered by the checked sort text; no WHERE clause filters the
		/// rows.
		/// </summary>
		public static IEnumerable<int> GetAllPatientsForSort(string searchText, string sortOption)
		{
			string query = "SELECT * FROM Patients ORDER BY " + SafeSortOption(sortOption);
			using (DbDataAdapter dataAdapter = DataAccessLayer.GetDbDataAdapter(query))
			{
				DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "@SearchText", searchText);
				using (DataSet patientsResult = new DataSet())
				{
					dataAdapter.Fill(patientsResult);
					int[] ids = new int[patientsResult.Tables[0].Rows.Count];
					for (int i = 0; i < ids.Length; i++)
						ids[i] = (int)patientsResult.Tables[0].Rows[i]["PatientId"];
					return ids;
				}
			}
		}

		/// <summary>
		/// Exact BridgeId match; the result may hold several ids or none, as nothing here assumes
		/// BridgeId is unique.
		/// </summary>
		public static IEnumerable<int> GetPatientsForBridgeId(string bridgeId)
		{
			const string query = "SELECT PatientId FROM Patients WHERE BridgeId = @BridgeId";
			using (DbDataAdapter dataAdapter = DataAccessLayer.GetDbDataAdapter(query))
			{
				DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "@BridgeId", bridgeId);
				using (DataSet patientsResult = new DataSet())
				{
					dataAdapter.Fill(patientsResult);
					int[] ids = new int[patientsResult.Tables[0].Rows.Count];
					for (int i = 0; i < ids.Length; i++)
						ids[i] = (int)patientsResult.Tables[0].Rows[i]["PatientId"];
					return ids;
				}
			}
		}

        /// <summary>
        /// The two name conditions are ORed, and an empty name gives the pattern '%', so an empty
        /// nameLast lets every row with a non-null NameLast through.
        /// </summary>
        public static IEnumerable<int> GetPatientsForSearch(string nameFirst, string nameLast, bool filterByPrefixes)
        {
            string query;
            // With filterByPrefixes the name conditions are grouped in parentheses, so the
            // BridgeId prefix condition restricts both.
            query = filterByPrefixes
                                ? "SELECT PatientId FROM Patients WHERE (NameLast LIKE @NameLast + '%' OR NameFirst LIKE @NameFirst + '%') AND (BridgeId LIKE 'Orphan of %' OR BridgeId LIKE 'BRATAVEX%' OR BridgeId LIKE 'CLIO%')"
                                : "SELECT PatientId FROM Patients WHERE NameLast LIKE @NameLast + '%' OR NameFirst LIKE @NameFirst + '%'";
            using (DbDataAdapter dataAdapter = DataAccessLayer.GetDbDataAdapter(query))
            {
                DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "@NameLast", nameLast);
                DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "@NameFirst", nameFirst);
                using (DataSet patientsResult = new DataSet())
                {
                    dataAdapter.Fill(patientsResult);
                    int[] ids = new int[patientsResult.Tables[0].Rows.Count];
                    for (int i = 0; i < ids.Length; i++)
                        ids[i] = (int)patientsResult.Tables[0].Rows[i]["PatientId"];
                    return ids;
                }
            }
        }

        /// <summary>
        /// The id must exist, because Rows[0] throws IndexOutOfRangeException when no row is found.
        /// The array holds BridgeId, NameLast, NameFirst, date of birth and PostalCode, in that
        /// order.
        /// </summary>
        public static string[] GetPatientListViewData(int patientId)
        {
            const string query = "SELECT BridgeId, NameLast, NameFirst, DateOfBirth, PostalCode FROM Patients WHERE PatientId = @PatientId";
            string[] listViewData = new string[5];    
            using (DbDataAdapter dataAdapter = DataAccessLayer.GetDbDataAdapter(query))
            {
                DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "@PatientId", patientId);
                using (DataSet patientsResult = new DataSet())
                {
                    dataAdapter.Fill(patientsResult);
                    listViewData[0] = TableRowBase.GetColumnData<string>(patientsResult.Tables[0].Rows[0], "BridgeId", string.Empty);
                    listViewData[1] = (string)patientsResult.Tables[0].Rows[0]["NameLast"];
                    listViewData[2] = (string)patientsResult.Tables[0].Rows[0]["NameFirst"];
                    // Same UTC-to-local conversion as Patient.DateOfBirth, then a short date in
                    // the current culture; an empty string when no date is stored.
                    listViewData[3] = TableRowBase.GetColumnData<DateTime?>(patientsResult.Tables[0].Rows[0], "DateOfBirth", null) == null ? string.Empty : TableRowBase.GetColumnData<DateTime?>(patientsResult.Tables[0].Rows[0], "DateOfBirth", null).Value.ToLocalTime().ToShortDateString();
                    listViewData[4] = TableRowBase.GetColumnData<string>(patientsResult.Tables[0].Rows[0], "PostalCode", string.Empty);
                }
            }
            return listViewData;
        }

        public static int AddPatient(string lastName, string firstName) 
        {
            int id;
            using (DbConnection conn = DataAccessLayer.GetDbConnection())
            {
                // CreatedDate is written in UTC to match Patient.CreatedDate's conversion; SELECT
                // @@IDENTITY returns the last identity generated in this session as a numeric
                // value, hence Convert.ToInt32 below.
                const string query = "INSERT INTO Patients (NameLast, NameFirst, CreatedDate) VALUES (@LastName, @FirstName, GETUTCDATE()); SELECT @@IDENTITY;";
                DbCommand command = DataAccessLayer.GetDbCommand(query, conn);
                DataAccessLayer.AddParameterWithValue(command.Parameters, "@LastName", lastName);
                DataAccessLayer.AddParameterWithValue(command.Parameters, "@FirstName", firstName);

                conn.Open();
                id = Convert.ToInt32(command.ExecuteScalar());
                conn.Close();
            }
            return id;
        }

        /// <summary>
        /// An id with no matching row simply affects no rows.
        /// </summary>
        public static void RemovePatient(int patientId)
        {
			using (DbConnection conn = DataAccessLayer.GetDbConnection())
			{
				const string query = "DELETE FROM Patients WHERE PatientId = @id;";
				DbCommand command = DataAccessLayer.GetDbCommand(query, conn);
				DataAccessLayer.AddParameterWithValue(command.Parameters, "@id", patientId);

				conn.Open();
				command.ExecuteNonQuery();
				conn.Close();
			}
        }
    }
}

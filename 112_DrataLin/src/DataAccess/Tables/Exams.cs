/*
 * Static commands and queries on the Exams table that work with exam ids. They create an exam with
 * a server-side UTC timestamp, delete one, list ids overall or per patient, and fetch the two
 * display strings for one exam. Each call opens and disposes its own connection or adapter.
 */
using System.Collections.Generic;
using System.Data;

namespace DrataLin.DataAccess.Tables
{
	internal static class Exams
	{
		#region Properties

		public static IEnumerable<int> AllExams
		{
			get
			{
				using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ExamId FROM Exams"))
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new int[dataSet.Tables[0].Rows.Count];
					for (int i = 0; i < result.Length; i++)
						result[i] = (int)dataSet.Tables[0].Rows[i]["ExamId"];

					return result;
				}
			}
		}
		#endregion

		#region Public Methods

		public static int AddExam(int patientId, string clioLayout)
		{
			using (var cn = DataAccessLayer.GetDbConnection())
			{
				var cmd = DataAccessLayer.GetDbCommand(@"INSERT INTO Exams (PatientId, ClioLayout, CreatedDate) VALUES (@PatientId, @ClioLayout, GETUTCDATE()); SELECT @@IDENTITY;", cn);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@PatientId", patientId);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@ClioLayout", clioLayout);
				cn.Open();
				// @@IDENTITY comes back as decimal, which is why Convert.ToInt32 is used.
				int id = System.Convert.ToInt32(cmd.ExecuteScalar());
				cn.Close();
				return id;
			}
		}

		/// <summary>
		/// Deletes only the exam row; nothing here touches its ClioImages rows.
		/// </summary>
		public static void RemoveExam(int examId)
		{
			using (var cn = DataAccessLayer.GetDbConnection())
			{
				var cmd = DataAccessLayer.GetDbCommand("DELETE FROM Exams WHERE ExamId = @id;", cn);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@id", examId);
				cn.Open();
				cmd.ExecuteNonQuery();
				cn.Close();
			}
		}

		/// <summary>
		/// Index 0 holds ClioLayout. Index 1 holds the creation date, converted to local time and
		/// formatted with the current culture's short date pattern. A missing exam makes Rows[0]
		/// throw, and a NULL ClioLayout makes the string cast throw.
		/// </summary>
		public static string[] GetExamListViewData(int examId)
		{
			var result = new string[2];

			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioLayout, CreatedDate FROM Exams WHERE ExamId = @ExamId"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ExamId", examId);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					result[0] = (string)dataSet.Tables[0].Rows[0]["ClioLayout"];
					var timestamp = ((System.DateTime)dataSet.Tables[0].Rows[0]["CreatedDate"]).ToLocalTime();
					result[1] = timestamp.ToShortDateString();
				}
			}

			return result;
		}

		public static IEnumerable<int> GetExamsForPatient(int patientId)
		{
			// Orders by CreatedDate descending, so the newest exam comes first.
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ExamId FROM Exams WHERE PatientId = @PatientId ORDER BY CreatedDate DESC"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PatientId", patientId);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new int[dataSet.Tables[0].Rows.Count];
					for (int i = 0; i < result.Length; i++)
						result[i] = (int)dataSet.Tables[0].Rows[i]["ExamId"];

					return result;
				}
			}
		}
		#endregion
	}
}

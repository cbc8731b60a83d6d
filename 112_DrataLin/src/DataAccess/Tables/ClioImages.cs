/*
 * Static queries and commands for the ClioImages table that work with image ids rather than loaded
 * rows. Inserts return the new id and deletes take one. The lookups return ids filtered by exam,
 * patient, placeholder type and tooth numbers, or the images with no patient. Each method opens
 * its own connection or adapter and copies results into an array or list before disposing it, so
 * enumerating a returned sequence never touches the database.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DrataLin.DataAccess.Tables
{
	internal static class ClioImages
	{
		#region Properties

		/// <summary>
		/// Runs a new query on every access and returns an array. There is no ORDER BY, so the
		/// order is whatever the database produces.
		/// </summary>
		public static IEnumerable<int> AllClioImages
		{
			get
			{
				using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId FROM ClioImages"))
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new int[dataSet.Tables[0].Rows.Count];
					for (int i = 0; i < result.Length; i++)
						result[i] = (int)dataSet.Tables[0].Rows[i]["ClioImageId"];

					return result;
				}
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// CreatedDate is set on the server with GETUTCDATE(), so it is UTC and the caller cannot
		/// choose it. UmPerPixel, Inverted, Hash, Description and AdvancedFilter are not part of
		/// the insert.
		/// </summary>
		public static int AddClioImage(int? patientId, int? examId, string source, int? placeholderIndex, int placeholderType, string toothNumbers, int rotation, bool mirrored, double gamma, int contrast, double colorizeGamma, int colorizeContrast, double reliefGamma, int reliefContrast, int filter)
		{
			using (var cn = DataAccessLayer.GetDbConnection())
			{
				var cmd = DataAccessLayer.GetDbCommand(
					@"INSERT INTO ClioImages (PatientId, ExamId, Source, PlaceholderIndex, PlaceholderType, ToothNumbers, CreatedDate, Rotation, Mirrored, Gamma, Contrast, ColorizeGamma, ColorizeContrast, ReliefGamma, ReliefContrast, Filter) VALUES (@PatientId, @ExamId, @Source, @PlaceholderIndex, @PlaceholderType, @ToothNumbers, GETUTCDATE(), @Rotation, @Mirrored, @Gamma, @Contrast, @ColorizeGamma, @ColorizeContrast, @ReliefGamma, @ReliefContrast, @Filter); SELECT @@IDENTITY;", cn);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@PatientId", patientId);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@ExamId", examId);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@Source", source);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@PlaceholderIndex", placeholderIndex);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@PlaceholderType", placeholderType);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@ToothNumbers", toothNumbers);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@Rotation", rotation);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@Mirrored", mirrored);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@Gamma", gamma);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@Contrast", contrast);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@ColorizeGamma", colorizeGamma);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@ColorizeContrast", colorizeContrast);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@ReliefGamma", reliefGamma);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@ReliefContrast", reliefContrast);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@Filter", filter);

				cn.Open();
				// SELECT @@IDENTITY returns a numeric value, which ADO.NET gives back as decimal,
				// so Convert.ToInt32 is used instead of an unboxing cast. @@IDENTITY is the last
				// identity created on this connection in any scope.
				int id = System.Convert.ToInt32(cmd.ExecuteScalar());
				cn.Close();
				return id;
			}
		}

		/// <summary>
		/// Deletes by id. An id that does not exist affects no rows and raises no error.
		/// </summary>
		public static void RemoveClioImage(int clioImageId)
		{
			using (var cn = DataAccessLayer.GetDbConnection())
			{
				var cmd = DataAccessLayer.GetDbCommand("DELETE FROM ClioImages WHERE ClioImageId = @id;", cn);
				DataAccessLayer.AddParameterWithValue(cmd.Parameters, "@id", clioImageId);
				cn.Open();
				cmd.ExecuteNonQuery();
				cn.Close();
			}
		}

		/// <summary>
		/// Returns the ids of every image in one exam, or an empty array if there are none.
		/// </summary>
		public static IEnumerable<int> GetImagesForExam(int examId)
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId FROM ClioImages WHERE ExamId = @ExamId"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ExamId", examId);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new int[dataSet.Tables[0].Rows.Count];
					for (int i = 0; i < result.Length; i++)
						result[i] = (int)dataSet.Tables[0].Rows[i]["ClioImageId"];

					return result;
				}
			}
		}

		/// <summary>
		/// A value-type snapshot of the columns that the exam list view reads. The query fetches
		/// only these eight columns instead of every column per image.
		/// </summary>
		public struct ClioImageExamListViewData
		{
			public int Id;
			public int? PlaceholderIndex;
			public int? PatientId;
			public int Rotation;
			public bool Mirrored;
			public bool Inverted;
			public double Gamma;
			public int Contrast;
		}

		/// <summary>
		/// PlaceholderIndex and PatientId, which AddClioImage may store as NULL, come back as null.
		/// </summary>
		public static IEnumerable<ClioImageExamListViewData> GetImagesForExamListView(int examId)
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId, PlaceholderIndex, PatientId, Rotation, Mirrored, Inverted, Gamma, Contrast FROM ClioImages WHERE ExamId = @ExamId"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ExamId", examId);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new ClioImageExamListViewData[dataSet.Tables[0].Rows.Count];
					// Fields are set in place through result[i], which works because an array
					// element of a struct type is a variable. With a List the same assignments
					// would not compile.
					for (int i = 0; i < result.Length; i++)
					{
						result[i].Id = (int)dataSet.Tables[0].Rows[i]["ClioImageId"];
						result[i].PlaceholderIndex = dataSet.Tables[0].Rows[i]["PlaceholderIndex"] as int?;
						result[i].PatientId = dataSet.Tables[0].Rows[i]["PatientId"] as int?;
						result[i].Rotation = (int)dataSet.Tables[0].Rows[i]["Rotation"];
						result[i].Mirrored = (bool)dataSet.Tables[0].Rows[i]["Mirrored"];
						result[i].Inverted = (bool)dataSet.Tables[0].Rows[i]["Inverted"];
						result[i].Gamma = (double)dataSet.Tables[0].Rows[i]["Gamma"];
						result[i].Contrast = (int)dataSet.Tables[0].Rows[i]["Contrast"];
					}

					return result;
				}
			}
		}

		/// <summary>
		/// Returns the ids of every image for one patient across all of that patient's exams.
		/// </summary>
		public static IEnumerable<int> GetImagesForPatient(int patientId)
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId FROM ClioImages WHERE PatientId = @PatientId"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PatientId", patientId);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new int[dataSet.Tables[0].Rows.Count];
					for (int i = 0; i < result.Length; i++)
						result[i] = (int)dataSet.Tables[0].Rows[i]["ClioImageId"];

					return result;
				}
			}
		}

		/// <summary>
		/// History for an image that has no tooth numbers. It returns other images with the same
		/// patient and placeholder type whose ToothNumbers is NULL or empty, and excludes the image
		/// itself by id.
		/// </summary>
		public static IEnumerable<int> GetImagesForHistory(int clioImageId, int? patientId, int placeholderType)
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId FROM ClioImages WHERE ClioImageId != @ClioImageId AND PatientId = @PatientId AND PlaceholderType = @PlaceholderType AND (ToothNumbers IS NULL OR ToothNumbers = '')"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ClioImageId", clioImageId);
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PatientId", patientId);
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PlaceholderType", placeholderType);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new int[dataSet.Tables[0].Rows.Count];
					for (int i = 0; i < result.Length; i++)
						result[i] = (int)dataSet.Tables[0].Rows[i]["ClioImageId"];

					return result;
				}
			}
		}

		/// <summary>
		/// Runs one substring query per tooth number and merges the ids in first-seen order.
		/// Duplicates are dropped, since an image that lists two of the given teeth is returned by
		/// both queries. An empty toothNumbers yields an empty list and runs no query.
		/// </summary>
		public static IEnumerable<int> GetImagesForHistory(int clioImageId, int? patientId, int placeholderType, IEnumerable<string> toothNumbers)
		{
			var clioImageIds = new List<int>();
			foreach (string toothNumber in toothNumbers)
				clioImageIds.AddRange(from int id in GetSimilarImagesForHistory(clioImageId, patientId, placeholderType, toothNumber) where !clioImageIds.Contains(id) select id);

			return clioImageIds;
		}

		/// <summary>
		/// Matches the whole ToothNumbers string exactly, unlike the overload that takes a
		/// sequence, which matches each tooth as a substring.
		/// </summary>
		public static IEnumerable<int> GetImagesForHistory(int clioImageId, int? patientId, int placeholderType, string toothNumbers)
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId FROM ClioImages WHERE ClioImageId != @ClioImageId AND PatientId = @PatientId AND PlaceholderType = @PlaceholderType AND ToothNumbers = @ToothNumbers"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ClioImageId", clioImageId);
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PatientId", patientId);
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PlaceholderType", placeholderType);
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ToothNumbers", toothNumbers);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new int[dataSet.Tables[0].Rows.Count];
					for (int i = 0; i < result.Length; i++)
						result[i] = (int)dataSet.Tables[0].Rows[i]["ClioImageId"];

					return result;
				}
			}
		}

		/// <summary>
		/// Finds the exams that hold any image of this patient whose ToothNumbers contains one of
		/// the given teeth. One query runs per tooth number. Exam ids are de-duplicated across
		/// teeth and kept in first-seen order.
		/// </summary>
		public static IEnumerable<int> GetExamsForFilter(int? patientId, IEnumerable<string> toothNumbers)
		{
			var examIds = new List<int>();

			foreach (string toothNumber in toothNumbers)
			{
				// '%' + @ToothNumber + '%' makes this a substring test, so tooth 1 also matches a
				// ToothNumbers value of 12 or 21.
				using (var adapter = DataAccessLayer.GetDbDataAdapter(@"SELECT ExamId FROM ClioImages WHERE PatientId = @PatientId AND ToothNumbers LIKE '%' + @ToothNumber + '%'"))
				{
					DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PatientId", patientId);
					DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ToothNumber", toothNumber);
					using (var dataSet = new DataSet())
					{
						adapter.Fill(dataSet);
						for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
						{
							// ExamId is unboxed directly, so a matching image stored without an
							// exam makes this throw.
							var id = (int)dataSet.Tables[0].Rows[i]["ExamId"];
							if (!examIds.Contains(id))
								examIds.Add(id);
						}
					}
				}
			}

			return examIds;
		}

		/// <summary>
		/// Returns the images that have no patient, whatever their exam.
		/// </summary>
		public static IEnumerable<int> GetCartImages()
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId FROM ClioImages WHERE PatientId IS NULL"))
			using (var dataSet = new DataSet())
			{
				adapter.Fill(dataSet);

				var result = new int[dataSet.Tables[0].Rows.Count];
				for (int i = 0; i < result.Length; i++)
					result[i] = (int)dataSet.Tables[0].Rows[i]["ClioImageId"];

				return result;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Substring counterpart of the exact-match history query, handling one tooth number at a
		/// time. Only the sequence overload of GetImagesForHistory calls it.
		/// </summary>
		private static IEnumerable<int> GetSimilarImagesForHistory(int clioImageId, int? patientId, int placeholderType, string toothNumber)
		{
			using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId FROM ClioImages WHERE ClioImageId != @ClioImageId AND PatientId = @PatientId AND PlaceholderType = @PlaceholderType AND ToothNumbers LIKE '%' + @ToothNumber + '%'"))
			{
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ClioImageId", clioImageId);
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PatientId", patientId);
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@PlaceholderType", placeholderType);
				DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "@ToothNumber", toothNumber);
				using (var dataSet = new DataSet())
				{
					adapter.Fill(dataSet);

					var result = new int[dataSet.Tables[0].Rows.Count];
					for (int i = 0; i < result.Length; i++)
						result[i] = (int)dataSet.Tables[0].Rows[i]["ClioImageId"];

					return result;
				}
			}
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Automator.Utility;

namespace Automator.ImagingConnector.GalneZo
{
    /// <summary>
    /// Container for a row in the Exam table.
    /// </summary>
    public class Exam : TableRowBase
    {
        #region Properties

        /// <summary>
        /// Identifier of this row of data.
        /// </summary>
        public long ExamId => Id;

        /// <summary>
        /// Value of ExamCategory.ExamCategoryId for this exam.
        /// </summary>
        public ExamCategory ExamCategory => (ExamCategory)DataRow["ExamCategoryID"];

        /// <summary>
        /// Value of Template.TemplateId for this exam.
        /// </summary>
        public Template Template => (Template)DataRow["TemplateID"];

        /// <summary>
        /// Value of CustomTemplateId for this exam, if the template is set to Custom.
        /// </summary>
        public long? CustomTemplateId => GetColumnData<long?>("CustomTemplateID", null);

        /// <summary>
        /// Exam date/time of when the procedure was performed and images were taken.
        /// </summary>
        public DateTime ExamDate => DateTime.SpecifyKind((DateTime)DataRow["ExamDate"], DateTimeKind.Utc);

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the name of the corresponding database table.
        /// </summary>
        protected override string TableName => "Exam";

        /// <summary>
        /// Gets the name of the corresponding primary key.
        /// </summary>
        protected override string PrimaryKeyName => "ExamID";

        #endregion

        #region Constructors

        /// <summary>
        /// Loads a row from the Exam table in the associated database.
        /// </summary>
        /// <param name="id">Key to retrieve row from db.</param> 
        public Exam(long id) : base(id)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets identifiers of rows in the Exam table that are associated with the specified patient that have `IsHidden == false`, newest first.
        /// </summary>
        /// <param name="patientId">Patient associated with the corresponding Exam rows.</param>
        /// <returns>A list of IDs</returns>
        public static IEnumerable<long> GetNonHiddenExamsByPatientId(long patientId)
        {
            // A new connection is created per call; Fill opens and closes it itself, so no
            // explicit Open is needed.
            using (var connection = GetConnection())
            using (var adapter = GetDataAdapter("SELECT ExamID FROM Exam WHERE PatientID = @PatientId AND IsHidden = 'false' ORDER BY ExamDate DESC", connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@PatientId", patientId);
                using (DataSet ds = new DataSet())
                {
                    adapter.Fill(ds);

                    var examIds = new long[ds.Tables[0].Rows.Count];
                    for (int i = 0; i < examIds.Length; i++)
                    {
                        // The cast requires ExamID to be a bigint column; any other integer type
                        // throws InvalidCastException here.
                        examIds[i] = (long)ds.Tables[0].Rows[i]["ExamID"];
                    }

                    // An empty array is returned when the patient has no visible exams, so callers
                    // never receive null.
                    return examIds;
                }
            }
        }

        #endregion
    }
}

namespace DrataLin.Business_Logic.Images
{
    #region Namespaces
    using System;
    using System.Collections.Generic;
    using System.Data;

    using DrataLin.DataAccess;
    using DrataLin.Interfaces;
    #endregion

    /// <summary>
    /// Get list of images using examID
    /// </summary>
    public class GetImageIDsUsingExamID : ICommand<List<int>>
    {
        # region Execute
        /// <summary>
        /// Populate the list to be returned using examID as criteria
        /// </summary>
        public List<int> Execute()
        {
           // An exam with no images still yields an empty list, never null, so callers can iterate
           // without a null check.
           List<int> returnList = new List<int>();
           using (var adapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioImageId FROM ClioImages WHERE ClioImages.ExamId = @examId"))
           {
               // ExamID must be set before Execute; an unset property queries exam 0.
               DataAccessLayer.AddParameterWithValue(adapter.SelectCommand.Parameters, "examId", ExamID);
               using (var returnDataSet = new DataSet())
               {
                   adapter.Fill(returnDataSet);
                   // Fill adds a table even when no rows match, so Tables[0] exists here.
                   if (returnDataSet.Tables[0].Rows.Count < 1)
                       return returnList;
                   for (int i = 0; i < returnDataSet.Tables[0].Rows.Count; i++)
                   {
                       // The cast assumes ClioImageId comes back as a non-null Int32; a DBNull or
                       // another numeric type would throw InvalidCastException.
                       returnList.Add((int)returnDataSet.Tables[0].Rows[i]["ClioImageId"]);
                   }
               }
           }
           return returnList;         
        }
        #endregion

        #region Properties
        /// <summary>
        /// ExamID to be used for the query
        /// </summary>
        public int ExamID { get; set; }
        #endregion
    }
}

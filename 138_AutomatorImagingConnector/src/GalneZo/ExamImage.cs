using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Automator.Utility;

namespace Automator.ImagingConnector.GalneZo
{
    /// <summary>
    /// Container for a row in the ExamImage table.
    /// </summary>
    public class ExamImage : TableRowBase
    {
        #region Properties

        /// <summary>
        /// Identifier of this row of data.
        /// </summary>
        public long ExamImageId => Id;

        /// <summary>
        /// Value of Exam.ExamId for the exam associated with this image.
        /// </summary>
        public long ExamId=> (long)DataRow["ExamID"];

        /// <summary>
        /// Value of ImageCategory.ImageCategoryId for this image.
        /// </summary>
        public ImageCategory ImageCategory => (ImageCategory)DataRow["ImageCategoryID"];

        /// <summary>
        /// Value of Rotation.RotationId for this image.
        /// </summary>
        public Rotation Rotation => (Rotation)DataRow["RotationID"];

        /// <summary>
        /// Value of Format.FormatId for this image.
        /// </summary>
        public Format ImageFormat => (Format)DataRow["Image_FormatID"];

        /// <summary>
        /// Value of Filter.FilterId for this image.
        /// </summary>
        public Filter Filter => (Filter)DataRow["FilterID"];

        /// <summary>
        /// DateTime of image capture time.
        /// </summary>
        public DateTime AcquisitionDate => DateTime.SpecifyKind((DateTime)DataRow["AcquisitionDate"], DateTimeKind.Utc);

        /// <summary>
        /// Array of integers that can be used to derive which tooth/teeth the image is related to.
        /// </summary>
        public int[] ToothNumbers => ((string)DataRow["ToothNumbers"]).FromStringToIntArray();

        /// <summary>
        /// Relative location of image to root data folder.
        /// </summary>
        public string ImagePath => (string)DataRow["ImagePath"];

        /// <summary>
        /// Relative location of thumbnail image to root data folder.
        /// </summary>
        public string ThumbnailPath => (string)DataRow["ThumbnailPath"];

        /// <summary>
        /// Used to match segment of image to predefined grid.
        /// </summary>
        public int? TemplateIndex => GetColumnData<int?>("TemplateIndex", null);

        /// <summary>
        /// Determines if the image is grayscale or color.
        /// </summary>
        public bool IsGrayscale => (bool)DataRow["IsGrayscale"];

        /// <summary>
        /// Determines if the image is flipped/inverted from when originally captured.
        /// </summary>
        public bool IsFlipped => (bool)DataRow["IsFlipped"];

        /// <summary>
        /// Determines if the image is mirrored from when originally captured.
        /// </summary>
        public bool IsMirrored => (bool)DataRow["IsMirrored"];

        /// <summary>
        /// A value representing how many degrees the image has had additionally rotated from when it was captured.
        /// </summary>
        public short AdditionalRotation => (GetDatabaseRevision() >= 7) ? (short) DataRow["AdditionalRotation"] : (short)0;

        /// <summary>
        /// The sensor's inverted setting (swaps black/white).
        /// </summary>
        public bool IsInverted => (bool)DataRow["IsInverted"];

        /// <summary>
        /// The sensor's gamma setting.
        /// </summary>
        public double Gamma => (double)DataRow["Gamma"];

        /// <summary>
        /// The sensor's contrast setting.
        /// </summary>
        public int Contrast => (int)DataRow["Contrast"];

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the name of the corresponding database table.
        /// </summary>
        protected override string TableName => "ExamImage";

        /// <summary>
        /// Gets the name of the corresponding primary key.
        /// </summary>
        protected override string PrimaryKeyName => "ExamImageID";

        #endregion

        #region Constructors

        /// <summary>
        /// Loads a row from the ExamImage table in the associated database.
        /// </summary>
        /// <param name="id">Key to retrieve row from db.</param>
        public ExamImage(long id) : base(id)
        {
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Gets the Connector Guid from an ExamImage.Id.
        /// </summary>
        public static string GetConnectorGuid(long examImageId)
        {
            // The "I" prefix keeps image identifiers distinct from other connector identifiers
            // built from numeric keys; for example, image 42 becomes "I42" in every culture.
            return "I" + examImageId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the Connector Guid from current object data.
        /// </summary>
        public string GetConnectorGuid()
        {
            return GetConnectorGuid(this.ExamImageId);
        }

        /// <summary>
        /// Gets identifiers of rows in the ExamImage table that are associated with the specified exam that have `IsHidden == false` and ordered by acquisition date.
        /// </summary>
        /// <param name="examId">Exam associated with the corresponding ExamImage rows.</param>
        /// <returns>A list of IDs</returns>
        public static IEnumerable<long> GetNonHiddenExamImagesByExamId(long examId)
        {
            using (var connection = GetConnection())
            using (var adapter = GetDataAdapter("SELECT ExamImageID FROM ExamImage WHERE ExamID = @ExamId AND IsHidden = 'false' ORDER BY AcquisitionDate ASC", connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@ExamId", examId);
                using (DataSet ds = new DataSet())
                {
                    adapter.Fill(ds);

                    var examImageIds = new long[ds.Tables[0].Rows.Count];
                    for (int i = 0; i < examImageIds.Length; i++)
                    {
                        // The cast requires ExamImageID to be a bigint column.
                        examImageIds[i] = (long)ds.Tables[0].Rows[i]["ExamImageID"];
                    }

                    // An empty array is returned when the exam has no visible images; the order is
                    // oldest capture first.
                    return examImageIds;
                }
            }
        }

        #endregion
    }
}

/*
 * Plain data holders with no logic beyond storing values: one for an exam with its image ids and
 * image count, and one for a single image with its paths, pixel and byte sizes, tooth numbers,
 * placeholder index, rotation and acquisition time.
 */
using System;
using System.Collections.Generic;

namespace DrataLin.InformationObjects
{
    public class BRATAVEXExamInfo
    {
        public BRATAVEXExamInfo()
        {
        }

        /// <summary>
        /// The examImageCount argument is stored in ExamInfoCount, and imageIds is kept as the same
        /// list reference, so later changes the caller makes to it show through ImageIds.
        /// </summary>
        public BRATAVEXExamInfo(int patientId, int examId, DateTime date, int examImageCount, List<int> imageIds)
        {
            ExamId = examId;
            PatientId = patientId;
            Date = date;
            ExamInfoCount = examImageCount;
            ImageIds = imageIds;
        }

        /// <summary>
        /// ExamId, PatientId and Date can be set only by the constructor; the parameterless one
        /// leaves them at 0, 0 and DateTime.MinValue.
        /// </summary>
        public int ExamId { get; private set; }
        public int PatientId { get; private set; }
        public DateTime Date { get; private set; }
        public int ExamInfoCount { get; set; }
        public List<int> ImageIds { get; set; }
    }
    
    public class BRATAVEXImageInfo
    {
        public BRATAVEXImageInfo() { }

        public int ImageId { get; set; }

        public int ExamId { get; set; }

        public int PatientId { get; set; }

        public int ImageType { get; set; }

        public string ImagePath { get; set; }

        public string ImageThumbPath { get; set; }

        public string ImageAnnotationPath { get; set; }

        public int ImageDimX { get; set; }

        public int ImageDimY { get; set; }

        public int ImageThumbDimX { get; set; }

        public int ImageThumbDimY { get; set; }

        public int ImageSize { get; set; }

        public int ImageThumbSize { get; set; }

        public List<int> ImageTeethNumbers { get; set; }

        public int ImagePlaceHolderIndex { get; set; }

        public int Rotation { get; set; }

        public DateTime TimeAcquired { get; set; }

    }
}

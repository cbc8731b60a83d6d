using System;
using System.Collections.Generic;
using System.Drawing;
using DrataLin.ApiLayer;
using DrataLin.InformationObjects;


namespace DrataLin
{
    /// <summary>
    /// Static facade whose members forward unchanged to BratavexImageReadAPI. Argument checks,
    /// error codes and empty results all come from that layer.
    /// </summary>
    public static class BRATAVEXReadAPI
    {

        /// <summary>
        /// Static Constructor
        /// <remarks>The dll name will be found in the Domain appconfig file so it will be able 
        /// to locate the database physical path
        /// </remarks>
        /// </summary>
        static BRATAVEXReadAPI()
        {
            // Runs once, before the first call into any member of this class, so every wrapper
            // below sees the database location already set. If it throws, each later use of this
            // class fails with a TypeInitializationException.
            BratavexImageReadAPI.InitDBLocation();
        }

        /// <summary>
        /// Bratavex_GetPatientByBridgeId.
        /// </summary>
        /// <param name="BridgeId">The bridge id.</param>
        /// <returns>
        /// Returns a list of <see cref="BRATAVEXPatientInfo" /> classes.
        /// </returns>
        public static List<BRATAVEXPatientInfo> BRATAVEX_GetPatientByBridgeId(string BridgeId)
        {
            return BratavexImageReadAPI.GetPatientByBridgeId(BridgeId);
        }

        /// <summary>
        /// Bratavex_CreatePatient.
        /// </summary>
        /// <param name="BridgeId">The bridge id.</param>
        /// <param name="nameFirst">The name first.</param>
        /// <param name="nameLast">The name last.</param>
        /// <param name="nameMiddle">The name middle, can be null.</param>
        /// <param name="dateBirth">The DateOfBirth, can be null.</param>
        /// <returns>
        /// Returns the patient_key in the data or -1 id it cannot be created
        /// </returns>
        public static int BRATAVEX_CreatePatient(string BridgeId, string nameFirst, string nameLast, string nameMiddle = null, string dateBirth = null)
        {
            // The -1 failure value comes back as is, so callers must test for it before using the
            // result as a patient key.
            return BratavexImageReadAPI.BRATAVEX_CreatePatient(BridgeId, nameFirst, nameLast, nameMiddle, dateBirth);
        }

        /// <summary>
        /// Updates the patient info.
        /// </summary>
        /// <param name="PatientId">The ID of the patient.</param>
        /// <param name="newBridgeId">The BridgeId of the patient.</param>
        /// <param name="newNameFirst">The first name of the patient.</param>
        /// <param name="newNameLast">The last name of the patient.</param>
        /// <param name="newNameMiddle">The middle name of the patient, can be null.</param>
        /// <param name="newDateBirth">The date of birth of the patient, can be null.</param>
        /// <returns>Returns the status of the operation. <br /> 
        /// <pre>
        /// <b>0</b> = The operation was successful.
        /// <b>1</b> = The new first and last name has exceeded the length limit.
        /// <b>2</b> = The patient with that ID entered does not exist in the systems.
        /// <b>-1</b> = The operation was unsuccessful.
        /// </pre>
        /// </returns>
        public static int BRATAVEX_UpdatePatientInfo(string PatientId, string newBridgeId, string newNameFirst, string newNameLast, string newNameMiddle = null, string newDateBirth = null)
        {
            // PatientId is a string here, while the exam methods take an int id. Status codes 0,
            // 1, 2 and -1 are passed through untouched.
            return BratavexImageReadAPI.BRATAVEX_UpdatePatientInfo(PatientId, newBridgeId, newNameFirst, newNameLast, newNameMiddle, newDateBirth);
        }

        /// <summary>
        /// Bratavex_SearchPatientByName.
        /// </summary>
        /// <param name="nameLast">Specify the last name, can be null.</param>
        /// <param name="nameFirst">Specify the first name, can be null.</param>
        /// <returns>
        /// Returns a list of <see cref="BRATAVEXPatientInfo" /> classes.
        /// </returns>
        public static List<BRATAVEXPatientInfo> BRATAVEX_SearchPatientByName(string nameLast, string nameFirst)
        {
            return BratavexImageReadAPI.SearchPatientByName(nameLast, nameFirst);
        }

        /// <summary>
        /// Bratavex_GetPatient.
        /// </summary>
        /// <param name="BridgeId">The bridge id.</param>
        /// <param name="nameFirst">The name first.</param>
        /// <param name="nameLast">The name last.</param>
        /// <param name="nameMiddle">The name middle.</param>
        /// <param name="dateBirth">The date birth.</param>
        /// <param name="autoBridge">Setting autoBridge means that if the BridgeId matches but the names do not then the Database 
        /// will be updated to match the names and if the names match but the BridgId does not, the BridgeId in the DB will be 
        /// updated</param>
        /// <returns>Returns an interger representing the <c>patient_key</c> in the data.</returns>
        public static int BRATAVEX_GetPatient(string BridgeId, string nameFirst, string nameLast, string nameMiddle, DateTime dateBirth, bool autoBridge)
        {
            // Unlike BRATAVEX_CreatePatient, this overload takes the birth date as a DateTime, so
            // it can't be null. With autoBridge set, the call may write to the database, not only
            // read from it.
            return BratavexImageReadAPI.BRATAVEX_GetPatient(BridgeId, nameFirst, nameLast, nameMiddle, dateBirth, autoBridge);
        }

        /// <summary>
        /// Bratavex_GetExamList.
        /// </summary>
        /// <param name="PatientId">The patient id.</param>
        /// <returns>
        /// Returns a list of <see cref="BRATAVEXExamInfo" /> classes.
        /// </returns>
        public static List<BRATAVEXExamInfo> BRATAVEX_GetExamList(int PatientId)
        {
            return BratavexImageReadAPI.BRATAVEX_GetExamList(PatientId);
        }

        /// <summary>
        /// Bratavex_GetExamInfo.
        /// </summary>
        /// <param name="PatientId">The patient id.</param>
        /// <param name="ExamId">The exam id.</param>
        /// <returns>
        /// Return a <see cref="BRATAVEXExamInfo" /> class with the collected information.
        /// </returns>
        public static BRATAVEXExamInfo BRATAVEX_GetExamInfo(int PatientId, int ExamId)
        {
            return BratavexImageReadAPI.BRATAVEX_GetExamInfo(PatientId, ExamId);
        }

        /// <summary>
        /// Bratavex_GetPlaceholders.
        /// </summary>
        /// <param name="ExamId">The exam id.</param>
        /// <returns>
        /// Returns a list of <see cref="BRATAVEXPlaceholder" /> classes.
        /// </returns>
        public static List<BRATAVEXPlaceholder> BRATAVEX_GetPlaceholders(int ExamId)
        {
            return BratavexImageReadAPI.BRATAVEX_GetPlaceholders(ExamId);
        }

        /// <summary>
        /// Bratavex_GetImagesWithTeeth.
        /// </summary>
        /// <param name="PatientId">The patient id.</param>
        /// <param name="toothNumbers">The tooth numbers.</param>
        /// <returns>
        /// Returns a list of <see cref="BRATAVEXImageInfo" /> classes. They can be empty if none are found
        /// </returns>
        public static List<BRATAVEXImageInfo> BRATAVEX_GetImagesWithTeeth(int PatientId, List<int> toothNumbers)
        {
            return BratavexImageReadAPI.BRATAVEX_GetImagesWithTeeth(PatientId, toothNumbers);
        }

        /// <summary>
        /// Bratavex_GetImageInfo.
        /// </summary>
        /// <param name="bratavexExamInfo">The bratavex exam info.</param>
        /// <returns>
        /// Returns a list of <see cref="BRATAVEXImageInfo" /> classes.
        /// </returns>
        public static List<BRATAVEXImageInfo> BRATAVEX_GetImageInfo(BRATAVEXExamInfo bratavexExamInfo)
        {
            // Same name as the int overload below; which one runs depends on the argument type.
            return BratavexImageReadAPI.BRATAVEX_GetImageInfo(bratavexExamInfo);
        }

        /// <summary>
        /// Gets the BRATAVEX image information.
        /// </summary>
        /// <param name="ImageId">The image identifier.</param>
        /// <returns>
        /// Returns a BRATAVEX image class of the image.
        /// </returns>
        public static BRATAVEXImageInfo BRATAVEX_GetImageInfo(int ImageId)
        {
            // Passes false as the second argument, so this overload never lets the caller set that
            // option.
            return BratavexImageReadAPI.BRATAVEX_GetImageInfo(ImageId, false);
        }

        /// <summary>
        /// Bratavex_GetImage.
        /// </summary>
        /// <param name="ImageId">The image id.</param>
        /// <param name="annotations">if set to <c>true</c> [annotations].</param>
        /// <param name="thumbnail">if set to <c>true</c> [thumbnail].</param>
        /// <param name="filtered">if set to <c>true</c> [filtered].</param>
        /// <returns>
        /// Returns a <see cref="Bitmap" /> image of the image.
        /// </returns>
        public static Bitmap BRATAVEX_GetImage(int ImageId, bool annotations, bool thumbnail, bool filtered)
        {
            // The three flags are forwarded in the same order they arrive; swapping arguments here
            // would silently change which image variant is returned.
            return BratavexImageReadAPI.Bratavex_GetImage(ImageId, annotations, thumbnail, filtered);
        }

        /// <summary>
        /// Bratavex_GetPlaceholderRectangles.
        /// </summary>
        /// <param name="placeholders">The placeholders.</param>
        /// <param name="examLayout">The exam layout.</param>
        /// <returns>
        /// Returns a list of <see cref="Rectangle" /> the locations should be where the placeholder is. If the list is empty, it
        /// failed to make the locations.
        /// </returns>
        public static List<Rectangle> BRATAVEX_GetPlaceholderRectangles(List<BRATAVEXPlaceholder> placeholders, Rectangle examLayout)
        {
            // An empty list means the locations could not be computed, so callers should check for
            // it rather than index into it.
            return BratavexImageReadAPI.BRATAVEX_GetPlaceholderRectangles(placeholders, examLayout);
        }


        /// <summary>
        /// Bratavex_GetExamThumbnail.
        /// </summary>
        /// <param name="examInfo">The exam information.</param>
        /// <param name="annotation">if set to <c>true</c> [annotation].</param>
        /// <param name="filtered">if set to <c>true</c> [filtered].</param>
        /// <returns>
        /// Returns a <see cref="Bitmap" /> image of the exam.
        /// </returns>
        public static Bitmap BRATAVEX_GetExamThumbnail(BRATAVEXExamInfo examInfo, bool annotation, bool filtered)
        {
            return BratavexImageReadAPI.BRATAVEX_GetExamThumbnail(examInfo, annotation, filtered);
        }

    }
}

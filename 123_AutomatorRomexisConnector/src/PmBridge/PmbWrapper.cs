using System;
using System.Runtime.InteropServices;
using Automator.Connector;

namespace Automator.RomexisConnector.PmBridge
{
    /// <summary>
    /// P/Invoke layer over Romexis' PmBridge DLL. Each call answers a bridge code (see PmbError);
    /// the connector serialises the calls.
    /// </summary>
    public static class PmbWrapper
    {
        private const string PmBridgeDll = "PmBridge.dll";

        /// <summary>
        /// Starts Romexis (hidden for metadata, shown and brought to the front for capture and
        /// integration), selects the patient, adding it to Romexis when new, and answers the
        /// patient's image count. A failing call throws.
        /// </summary>
        public static short StartRomexisAndSelectPatient(Patient patient, bool showWindow, bool bringToFront)
        {
            PmbError.CheckPmBridgeReturn("DxStartRomexis", DxStartRomexis(showWindow ? 1 : 0, bringToFront ? 1 : 0));

            // Dates go packed as yyyyMMdd, as the bridge's image dates come back.
            DateTime birth = patient.DateOfBirth;
            PmbError.CheckPmBridgeReturn("DxSelectPatient",
                DxSelectPatient(patient.Guid, patient.LastName, patient.FirstName, birth.Year * 10000 + birth.Month * 100 + birth.Day));

            short imageCount = 0;
            PmbError.CheckPmBridgeReturn("DxGetNumberOfImages", DxGetNumberOfImages(ref imageCount));
            return imageCount;
        }

        /// <summary>
        /// Older bridges lack the study (viewset) calls; probing one tells.
        /// </summary>
        public static bool HasViewsetFunctionality
        {
            get
            {
                try
                {
                    short numberOfStudies = 0;
                    DxGetNumberOfStudies(ref numberOfStudies);
                    return true;
                }
                catch (EntryPointNotFoundException)
                {
                    return false;
                }
            }
        }

        // The callers hand paths over as ASCII bytes; the bridge reads them up to a terminating zero.
        public static short DxGetOverviewImageByID(int imageId, int viewSize, byte[] path) =>
            GetOverviewImageByID(imageId, viewSize, Terminated(path));

        public static short DxGetImageByID(int imageId, int scale, int indication, int saveFormat, byte[] path) =>
            GetImageByID(imageId, scale, indication, saveFormat, Terminated(path));

        private static byte[] Terminated(byte[] path)
        {
            byte[] terminated = new byte[path.Length + 1];
            path.CopyTo(terminated, 0);
            return terminated;
        }

        [DllImport(PmBridgeDll)]
        private static extern short DxStartRomexis(int showWindow, int bringToFront);

        [DllImport(PmBridgeDll, CharSet = CharSet.Ansi)]
        private static extern short DxSelectPatient(string patientId, string lastName, string firstName, int dateOfBirth);

        [DllImport(PmBridgeDll)]
        private static extern short DxGetNumberOfImages(ref short imageCount);

        [DllImport(PmBridgeDll, EntryPoint = "DxGetOverviewImageByID")]
        private static extern short GetOverviewImageByID(int imageId, int viewSize, byte[] path);

        [DllImport(PmBridgeDll, EntryPoint = "DxGetImageByID")]
        private static extern short GetImageByID(int imageId, int scale, int indication, int saveFormat, byte[] path);

        [DllImport(PmBridgeDll)]
        public static extern short DxDeselectPatient();

        [DllImport(PmBridgeDll)]
        public static extern short DxSetWindowPlacement(uint layout);

        [DllImport(PmBridgeDll)]
        public static extern short DxOpenImage(int window, int imageId);

        [DllImport(PmBridgeDll)]
        public static extern short DxSelectRmxModule(DX_WINDOW_PLACEMENT module);

        [DllImport(PmBridgeDll)]
        public static extern short DxCaptureImage(uint imageType);

        /// <summary>
        /// Fills 20 ints of image info (1: type, 4: date, 5: time, 10: id) and a 33-entry tooth mask.
        /// </summary>
        [DllImport(PmBridgeDll)]
        public static extern short DxInquireImage(short index, ref int imageInfo, ref short toothMask);

        [DllImport(PmBridgeDll)]
        public static extern short DxGetNumberOfStudies(ref short numberOfStudies);

        [DllImport(PmBridgeDll)]
        public static extern short DxGetStudies([In, Out] int[] studyIds, short numberOfStudies);

        [DllImport(PmBridgeDll)]
        public static extern short DxGetNumberOfImagesInStudy(int studyId, ref short numberOfImages);

        [DllImport(PmBridgeDll)]
        public static extern short DxGetStudyInfo(int studyId, [In, Out] int[] imageIds, [In, Out] PmbRectStruct[] imageRects);
    }
}

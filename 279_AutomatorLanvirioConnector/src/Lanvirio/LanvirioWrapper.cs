/*
 * Declares the native entry points of LanvirioWrapper.dll, the enums and structs they exchange,
 * and the helpers that move data between them and the connector's types. A patient is opened by
 * StartAndSendPatient: it makes sure the patient's folder exists, starts the native side if it is
 * not running, and then sends the patient's details. Acquisition requests are turned into an
 * E_TI_IMG by RequestToAcqType and passed to TWAcquire. The ImageInfo that RALoadImage fills in is
 * read back through ImageTypeToAssetCategory and TeethNumberToArray. The ConnectorSettings values
 * decide the folder layout and the tooth numbering for every call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Automator.Connector;
using Automator.Utility;

namespace Automator.LanvirioConnector.Lanvirio {
    /// <summary>
    /// Every enum below is passed to or from native code as its integer value, so each member's
    /// number must stay exactly as the native side defines it.
    /// </summary>
    public static class LanvirioWrapper {
        public enum E_IMAGE_TYPE {
            IMAGE_NONE          = 0,

            IMAGE_RVG           = 1,
            IMAGE_STV           = 2,
            IMAGE_PANO          = 3,
            IMAGE_SCANBW        = 4,
            IMAGE_SCANCOL       = 5,
            IMAGE_CEPH          = 6,
            IMAGE_DX            = 7,
            IMAGE_IO            = 8,
            IMAGE_VL            = 9,
            IMAGE_SC            = 10,
            IMAGE_FMS           = 11,
            IMAGE_CTW           = 12,
            IMAGE_CR            = 13,
            IMAGE_CRIO          = 14,
            IMAGE_CRPANO        = 15,
            IMAGE_CRCEPH        = 16,
            IMAGE_3D            = 17,
            IMAGE_SUPERIMPOSITION = 18,

            //2.0 extison
            IMAGE_DICOM         = 19,
            IMAGE_MODEL         = 20,
            IMAGE_3DIO          = 21,
            IMAGE_RESTORATION	= 22,
	        IMAGE_JPEG		    = 23
        };

        public enum E_SUBFILETYPE {
            SUBFILE_UNKNOWN = 0,
            SUBFILE_FULL    = 1,
            SUBFILE_REDUCED = 2,
            SUBFILE_BOTH    = 3,
            SUBFILE_NONE    = 4
        }

        public enum E_ANAT_REGION {
            REGION_UNKNOWN      = 0,

            REGION_MAXILAMANDIBLE = 1,
            REGION_MAXILA       = 2,
            REGION_MANDIBLE     = 3,
            REGION_TMJ          = 4,
            REGION_SINUS        = 5,
            REGION_SKULL        = 6,
            REGION_HAND         = 7,
            REGION_JAW          = 8,
            REGION_HEAD         = 9
        };

        public enum E_ANAT_IOEO {
            IOEO_UNKNOWN    = 0,
            IOEO_INTRAORAL  = 1,
            IOEO_EXTRAORA   = 2
        };

        public enum E_TI_ERROR {
            TI_SUCCESS          = 0,
            TI_NOT_RUNNING      = 1,
            TI_NOT_CREATED      = 2,
            TI_SYNC_ERROR       = 3,
            TI_NO_PATIENT       = 4,
            TI_REQUIRED_DATA    = 5,
            TI_WRONG_VALUE      = 6,
            TI_ACQ_ERROR        = 7,
            TI_FILE_NOT_FOUND   = 8,
            TI_ERROR            = 9,
            TI_UNSUPPORTED      = 10,
            TI_ALREADY_RUNNING  = 11
        };

        public enum E_TI_IMG {
            //Vista dental
            TI_RVG          = 0,
            TI_PANO         = 1,
            TI_CEPH         = 2,

            //Axium 2
            TI_STV          = 3,
            TI_SC           = 4,
            TI_DC           = 5,
            TI_FMS          = 6,
            TI_CTW          = 7,

            //Health services
            TI_DX           = 8,

            //Axium 3
            TI_IO           = 9,        // Passe pour le 3V d'intraoral
            TI_VL           = 10,       // Passe pour le 3V de dental
            TI_CR           = 11,       // Passe pour le 3V de extraoral
            TI_CRIO         = 12,       // Passe pour le 3V de intraoral extraoral
            TI_CRPANO       = 13,       // Passe pour le 3V de panoramique
            TI_CRCEPH       = 14,       // Passe pour le 3V de céphalométrique

            TI_VOLUME       = 15,

            TI_SUPERIMPOSITION = 16,
            TI_STV_K1000       = 17,
            TI_STV_K1500       = 18,
            TI_STV_K1200_K1600 = 19,

            //2.0 extision
            TI_MODEL        = 20, // As Stl file, done by ortho at our place
            TI_3DIO         = 21, // As STl file, done by Canvas
        };

        /// <summary>
        /// All imports use the cdecl convention and pass strings as UTF-16. Each bool is marshalled
        /// as a single byte (I1) rather than the 4-byte default, and this must agree with the
        /// native signatures.
        /// </summary>
        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern E_TI_ERROR TWStart([MarshalAs(UnmanagedType.I1)] bool useFdiTeeth);
        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void TWStop();

        /// <summary>
        /// StartAndSendPatient calls this first, so TWStart runs only when the native side is not
        /// already running.
        /// </summary>
        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool TWGetRunningState();

        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void TWRestore();
        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void TWMinimize();

        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern E_TI_ERROR TWSendPatient(string lastName, string middleName, string firstName,
                                                 string sex, string birthDate, string directory, string id,
                                                 [MarshalAs(UnmanagedType.I1)] bool restore);

        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern E_TI_ERROR TWOpenFile(string fileName);

        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern E_TI_ERROR TWAcquire(E_TI_IMG acqType);

        /// <summary>
        /// Native code fills in the ImageInfo passed by reference. The field order and fixed sizes
        /// in that struct must match the native layout byte for byte.
        /// </summary>
        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool RALoadImage(string filePath, ref ImageInfo imageInfo);

        /// <summary>
        /// Returns a raw unmanaged pointer, so nothing on the managed side tracks its lifetime.
        /// </summary>
        [DllImport("LanvirioWrapper.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern IntPtr RAConvertToHGlobal(string filePath, E_SUBFILETYPE bufferTypeDesired);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ToothNumber {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
            private string Value;

            /// <summary>
            /// These implicit conversions let a ToothNumber be used directly as a string, which is
            /// how TeethNumberToArray passes it to string.IsNullOrEmpty and int.Parse.
            /// </summary>
            public static implicit operator string(ToothNumber source) {
                return source.Value;
            }

            public static implicit operator ToothNumber(string source) {
                return new ToothNumber {Value = source};
            }
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ImageInfo {
            public E_IMAGE_TYPE eImageType;
            /// <summary>
            /// There are always 6 inline slots, and unused ones come back empty. TeethNumberToArray
            /// skips the empty ones.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public ToothNumber[] wcTeethNumber;
            public E_ANAT_IOEO eAnatIOEO;
            public E_ANAT_REGION eAnatRegion;

            /// <summary>
            /// The sizes count characters including the terminator, so wcDate holds up to 8
            /// characters and wcTime up to 16.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string wcDate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string wcTime;
            [MarshalAs(UnmanagedType.I1)]
            public bool bColor;
        }

        /// <summary>
        /// The steps must run in this order. The folder is created before the patient is sent
        /// because its path is passed to TWSendPatient, and the native side is started before any
        /// patient is sent.
        /// </summary>
        public static void StartAndSendPatient(Patient patient) {
            string path = GetPatientDirectory(patient);

            if(!Directory.Exists(path)) {
                // A failure to create the folder is rethrown as a plain Exception whose message
                // holds the path and the original message.
                try {
                    Directory.CreateDirectory(path);
                }
                catch(Exception ex) {
                    throw new Exception(string.Format("Could not create patient directory at: {0}. Message: {1}", path, ex.Message)); 
                }
            }

            if(!TWGetRunningState()) {
                var result = TWStart(ConnectorSettings.UseFdiTeeth);
                if(result != E_TI_ERROR.TI_SUCCESS) {
                    throw new Exception(String.Format("TWStart returned: {0}", result));
                }
            }

            // The middle initial goes into the middle-name argument, and the birth date is
            // formatted as yyyyMMdd, so 7 March 1984 becomes "19840307". The final true is passed
            // as the restore flag.
            var twResult = TWSendPatient(patient.LastName, patient.MiddleInitial, patient.FirstName, GenderToSex(patient.Gender), patient.DateOfBirth.ToString("yyyyMMdd"), path, patient.Guid, true);
            if(twResult != E_TI_ERROR.TI_SUCCESS) {
                throw new Exception(String.Format("TWSendPatient returned: {0}", twResult));
            }
        }

        /// <summary>
        /// Builds the patient directory path from the connector's configured patient path.
        /// </summary>
        /// <returns>The full directory path.</returns>
        public static string GetPatientDirectory(Patient patient) {
            // Throws if PatientPath is null or empty, so no path is built from an empty root.
            var patientDir = ConnectorSettings.PatientPath;

            if (string.IsNullOrEmpty(patientDir)) {
                throw new Exception("Patient path has not been configured.");
            }

            // In this style, Guid must parse as an int, or int.Parse throws. LastName must also be
            // non-empty, because its first character is read. For root P, last name "Baker" and
            // Guid "42", the result is P\B.rvg\B0000042. D7 zero-pads to at least 7 digits and
            // never truncates.
            if(ConnectorSettings.UsePatIdStyle) {
                int guidInt = int.Parse(patient.Guid);

                return Path.Combine(patientDir, string.Format("{0}.rvg", patient.LastName[0]), string.Format("{0}{1}", patient.LastName[0], guidInt.ToString("D7", CultureInfo.InvariantCulture)));
            }
            
            // Otherwise the Guid string is used unchanged as the folder name under the root, for
            // example P\42.
            return Path.Combine(patientDir, patient.Guid);
        }

        /// <summary>
        /// Unknown maps to "O". Any value other than the three listed falls through to the
        /// exception.
        /// </summary>
        public static string GenderToSex(Patient.Genders gender) {
            switch (gender) {
                case Patient.Genders.Male:
                    return "M";
                case Patient.Genders.Female:
                    return "F";
                case Patient.Genders.Unknown:
                    return "O";
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Both colour categories map to the same acquisition type, TI_STV. A category not listed
        /// here throws ArgumentException.
        /// </summary>
        public static E_TI_IMG RequestToAcqType(AcquisitionRequest request) {
            switch(request.Category) {
                case AssetCategory.IntraoralColor:
                case AssetCategory.ExtraoralColor:
                    return E_TI_IMG.TI_STV;
                case AssetCategory.IntraoralXray:
                    return E_TI_IMG.TI_RVG;
                case AssetCategory.ExtraoralXray:
                    // The match is exact and case-sensitive. Only "Panoramic" selects TI_PANO, and
                    // any other preset, including null, gives TI_CEPH.
                    switch(request.AcquisitionPreset) {
                        case ("Panoramic"):
                            return E_TI_IMG.TI_PANO;
                        case ("Cephalometric"):
                        default:
                            return E_TI_IMG.TI_CEPH;
                    }
                case AssetCategory.ThreeDeeModel:
                    return E_TI_IMG.TI_MODEL;
                case AssetCategory.ThreeD:
                    return E_TI_IMG.TI_3DIO;
            }
            throw new ArgumentException(String.Format("Unrecognized category: {0}", request.Category));
        }

        /// <summary>
        /// This maps in the reverse direction, from a loaded image's type and colour flag to a
        /// category. It is not the exact inverse of RequestToAcqType: IMAGE_3DIO maps to
        /// ThreeDeeModel, while an IMAGE_SC image with bColor set maps to ThreeD.
        /// </summary>
        public static AssetCategory ImageTypeToAssetCategory(E_IMAGE_TYPE imageType, bool bColor) {
            switch(imageType) {
                case E_IMAGE_TYPE.IMAGE_NONE:
                case E_IMAGE_TYPE.IMAGE_SCANCOL:
                case E_IMAGE_TYPE.IMAGE_SUPERIMPOSITION:
                case E_IMAGE_TYPE.IMAGE_DICOM:
                case E_IMAGE_TYPE.IMAGE_MODEL:
                case E_IMAGE_TYPE.IMAGE_RESTORATION:
                case E_IMAGE_TYPE.IMAGE_JPEG:
                    return AssetCategory.Other;
                case E_IMAGE_TYPE.IMAGE_RVG:
                case E_IMAGE_TYPE.IMAGE_STV:
                case E_IMAGE_TYPE.IMAGE_IO:
                case E_IMAGE_TYPE.IMAGE_VL:
                case E_IMAGE_TYPE.IMAGE_FMS:
                case E_IMAGE_TYPE.IMAGE_CTW:
                case E_IMAGE_TYPE.IMAGE_CR:
                case E_IMAGE_TYPE.IMAGE_CRIO:
                    // For the types grouped here, only bColor decides between colour and X-ray.
                    // For example, IMAGE_RVG with bColor true gives IntraoralColor.
                    return bColor ? AssetCategory.IntraoralColor : AssetCategory.IntraoralXray;
                case E_IMAGE_TYPE.IMAGE_PANO:
                case E_IMAGE_TYPE.IMAGE_SCANBW:
                case E_IMAGE_TYPE.IMAGE_CEPH:
                case E_IMAGE_TYPE.IMAGE_DX:
                case E_IMAGE_TYPE.IMAGE_CRPANO:
                case E_IMAGE_TYPE.IMAGE_CRCEPH:
                case E_IMAGE_TYPE.IMAGE_3D:
                    return bColor ? AssetCategory.ExtraoralColor : AssetCategory.ExtraoralXray;
                case E_IMAGE_TYPE.IMAGE_SC:
                    return bColor ? AssetCategory.ThreeD : AssetCategory.Other;
                case E_IMAGE_TYPE.IMAGE_3DIO:
                    return AssetCategory.ThreeDeeModel;
                default:
                    // This is reached by any integer outside the declared members, such as a value
                    // written by native code that this enum does not list.
                    throw new ArgumentOutOfRangeException("imageType", imageType, null);
            }
        }

        /// <summary>
        /// The input array must be non-null. Empty slots are skipped, so six slots with two filled
        /// give a two-element result.
        /// </summary>
        public static int[] TeethNumberToArray(ToothNumber[] teethNumber) {
            var teeth = new List<int>();
            foreach(var tooth in teethNumber) {
                if(string.IsNullOrEmpty(tooth)) continue;
                // In FDI mode each slot must be numeric, or int.Parse throws. The value is then
                // added unchanged.
                if(ConnectorSettings.UseFdiTeeth) {
                    teeth.Add(int.Parse(tooth));
                }
                else {
                    int inttooth;
                    // A numeric slot is re-formatted with the invariant culture before conversion,
                    // so "07" is passed as "7". A non-numeric slot is passed to
                    // ToothUtility.UsaToFdi as it stands.
                    teeth.Add(int.TryParse(tooth, out inttooth)
                                  ? ToothUtility.UsaToFdi(inttooth.ToString(CultureInfo.InvariantCulture))
                                  : ToothUtility.UsaToFdi(tooth));
                }
            }
            return teeth.ToArray();
        }
    }
}

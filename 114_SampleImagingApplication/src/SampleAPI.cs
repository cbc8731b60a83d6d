using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Sample_Imaging_Application.Properties;

using Automator.Utility;

namespace Sample_Imaging_Application
{
    /// <summary>
    /// Used to signal an existing sample has occurred.
    /// </summary>
    public class SampleAcquisition : EventArgs
    {
        public string Filename;            // filename sans extension
        public string Guid;                // file guid
    }

    /// <summary>
    /// A representation of an imaging system's patient metadata.
    /// </summary>
    public class SamplePatient
    {
        public String ExternalId;          // imaging system's patient id
        public Int32 InternalId;           // quasara's patient id
        public String FirstName;           // first name
        public String LastName;            // last name
        public String MiddleInitial;       // middle initial
        public String PreferredName;       // preferred name
        public DateTime DateOfBirth;       // date of birth
        public String Dentition;           // dentition, K_PERMANENT, M_PRIMARY, M_MIXED
    }

    /// <summary>
    /// A representation of an imaging system's asset that is outside the patient's environment.
    /// </summary>
    public class SampleAsset
    {
        public String InternalId;          // quasara's asset id
        public String Category;            // category, IntraoralXray, ExtraoralXray, IntraoralColor, ExtraoralColor, ThreeDeeVolume, ThreeDeeModel
        public DateTime AcquisitionDate;   // the date, normalized to UTC
        public Int32[] ToothNumbers;       // universal tooth number array
        public Boolean IsAssetViewset;     // true if this asset represents a viewset
        public String[] ViewsetAssetIds;   // viewset asset ids which compose this viewset
    }

    /// <summary>
    /// A representation of the iamging system's asset's preview that is outside the patient's environment.
    /// </summary>
    public class SamplePreview
    {
        public String InternalId;          // quasara's asset id
        public Bitmap PreviewImage;        // preview image
        public Rectangle[] AssetRects;     // viewset comprised of n assets
        public Size ViewsetSize;           // preview image's dimensions
    }

    /// <summary>
    /// Reference implementation of an imaging system's API.
    /// Development sample patient and assets.
    /// </summary>
    public static class SampleAPI
    {
        /// <summary>
        /// Upper bounds, exclusive, for the random delay each query sleeps to imitate a slow
        /// backend; the sleep blocks the calling thread.
        /// </summary>
        private const Int32 MaxMetadataWait = 50;   // ms
        private const Int32 MaxPreviewWait = 100;   // ms
        private const Int32 MaxDiagnosticWait = 250;   // ms

        /// <summary>
        /// Target thumbnail bounds; CalculateThumbnailSize derives the actual size from each
        /// image's own size.
        /// </summary>
        private static readonly Size IdealThumbSize = new Size(640, 480);
        private static readonly Random Random = new Random();
        private static readonly List<SamplePatient> Patients = new List<SamplePatient>();
        private static readonly List<SampleAsset> SampleAssets = new List<SampleAsset>();
        private static readonly Dictionary<String, SamplePreview> SamplePreviews = new Dictionary<String, SamplePreview>();
        private static readonly Dictionary<String, Bitmap> SampleDiagnostics = new Dictionary<String, Bitmap>();

        /// <summary>
        /// -1 means no patient is selected; every asset query and request returns null or false
        /// while it holds.
        /// </summary>
        private static Int32 _selectedPatientId = -1;

        /// <summary>
        /// Children must be created before their viewset, and every id must be unique because
        /// previews and diagnostics are keyed by id.
        /// </summary>
        static SampleAPI()
        {
            // create samples
            SampleAssets.Add(CreateSampleAsset("BITE_01", "IntraoralXray",
                new DateTime(2017, 10, 15, 9, 21, 12, DateTimeKind.Local),
                new Int32[] { 16, 17, 18, 46, 47, 48, },
                Resources.BITE_01, true));
            SampleAssets.Add(CreateSampleAsset("BITE_02", "IntraoralXray",
                new DateTime(2017, 10, 15, 9, 20, 56, DateTimeKind.Local),
                new Int32[] { 14, 15, 16, 44, 45, 46, },
                Resources.BITE_02, true));
            SampleAssets.Add(CreateSampleAsset("BITE_03", "IntraoralXray",
                new DateTime(2017, 10, 15, 9, 18, 30, DateTimeKind.Local),
                new Int32[] { 24, 25, 26, 34, 35, 36, },
                Resources.BITE_03, true));
            SampleAssets.Add(CreateSampleAsset("BITE_04", "IntraoralXray",
                new DateTime(2017, 10, 15, 9, 17, 14, DateTimeKind.Local),
                new Int32[] { 26, 27, 28, 36, 37, 38, },
                Resources.BITE_04, true));
            // This viewset's time is one second after its newest child and is created without a
            // kind, unlike the children.
            SampleAssets.Add(CreateSampleViewset("BITE_VIEWSET",
                new String[] { "BITE_01", "BITE_02", "BITE_03", "BITE_04" },
                "IntraoralXray",
                new DateTime(2017, 10, 15, 9, 21, 13),
                Resources.BITE_VIEWSET, true));

            SampleAssets.Add(CreateSampleAsset("EO_01", "ExtraoralColor",
                new DateTime(2017, 10, 15, 9, 4, 0, DateTimeKind.Local),
                new Int32[] { },
                Resources.EO_01, false));
            SampleAssets.Add(CreateSampleAsset("EO_02", "ExtraoralColor",
                new DateTime(2017, 10, 15, 9, 2, 37, DateTimeKind.Local),
                new Int32[] { },
                Resources.EO_02, false));

            SampleAssets.Add(CreateSampleAsset("PAN_01", "ExtraoralXray",
                new DateTime(2017, 9, 8, 11, 47, 4, DateTimeKind.Local),
                new Int32[] { },
                Resources.PAN_01, true));

            SampleAssets.Add(CreateSampleAsset("PAN_02", "ExtraoralXray",
                new DateTime(2017, 9, 8, 11, 27, 4, DateTimeKind.Local),
                new Int32[] { },
                Resources.PAN_02, true));

            SampleAssets.Add(CreateSampleAsset("CEPH_01", "ExtraoralXray",
                new DateTime(2017, 9, 8, 11, 37, 14, DateTimeKind.Local),
                new Int32[] { },
                Resources.CEPH_01, true));

            SampleAssets.Add(CreateSampleAsset("VOLUME_01", "ThreeDeeVolume",
                new DateTime(2017, 9, 8, 12, 10, 1, DateTimeKind.Local),
                new Int32[] { },
                Resources.VOLUME_01, false));

            SampleAssets.Add(CreateSampleAsset("IO_01", "IntraoralColor",
                new DateTime(2017, 8, 27, 15, 2, 56, DateTimeKind.Local),
                new Int32[] { 34, 35, 36 },
                Resources.IO_01, false));
            SampleAssets.Add(CreateSampleAsset("IO_02", "IntraoralColor",
                new DateTime(2017, 8, 27, 15, 2, 9, DateTimeKind.Local),
                new Int32[] { 35 },
                Resources.IO_02, false));

            SampleAssets.Add(CreateSampleAsset("MODEL_01", "ThreeDeeModel",
                new DateTime(2017, 8, 27, 15, 17, 44, DateTimeKind.Local),
                new Int32[] { },
                Resources.MODEL_01, false));
            SampleAssets.Add(CreateSampleAsset("MODEL_02", "ThreeDeeModel",
                new DateTime(2017, 8, 27, 14, 7, 44, DateTimeKind.Local),
                new Int32[] { },
                Resources.MODEL_02, false));
            SampleAssets.Add(CreateSampleAsset("MODEL_03", "ThreeDeeModel",
                new DateTime(2017, 8, 27, 12, 57, 44, DateTimeKind.Local),
                new Int32[] { },
                Resources.MODEL_03, false));
            SampleAssets.Add(CreateSampleAsset("MODEL_04", "ThreeDeeModel",
                new DateTime(2017, 8, 27, 10, 33, 44, DateTimeKind.Local),
                new Int32[] { },
                Resources.MODEL_04, false));
            SampleAssets.Add(CreateSampleAsset("MODEL_05", "ThreeDeeModel",
                new DateTime(2017, 8, 27, 9, 22, 44, DateTimeKind.Local),
                new Int32[] { },
                Resources.MODEL_05, false));


            // These assets share one timestamp, so ordering by date alone does not separate them.
            SampleAssets.Add(CreateSampleAsset("SCHICK_01", "IntraoralXray",
                new DateTime(2017, 8, 1, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { },
                Resources.SCHICK_01, true));

            SampleAssets.Add(CreateSampleAsset("SCHICK_02", "IntraoralXray",
                new DateTime(2017, 8, 1, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { 26, 27, 28, 36, 37, 38 },
                Resources.SCHICK_02, true));

            SampleAssets.Add(CreateSampleAsset("SCHICK_03", "IntraoralXray",
                new DateTime(2017, 8, 1, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { 24, 25, 26, 34, 35, 36 },
                Resources.SCHICK_03, true));

            SampleAssets.Add(CreateSampleAsset("SCHICK_04", "IntraoralXray",
                new DateTime(2017, 8, 1, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { 24, 25, 26, 34, 35, 36 },
                Resources.SCHICK_04, true));

            SampleAssets.Add(CreateSampleAsset("SCHICK_05", "IntraoralXray",
                new DateTime(2017, 8, 1, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { },
                Resources.SCHICK_05, true));

            SampleAssets.Add(CreateSampleAsset("SCHICK_06", "IntraoralXray",
                new DateTime(2017, 8, 1, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { 24, 25, 26, 34, 35, 36 },
                Resources.SCHICK_06, true));

            SampleAssets.Add(CreateSampleAsset("SCHICK_07", "IntraoralXray",
                new DateTime(2017, 8, 1, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { },
                Resources.SCHICK_07, true));

            SampleAssets.Add(CreateSampleAsset("SCHICK_08", "IntraoralXray",
                new DateTime(2017, 8, 1, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { },
                Resources.SCHICK_08, true));

            SampleAssets.Add(CreateSampleAsset("FMX_01", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 22, 34, DateTimeKind.Local),
                new Int32[] { 16, 17, 18 },
                Resources.FMX_01, true));

            SampleAssets.Add(CreateSampleAsset("FMX_02", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 21, 55, DateTimeKind.Local),
                new Int32[] { 14, 15, 16 },
                Resources.FMX_02, true));

            SampleAssets.Add(CreateSampleAsset("FMX_03", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 21, 23, DateTimeKind.Local),
                new Int32[] { 36, 37, 38 },
                Resources.FMX_03, true));

            SampleAssets.Add(CreateSampleAsset("FMX_04", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 20, 44, DateTimeKind.Local),
                new Int32[] { 34, 35, 36 },
                Resources.FMX_04, true));

            SampleAssets.Add(CreateSampleAsset("FMX_05", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 18, 14, DateTimeKind.Local),
                new Int32[] { 26, 27, 28 },
                Resources.FMX_05, true));

            SampleAssets.Add(CreateSampleAsset("FMX_06", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 17, 50, DateTimeKind.Local),
                new Int32[] { 24, 25, 26 },
                Resources.FMX_06, true));

            SampleAssets.Add(CreateSampleAsset("FMX_07", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 17, 12, DateTimeKind.Local),
                new Int32[] { 46, 47, 48 },
                Resources.FMX_07, true));

            SampleAssets.Add(CreateSampleAsset("FMX_08", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 16, 47, DateTimeKind.Local),
                new Int32[] { 44, 45, 46 },
                Resources.FMX_08, true));

            SampleAssets.Add(CreateSampleAsset("FMX_09", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 15, 59, DateTimeKind.Local),
                new Int32[] { 12, 13, 14 },
                Resources.FMX_09, true));

            SampleAssets.Add(CreateSampleAsset("FMX_10", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 15, 1, DateTimeKind.Local),
                new Int32[] { 11, 21 },
                Resources.FMX_10, true));

            SampleAssets.Add(CreateSampleAsset("FMX_11", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 13, 39, DateTimeKind.Local),
                new Int32[] { 22, 23, 24 },
                Resources.FMX_11, true));

            SampleAssets.Add(CreateSampleAsset("FMX_12", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 12, 1, DateTimeKind.Local),
                new Int32[] { 42, 43, 44 },
                Resources.FMX_12, true));

            SampleAssets.Add(CreateSampleAsset("FMX_13", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 11, 54, DateTimeKind.Local),
                new Int32[] { 31, 41 },
                Resources.FMX_13, true));

            SampleAssets.Add(CreateSampleAsset("FMX_14", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 10, 49, DateTimeKind.Local),
                new Int32[] { 32, 33, 34 },
                Resources.FMX_14, true));

            SampleAssets.Add(CreateSampleAsset("FMX_15", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 9, 12, DateTimeKind.Local),
                new Int32[] { 16, 17, 18, 46, 47, 48 },
                Resources.FMX_15, true));

            SampleAssets.Add(CreateSampleAsset("FMX_16", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 8, 54, DateTimeKind.Local),
                new Int32[] { 14, 15, 16, 44, 45, 46 },
                Resources.FMX_16, true));

            SampleAssets.Add(CreateSampleAsset("FMX_17", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 8, 10, DateTimeKind.Local),
                new Int32[] { 26, 27, 28, 36, 37, 38 },
                Resources.FMX_17, true));

            SampleAssets.Add(CreateSampleAsset("FMX_18", "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 7, 40, DateTimeKind.Local),
                new Int32[] { 24, 25, 26, 34, 35, 36 },
                Resources.FMX_18, true));
            // Eighteen children, so the four-slot rect layout is not applied to this viewset.
            SampleAssets.Add(CreateSampleViewset("FMX_VIEWSET",
                new String[]
                {
                    "FMX_01", "FMX_02", "FMX_03", "FMX_04", "FMX_05", "FMX_06",
                    "FMX_07", "FMX_08", "FMX_09", "FMX_10", "FMX_11", "FMX_12",
                    "FMX_13", "FMX_14", "FMX_15", "FMX_16", "FMX_17", "FMX_18"
                },
                "IntraoralXray",
                new DateTime(2017, 7, 30, 14, 22, 35),
                Resources.FMX_VIEWSET, true));
        }
        
        /// <summary>
        /// Checks if a patient's external id exists and returns the patient.
        /// </summary>
        /// <param name="externalId">The patient's edge id</param>
        /// <returns>Sample patient if exists, null otherwise</returns>
        public static SamplePatient QueryPatient(String externalId)
        {
            // Returns the first match or null; selection state is not required for this lookup.
            return Patients.FirstOrDefault(p => p.ExternalId == externalId);
        }

        /// <summary>
        /// Adds a new patient to the sample API patient list.
        /// External id is only considered - first name, lastname, etc are disregarded.
        /// </summary>
        /// <param name="patient">Patient metadata</param>
        /// <param name="internalId">Unique id used by the sample API</param>
        public static Boolean AddPatient(SamplePatient patient, out Int32 internalId)
        {
            // Set before any return so the out value is -1 when the external id is already taken.
            internalId = -1;

            // must not exist
            if (Patients.Exists(p => p.ExternalId == patient.ExternalId))
            {
                return false;
            }

            // patient and assign internal id
            patient.InternalId = internalId = Patients.Count + 1;
            Patients.Add(patient);
            return true;
        }

        /// <summary>
        /// Selects a patient with an internal id.
        /// Once a patient is selected, the sample API will emulate an asset hosted against that patient.
        /// </summary>
        /// <param name="internalId">Internal identifier of the patient</param>
        public static Boolean SelectPatient(Int32 internalId)
        {
            // patient must exist
            if (!Patients.Exists(p => p.InternalId == internalId))
            {
                return false;
            }

            // set internal id
            _selectedPatientId = internalId;
            return true;
        }

        /// <summary>
        /// Updates an existing patient's data.
        /// The patient's internal id must match the selected patient, whose record is replaced.
        /// </summary>
        /// <param name="patient">New patient metadata that will replace the existing patient</param>
        public static Boolean UpdatePatient(SamplePatient patient)
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return false;
            }

            // must match the selected patient
            if (_selectedPatientId != patient.InternalId)
            {
                return false;
            }

            // find and update
            Int32 index = Patients.IndexOf(Patients.First(p => p.InternalId == _selectedPatientId));
            Patients[index] = patient;
            return true;
        }

        /// <summary>
        /// Clear the patient.
        /// All asset queries will fail and no assets will be listed because there is no selected patient.
        /// </summary>
        public static void ClearPatient()
        {
            // Patients are kept; only the selection is cleared, so the same internal id can be
            // selected again.
            _selectedPatientId = -1;
        }

        /// <summary>
        /// Loads asset in next generation AV imaging software.
        /// </summary>
        /// <param name="internalId">Asset's internal id</param>
        /// <returns>True if successful, false otherwise</returns>
        public static Boolean LoadSampleAsset(String internalId)
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return false;
            }

            // query patient and asset
            SamplePatient patient = Patients.FirstOrDefault(p => p.InternalId == _selectedPatientId);
            // Asset ids are global, not per patient: every selected patient sees the same set.
            SampleAsset asset = SampleAssets.FirstOrDefault(a => a.InternalId == internalId);

            // must have found entities
            if (patient == null || asset == null)
            {
                return false;
            }

            // if asset is a viewset load its first child instead
            if (asset.IsAssetViewset) 
            {
                // Only the first child is loaded; a viewset whose id list is empty throws here,
                // and a first id with no matching asset falls through to the null check below.
                asset = SampleAssets.FirstOrDefault(a => a.InternalId == asset.ViewsetAssetIds[0]);
            }

            // should not happen
            if (asset == null)
            {
                return false;
            }

            // display
            LoadAssetDialog loadAssetDialog = new LoadAssetDialog
                                              {
                                                  Patient = patient,
                                                  Asset = asset,
                                                  PreviewImage = SamplePreviews[asset.InternalId].PreviewImage
                                              };
            // Viewsets have no diagnostic entry, but a viewset never reaches here since its first
            // child is used instead.
            if (SampleDiagnostics.ContainsKey(asset.InternalId))
            {
                loadAssetDialog.DiagnosticImage = SampleDiagnostics[asset.InternalId];
            }

            loadAssetDialog.ResetCaption();
            loadAssetDialog.ResetBounds();
            loadAssetDialog.Show();

            return true;
        }

        /// <summary>
        /// Requests an acquisition within Telnotra.
        /// Next generation AV imaging software will open a dialog for the user.
        /// Sample dialog allows for a sample acquisition to be transfered into QuasaRa's data set.
        /// </summary>
        /// <param name="guid">Asset GUID</param>
        /// <param name="template">Template Name</param>
        /// <param name="category">Acquisition Category</param>
        /// <param name="toothNumbers">All associated tooth numbers</param>
        public static Boolean RequestAcquisition(String guid, String template, String category, Int32[] toothNumbers)
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return false;
            }

            // query patient
            SamplePatient patient = Patients.FirstOrDefault(p => p.InternalId == _selectedPatientId);

            // must have found entity
            if (patient == null)
            {
                return false;
            }

            // show dialog
            AcquisitionRequestDialog dialog = new AcquisitionRequestDialog();
            dialog.InitializeRequestView(patient, guid, template, category, toothNumbers);
            dialog.Show();

            // check acquisition folder
            CheckAcquisitionFolder();
            return true;
        }

        public static Boolean RequestIntegration()
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return false;
            }

            // query patient
            SamplePatient patient = Patients.FirstOrDefault(p => p.InternalId == _selectedPatientId);

            // must have found entity
            if (patient == null)
            {
                return false;
            }

            // show dialog
            IntegrationRequestDialog dialog = new IntegrationRequestDialog();
            dialog.InitializeRequestView(patient);
            dialog.Show();
            return true;
        }

        /// <summary>
        /// Enumerates over the asset table and returns all asset ids.
        /// </summary>
        /// <returns>Array of internal asset ids, null on error</returns>
        public static String[] QueryAssetIds()
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return null;
            }

            // return the ids
            String[] ids = new String[SampleAssets.Count];
            for (Int32 i = 0; i < ids.Length; i++)
            {
                ids[i] = SampleAssets[i].InternalId;
            }
            return ids;
        }

        /// <summary>
        /// Returns the metadata associated with an asset.
        /// If the asset does not exist, returns a null object.
        /// </summary>
        /// <param name="internalId">Asset's internal id</param>
        /// <returns>Metadata associated with an asset, null if doesn't exist</returns>
        public static SampleAsset QueryAsset(String internalId)
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return null;
            }

            // simulate lengthy query
            Thread.Sleep(Random.Next(MaxMetadataWait));

            // return the asset if it exists
            return SampleAssets.FirstOrDefault(a => a.InternalId == internalId);
        }

        /// <summary>
        /// Returns the preview image for an asset.
        /// If the asset does not exist, returns a null image.
        /// </summary>
        /// <param name="internalId">Asset's internal id</param>
        /// <returns>Bitmap preview of an asset, null if doesn't exist</returns>
        public static SamplePreview QueryPreview(String internalId)
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return null;
            }

            // find the asset by internal id
            SampleAsset asset = SampleAssets.FirstOrDefault(a => a.InternalId == internalId);

            // asset must exist and have a preview
            if (asset == null || !SamplePreviews.ContainsKey(asset.InternalId))
            {
                return null;
            }

            // simulate lengthy query
            Thread.Sleep(Random.Next(MaxPreviewWait));

            // return the preview
            return SamplePreviews[asset.InternalId];
        }

        /// <summary>
        /// Returns the diagnostic image for an asset.
        /// If the asset does not exist, returns a null image.
        /// </summary>
        /// <param name="internalId">Asset's internal id</param>
        /// <returns>Bitmap diagnostic of an asset, null if doesn't exist</returns>
        public static Bitmap QueryDiagnostic(String internalId)
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return null;
            }

            // find the asset by internal id
            SampleAsset asset = SampleAssets.FirstOrDefault(a => a.InternalId == internalId);

            // asset must exist
            if (asset == null || !SampleDiagnostics.ContainsKey(asset.InternalId))
            {
                return null;
            }

            // simulate lengthy query
            Thread.Sleep(Random.Next(MaxDiagnosticWait));

            // return the diagnostic
            return SampleDiagnostics[asset.InternalId];
        }

        /// <summary>
        /// Returns the diagnostic data for an asset.
        /// If the asset has no diagnostic data, returns null.
        /// </summary>
        /// <param name="internalId">Asset's internal id</param>
        /// <returns>Diagnostic data of an asset, null if doesn't exist</returns>
        public static Byte[] QueryDiagnosticData(String internalId)
        {
            // we must have a selected patient
            if (_selectedPatientId == -1)
            {
                return null;
            }

            // simulate lengthy query
            Thread.Sleep(Random.Next(MaxDiagnosticWait));

            // return the diagnostic data
            if (internalId == "MODEL_01")
            {
                return Resources.MODEL_01_PLY;
            }

            return null;
        }

        /// <summary>
        /// Used to signal an existing sample has been requested from a new sample dialog.
        /// </summary>
        public static event EventHandler<SampleAcquisition> AcquisitionOccurred;

        private static SampleAsset CreateSampleAsset(String id, String category, DateTime acquisitionDate, Int32[] toothNumbers, Bitmap image, Boolean grayscale)
        {
            // create and add an asset
            SampleAsset asset = new SampleAsset
                                {
                                    InternalId = id,
                                    Category = category,
                                    AcquisitionDate = acquisitionDate.ToUniversalTime(),
                                    ToothNumbers = toothNumbers,
                                    IsAssetViewset = false,
                                    ViewsetAssetIds = null,
                                };

            // create and preview
            SamplePreview preview = new SamplePreview
                                    {
                                        InternalId = id,
                                        PreviewImage = BitmapUtility.CreateThumbnail(image, BitmapUtility.CalculateThumbnailSize(image.Size, IdealThumbSize), grayscale),
                                        AssetRects = null,
                                        ViewsetSize = Size.Empty
                                    };
            // Dictionary.Add throws on a duplicate id, so each asset id may be created only once;
            // GUID ids avoid that for acquisitions.
            SamplePreviews.Add(asset.InternalId, preview);

            // create diagnostic
            SampleDiagnostics.Add(asset.InternalId, grayscale ? BitmapUtility.Create8BppIndexedGrayBitmap(image) : BitmapUtility.Create24BppRgbBitmap(image));
            return asset;
        }

        private static SampleAsset CreateSampleViewset(String id, String[] viewsetIds, String category, DateTime acquisitionDate, Bitmap image, Boolean grayscale)
        {
            // create and add an asset
            SampleAsset asset = new SampleAsset
                                {
                                    InternalId = id,
                                    Category = category,
                                    AcquisitionDate = acquisitionDate.ToUniversalTime(),
                                    ToothNumbers = new Int32[] { }, // everything
                                    IsAssetViewset = true,
                                    ViewsetAssetIds = viewsetIds
                                };

            // create and preview
            SamplePreview preview = new SamplePreview
                                    {
                                        InternalId = id,
                                        PreviewImage = BitmapUtility.CreateThumbnail(image, BitmapUtility.CalculateThumbnailSize(image.Size, IdealThumbSize), grayscale),
                                        AssetRects = null,
                                        ViewsetSize = Size.Empty
                                    };
            // The four-slot layout applies to BITE_VIEWSET and to any viewset of exactly four ids,
            // so an acquired four-image viewset gets the same rects; an eighteen-id viewset such
            // as FMX_VIEWSET keeps null rects and an empty size.
            if (id == "BITE_VIEWSET" || viewsetIds.Length == 4)
            {
                preview.ViewsetSize = new Size(620, 320);
                // Rect order matches the order of viewsetIds, so slot 0 is the first child; each
                // slot is 155x113 at y 98 inside a 620x320 layout.
                preview.AssetRects = new[] {
                                               new Rectangle(2, 98, 155, 113),
                                               new Rectangle(159, 98, 155, 113),
                                               new Rectangle(326, 98, 155, 113),
                                               new Rectangle(483, 98, 155, 113)
                                           };
            }
            SamplePreviews.Add(asset.InternalId, preview);
            return asset;
        }

        private static void CheckAcquisitionFolder()
        {
            try
            {
                // query the executing assembly's folder
                String location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (location == null)
                {
                    return;
                }

                // enumerate the sample acquisition folder for files
                String directory = Path.Combine(location, "SampleAcquisition");
                if (!Directory.Exists(directory))
                {
                    return;
                }

                // check files
                String[] files = Directory.GetFiles(directory, "*.*", SearchOption.TopDirectoryOnly);
                // Exactly one file makes a single asset and four files make four assets plus a
                // viewset; any other count is left alone and nothing is created.
                if (files.Length == 1)
                {
                    // we should have a single compatible acquisition image - create asset
                    SampleAsset asset = CreateSampleAsset(Guid.NewGuid().ToString(), "IntraoralXray", DateTime.UtcNow, new Int32[] { }, BitmapUtility.LoadBitmapFromFile(files[0]), true);
                    SampleAssets.Add(asset);

                    // signal acquisition
                    AcquisitionOccurred?.Invoke(null, new SampleAcquisition
                                              {
                                                  Filename = Path.GetFileNameWithoutExtension(files[0]),
                                                  Guid = asset.InternalId
                                              });
                }
                else if (files.Length == 4)
                {
                    // we should have four compatible acquisition images - create assets
                    SampleAsset[] subAssets =
                    {
                        CreateSampleAsset(Guid.NewGuid().ToString(), "IntraoralXray", DateTime.UtcNow,
                            new Int32[] {16, 17, 18, 46, 47, 48}, BitmapUtility.LoadBitmapFromFile(files[0]), true),
                        CreateSampleAsset(Guid.NewGuid().ToString(), "IntraoralXray", DateTime.UtcNow,
                            new Int32[] {14, 15, 16, 44, 45, 46}, BitmapUtility.LoadBitmapFromFile(files[1]), true),
                        CreateSampleAsset(Guid.NewGuid().ToString(), "IntraoralXray", DateTime.UtcNow,
                            new Int32[] {24, 25, 26, 34, 35, 36}, BitmapUtility.LoadBitmapFromFile(files[2]), true),
                        CreateSampleAsset(Guid.NewGuid().ToString(), "IntraoralXray", DateTime.UtcNow,
                            new Int32[] {26, 27, 28, 36, 37, 38}, BitmapUtility.LoadBitmapFromFile(files[3]), true)
                    };
                    // Children are added before the viewset is built, so the viewset's ids already
                    // resolve when it is listed.
                    SampleAssets.AddRange(subAssets);

                    // create viewset
                    SampleAsset viewset = CreateSampleViewset(Guid.NewGuid().ToString(),
                        new[]
                        {
                            subAssets[0].InternalId,
                            subAssets[1].InternalId,
                            subAssets[2].InternalId,
                            subAssets[3].InternalId
                        },
                        "IntraoralXray", DateTime.UtcNow, Resources.BITE_VIEWSET, true);
                    SampleAssets.Add(viewset);

                    // signal acquisition
                    AcquisitionOccurred?.Invoke(null, new SampleAcquisition
                                              {
                                                  Filename = Path.GetFileNameWithoutExtension(files[0]),
                                                  Guid = viewset.InternalId
                                              });
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}

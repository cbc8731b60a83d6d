using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Automator.Connector;

namespace Automator.HDXWillConnector.HDXHelper
{
    /// <summary>
    /// Image kinds the bridge reports; CT (1) is the one that opens in the 3D viewer.
    /// </summary>
    public enum HdxModality { Intraoral = 0, CT = 1, Panoramic = 2, Combo = 3 }

    public class HdxImageInfo
    {
        public string FileName;
        public HdxModality Modality;
        public string StudyDate;
        public string StudyTime;
    }

    /// <summary>
    /// Runs one HDXBridge.exe command at a time. SearchImages leaves its list in ImageInfoPath, one
    /// "file|modality|MM-dd-yyyy|HH:mm:ss" line per image, for ReadImageInfo; DownloadImage names the
    /// file the bridge writes. Dispose kills an unfinished bridge.
    /// </summary>
    public class HdxHelper : IDisposable
    {
        private static readonly string ImageInfoPath = Path.Combine(Path.GetTempPath(), "HDXImageInfo.txt");
        private Process _bridgeProcess;

        public void RegisterPatient(Patient patient)
        {
            RunBridge($"/register /id:\"{patient.Guid}\" /first:\"{patient.FirstName}\" /last:\"{patient.LastName}\" /dob:{patient.DateOfBirth:MM-dd-yyyy} /sex:{(patient.Gender == Patient.Genders.Male ? "M" : "F")}");
        }

        public void BeginAcquisition(Patient patient, AcquisitionRequest request)
        {
            RunBridge($"/acquire /id:\"{patient.Guid}\" /preset:\"{request.AcquisitionPreset}\"");
        }

        public void Open3DViewer(string patientId, string fileName)
        {
            RunBridge($"/view3d /id:\"{patientId}\" /file:\"{fileName}\"");
        }

        public void SearchImages(string patientId)
        {
            File.Delete(ImageInfoPath);
            RunBridge($"/search /id:\"{patientId}\" /out:\"{ImageInfoPath}\"");
        }

        /// <summary>
        /// Returns the path the bridge writes to; the caller waits for the command to finish.
        /// </summary>
        public string DownloadImage(string patientId, string fileName, bool fullImage)
        {
            string path = Path.Combine(Path.GetTempPath(), (fullImage ? "HDXFull_" : "HDXThumb_") + Path.GetFileName(fileName));
            RunBridge($"/download /id:\"{patientId}\" /file:\"{fileName}\" /full:{(fullImage ? 1 : 0)} /out:\"{path}\"");
            return path;
        }

        public bool IsCommandProcessing()
        {
            return _bridgeProcess != null && !_bridgeProcess.HasExited;
        }

        public static IEnumerable<HdxImageInfo> ReadImageInfo()
        {
            if (!File.Exists(ImageInfoPath))
                return new HdxImageInfo[0];
            return File.ReadAllLines(ImageInfoPath).Where(line => line.Length > 0).Select(line => line.Split('|')).Select(f => new HdxImageInfo
            {
                FileName = f[0],
                Modality = (HdxModality)Enum.Parse(typeof(HdxModality), f[1]),
                StudyDate = f[2],
                StudyTime = f[3]
            }).ToArray();
        }

        public static AssetCategory HdxModalityToAssetCategory(HdxModality modality)
        {
            switch (modality)
            {
                case HdxModality.Intraoral: return AssetCategory.Intraoral;
                case HdxModality.Panoramic: return AssetCategory.Panoramic;
                case HdxModality.Combo: return AssetCategory.FullFacePanoramic;
                case HdxModality.CT: return AssetCategory.ThreeD;
                default: throw new ArgumentOutOfRangeException(nameof(modality), modality, "Unknown HDX modality.");
            }
        }

        public void Dispose()
        {
            if (_bridgeProcess == null)
                return;
            if (!_bridgeProcess.HasExited)
                _bridgeProcess.Kill();
            _bridgeProcess.Dispose();
            _bridgeProcess = null;
        }

        private void RunBridge(string arguments)
        {
            if (IsCommandProcessing())
                throw new Exception("Bridge process exists and has not exited!");
            _bridgeProcess?.Dispose();
            var startInfo = new ProcessStartInfo(ConnectorSettings.HdxBridgePath, arguments) { CreateNoWindow = true, UseShellExecute = false };
            Connector.Logger.LogInfo("Running HDXBridge at: " + startInfo.FileName + " with: " + arguments);
            _bridgeProcess = Process.Start(startInfo);
        }
    }
}

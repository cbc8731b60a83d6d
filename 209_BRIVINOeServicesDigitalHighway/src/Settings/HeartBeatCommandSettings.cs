/*
 * Heartbeat settings kept by SettingsBase in a file, each exposed as a string property. The
 * constructor saves once when the file does not exist, so later loads find one. Each getter calls
 * LoadSettings first. When its key is empty, the getter stores the built-in default through the
 * setter, which also saves, and returns that default. The first read of an unset value therefore
 * writes it to the file.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Xml.Serialization;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Settings.Model;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class HeartBeatCommandSettings : SettingsBase
    {
        public HeartBeatCommandSettings(string filePath, StorageType storageType)
            : base(filePath, storageType)
        {
            if (File.Exists(filePath) == false)
            {
                SaveSettings();
            }
        }

        public string HeartBeatVariance
        {
            get
            {
                string variance = "0.2";
                LoadSettings();
                string result = settingsList.GetValue("HeartBeatVariance");
                if (string.IsNullOrEmpty(result))
                {
                    HeartBeatVariance = variance;
                    return variance;
                }
                else
                    return result;
            }
            set
            {
                // Setters write and save at once, so each assignment is a separate file write.
                settingsList.SetValue("HeartBeatVariance", value);
                SaveSettings();
            }
        }

        public string HeartBeatTickCount
        {
            get
            {
                string tickCount = "300000";
                LoadSettings();
                string result = settingsList.GetValue("HeartBeatTicks");
                // Only an empty string counts as missing here, while the variance getter also
                // treats null as missing.
                if (result.CompareTo(string.Empty) == 0)
                {
                    HeartBeatTickCount = tickCount;
                    return tickCount;
                }
                    
                else
                    return result;
            }
            set
            {
                settingsList.SetValue("HeartBeatTicks", value);
                SaveSettings();
            }
        }

        public string HeartBeatCommandType
        {
            get
            {
                string cmdType = "BRIVINO.eServices.DigitalHighway.Commands.HeartBeat, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                LoadSettings();
                string result = settingsList.GetValue("HeartBeatCommandType");
                // Here too only an exact empty string triggers the default; a null value is
                // returned unchanged.
                if (result == string.Empty)
                {
                    HeartBeatCommandType = cmdType;
                    return cmdType;
                }
                    
                else
                    return result;
            }
            set
            {
                settingsList.SetValue("HeartBeatCommandType", value);
                SaveSettings();
            }
        }
    }
}

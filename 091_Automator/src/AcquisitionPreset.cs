using Automator.Connector;
using BitFactory.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Automator
{
    /// <summary>
    /// An acquisition preset.
    /// </summary>
    public class AcquisitionPreset
    {
        /// <summary>
        /// The preset name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The preset description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The asset category to perform the acquisition.
        /// </summary>
        public AssetCategory AssetCategory { get; set; }

        /// <summary>
        /// Collection holding a set of code names that affect the acquisition. 
        /// </summary>
        public string[] Codes { get; set; }

        /// <summary>
        /// Flag codes from this preset to not be posted.
        /// </summary>
        public bool DoNotPostCodes { get; set; }

        /// <summary>
        /// Flag codes from this preset to not be billed to insurance.
        /// </summary>
        public bool DoNotBillInsurance { get; set; }

        /// <summary>
        /// Flag codes from this preset to not have charges applied.
        /// </summary>
        public bool DoNotApplyCharges { get; set; }

        /// <summary>
        /// Set of additional data keys that will be added to the acquisition. 
        /// </summary>
        public string[] AdditionalDataKeys { get; set; }

        /// <summary>
        /// Set of additional data values that will be added to the acquisition.
        /// </summary>
        public string[] AdditionalDataValues { get; set; }

        /// <summary>
        /// Flag to denote if this is a favorite preset.
        /// </summary>
        public bool IsFavorite { get; set; }

        /// <summary>
        /// A reference to the list that holds the user preset acquisition presets.
        /// </summary>
        public static readonly List<AcquisitionPreset> UserPresets = new List<AcquisitionPreset>();
        /// <summary>
        /// Maps each preset's Name to the file it was loaded from. Rebuilt on every load, so it
        /// stays in step with UserPresets.
        /// </summary>
        public static readonly Dictionary<string, string> PresetPathDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Loads the user acquisition presets. The file paths of the user presets are stored in a
        /// dictionary that maps displayName:fullyQualifiedFilePath.
        /// </summary>
        public static bool LoadUserPresets(CompositeLogger logger )
        {
            // Runs the async load on a pool thread and blocks on Result. A failure inside the
            // async method surfaces as an AggregateException.
            var t = Task.Run(async () => await LoadUserPresetsAsync(logger));
            return t.Result;
        }

        /// <summary>
        /// Asynchronosly loads the user acquisition presets. The file paths of the user presets are stored in a
        /// dictionary that maps displayName:fullyQualifiedFilePath.
        /// </summary>
        public static async Task<bool> LoadUserPresetsAsync(CompositeLogger logger)
        {
            var jss = new JavaScriptSerializer();
            var readError = false;

            try
            {
                // Every *.json file in the presets folder is read, in the order GetFiles returns
                // them. A missing folder throws here and is caught below, leaving the lists
                // uncleared.
                var files = Directory.GetFiles(AutomatorSettings.AcquisitionPresetsPath, "*.json");

                // Both collections are cleared only once the file listing has succeeded, so a
                // failed listing keeps the presets from the previous load.
                UserPresets.Clear();
                PresetPathDictionary.Clear();

                foreach (var filepath in files)
                {
                    try
                    {
                        using (var sr = File.OpenText(filepath))
                        {
                            var presetString = await sr.ReadToEndAsync();
                            var p = jss.Deserialize<AcquisitionPreset>(presetString);
                            UserPresets.Add(p);
                            // Two presets with the same Name make Add throw. The preset was
                            // already added to UserPresets, so that list then holds an entry the
                            // dictionary lacks.
                            PresetPathDictionary.Add(p.Name, filepath);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A bad file is logged and skipped so the remaining presets still load.
                        // The overall result then reports false.
                        logger.LogError("Error loading: " + filepath + " Message: " + exc.Message);
                        readError = true;
                    }
                }
            }
            catch (Exception exc)
            {
                logger.LogError("Error loading presets. Message: " + exc.Message);
                readError = true;
            }

            return !readError;
        }

        public static bool BackupUserPreset(CompositeLogger logger, string presetFile)
        {
            var writeError = false;
            try
            {
                var dir = Path.Combine(AutomatorSettings.AcquisitionPresetsPath, "Backup");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                if (File.Exists(presetFile))
                {
                    var fileName = Path.GetFileNameWithoutExtension(presetFile);
                    // Counts the existing backups of this preset, for example "A.bak1" and
                    // "A.bak2" give 2, so the next one becomes "A.bak3".
                    var files = Directory.GetFiles(dir, fileName + ".bak*");
                    var backupFile = Path.Combine(dir, fileName);
                    // ChangeExtension would replace anything after a dot in the name. Appending
                    // the suffix instead keeps the whole file name ahead of ".bakN".
                    backupFile = backupFile + String.Format(".bak{0}", files.Length + 1);
                    // Copy does not overwrite, so if numbering ever collides with an existing file
                    // this throws and the method returns false.
                    File.Copy(presetFile, backupFile);
                }
                else
                {
                    logger.LogError("Error backing up: " + presetFile + " File does not exist.");
                    writeError = true;
                }
            }
            catch (Exception exc)
            {
                logger.LogError("Error backing up preset. Message: " + exc.Message);
                writeError = true;
            }

            return !writeError;
        }

    }
}

/*
 * Keeps the import defaults for one acquisition device in the application's settings store, under
 * DocCenter\AqcuireDeviceDefaults\<device name>. Each constructor reads the stored values through
 * Load and uses device-specific fallbacks where a value is absent. Callers then edit the
 * properties and call Save to write them back, or Clear to delete them. The category name is
 * resolved against a DocumentManager and is written back only when it was changed after loading.
 */
using Rallato.Common.Documents;
using Rallato.POAssist.Documents;
using Rallato.Shared.Nondb;

namespace Rallato.Document.CommonUtils.Import
{
	internal class DCDeviceDefaults
	{
		#region CONST

		/// <summary>
		/// Root of the settings path; each method appends a backslash and DeviceName to it.
		/// </summary>
		private const string REGISTERY_ROOT_KEY = @"DocCenter\AqcuireDeviceDefaults";

		private const string CATEGORY_KEY = "CATEGORY";
		private const string DESCRIPT_KEY = "DESCRIPTION";
		private const string ORIENT_KEY = "ORIENTATION";
		private const string QUICKSCAN_KEY = "QUICKSCAN";
		private const string DOCINFO_KEY = "SDINFO";
		private const string SCANNER_ACQUIRE_MODE_KEY = "SAMODE";
		private const string SCANNERDIRECTORY_KEY = "SADIR";
		private const string FILEWATCHDELAY_KEY = "FWDELAY";

		#endregion

		#region Constructors

		/// <summary>
		/// Loads right away, so every property holds a stored or fallback value once construction
		/// returns.
		/// </summary>
		internal DCDeviceDefaults(string deviceName, DocumentManager manager)
		{
			DeviceName = deviceName;
			Load(manager);
		}

		internal DCDeviceDefaults(string deviceName)
		{
			DeviceName = deviceName;
			// Resolves the stored category name with a new DocumentManager.
			Load(new DocumentManager());
		}

		#endregion

		#region Properties

		/// <summary>
		/// The Category setter sets this flag only when the value actually differs. Load resets it,
		/// so the loaded category does not count as an edit.
		/// </summary>
		private bool _categoryChanged = false;
		internal DCDocumentCategory Category
		{
			get
			{
				return _category;
			}
			set
			{
				if (_category != value)
				{
					_category = value;
					_categoryChanged = true;
				}
			}
		}
		private DCDocumentCategory _category;

		internal string DeviceName { get; set; }

		#region Defaults

		internal string Description { get; set; }

		internal EImageOrientation Orientation { get; set; }

		internal bool ShowDocumentInformation { get; set; }

		internal EScannerAcquireMode ScannerAcquireMode { get; set; }

		internal string ScanDirectory { get; set; }

		internal int FileDelay { get; set; }

		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Load the defaults from the registry
		/// </summary>
		private void Load(DocumentManager manager)
		{
			var path = REGISTERY_ROOT_KEY + @"\" + DeviceName;
			var defaultCategoryName = string.Empty;

			// This device defaults to the "Patient Picture" category. Every other device defaults
			// to an empty name.
			if (DeviceName == "Import From Patient Picture")
			{
				defaultCategoryName = RegFuncs.GetAppSettingsString(path, CATEGORY_KEY, "Patient Picture");
			}
			else
			{
				defaultCategoryName = RegFuncs.GetAppSettingsString(path, CATEGORY_KEY, "");
			}

			// With no manager, the category stays null and the flag is not touched.
			if (manager != null)
			{
				Category = manager.FindCategoryByName(defaultCategoryName, false);
				if (Category == null)
				{
					Category = manager.FirstSelectableCategory;
				}
				_categoryChanged = false;
			}

			// Screen Capture uses different fallbacks: description "Screen Capture", with document
			// information and the QUICKSCAN flag both off. Other devices fall back to an empty
			// description, with both turned on.
			if (DeviceName == "Screen Capture")
			{
				Description = RegFuncs.GetAppSettingsString(path, DESCRIPT_KEY, "Screen Capture");
				ShowDocumentInformation = RegFuncs.GetAppSettingsBool(path, DOCINFO_KEY, false);
				ScannerAcquireMode = (EScannerAcquireMode)RegFuncs.GetAppSettingsInt(path, SCANNER_ACQUIRE_MODE_KEY, 0);
				// When the stored mode converts to Unknown, the QUICKSCAN flag chooses between
				// quick scan and OEM scan.
				if (ScannerAcquireMode == EScannerAcquireMode.Unknown)
				{
					if (RegFuncs.GetAppSettingsBool(path, QUICKSCAN_KEY, false))
					{
						ScannerAcquireMode = EScannerAcquireMode.UseQuickScan;
					}
					else
					{
						ScannerAcquireMode = EScannerAcquireMode.UseOEMScan;
					}
				}
			}
			else
			{
				Description = RegFuncs.GetAppSettingsString(path, DESCRIPT_KEY, "");
				ShowDocumentInformation = RegFuncs.GetAppSettingsBool(path, DOCINFO_KEY, true);

				ScannerAcquireMode = (EScannerAcquireMode)RegFuncs.GetAppSettingsInt(path, SCANNER_ACQUIRE_MODE_KEY, 0);
				if (ScannerAcquireMode == EScannerAcquireMode.Unknown)
				{
					if (RegFuncs.GetAppSettingsBool(path, QUICKSCAN_KEY, true))
					{
						ScannerAcquireMode = EScannerAcquireMode.UseQuickScan;
					}
					else
					{
						ScannerAcquireMode = EScannerAcquireMode.UseOEMScan;
					}
				}
			}

			Orientation = (RegFuncs.GetAppSettingsString(path, ORIENT_KEY, EImageOrientation.Vertical.StringValue())).Parse();
			// ScanDirectory has not been assigned yet when this line runs from the constructor, so
			// the fallback is null when no directory is stored.
			ScanDirectory = RegFuncs.GetAppSettingsString(path, SCANNERDIRECTORY_KEY, ScanDirectory);
			// The file-watch delay falls back to 5 when no value is stored.
			FileDelay = (int)RegFuncs.GetAppSettingsInt(path, FILEWATCHDELAY_KEY, 5);
		}

		/// <summary>
		/// Save the defaults to the registry
		/// </summary>
		internal void Save()
		{
			string path = REGISTERY_ROOT_KEY + @"\" + DeviceName;

			// Only an edited category is written, so a fallback category chosen in Load never
			// replaces the stored name.
			if (_categoryChanged)
			{
				RegFuncs.WriteAppSettings(path, CATEGORY_KEY, Category.Name);
			}
			RegFuncs.WriteAppSettings(path, DESCRIPT_KEY, Description);
			RegFuncs.WriteAppSettings(path, ORIENT_KEY, Orientation.StringValue());
			RegFuncs.WriteAppSettings(path, DOCINFO_KEY, ShowDocumentInformation);
			RegFuncs.WriteAppSettings(path, SCANNER_ACQUIRE_MODE_KEY, (int)ScannerAcquireMode);

			// A null or empty directory is skipped, so any value already stored stays in place.
			if (!string.IsNullOrEmpty(ScanDirectory))
			{
				RegFuncs.WriteAppSettings(path, SCANNERDIRECTORY_KEY, ScanDirectory);
			}
			RegFuncs.WriteAppSettings(path, FILEWATCHDELAY_KEY, FileDelay);
		}

		/// <summary>
		/// Clear the defaults from the registry
		/// </summary>
		internal void Clear()
		{
			string path = REGISTERY_ROOT_KEY + @"\" + DeviceName;

			// Deletes each value that Save writes for this device.
			RegFuncs.DeleteRegistryObject(path, CATEGORY_KEY);
			RegFuncs.DeleteRegistryObject(path, DESCRIPT_KEY);
			RegFuncs.DeleteRegistryObject(path, ORIENT_KEY);
			RegFuncs.DeleteRegistryObject(path, DOCINFO_KEY);
			RegFuncs.DeleteRegistryObject(path, SCANNER_ACQUIRE_MODE_KEY);
			RegFuncs.DeleteRegistryObject(path, SCANNERDIRECTORY_KEY);
			RegFuncs.DeleteRegistryObject(path, FILEWATCHDELAY_KEY);
		}

		#endregion
	}
}

using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace BRIVINO.ePrescribe.UI.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			get
			{
				return Settings.defaultInstance;
			}
		}

		public Settings()
		{
		}
	}
}

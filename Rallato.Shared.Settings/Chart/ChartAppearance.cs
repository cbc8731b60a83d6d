using System;
using System.Drawing;
using Rallato.Common.Mouth;
using Rallato.Shared.Nondb;

namespace Rallato.Shared.Settings.Chart
{
	/// <summary>Carries which chart display settings changed.</summary>
	public class ChartAppearanceEventArgs : EventArgs
	{
		public readonly EChangedSettingsFlag flags;

		public ChartAppearanceEventArgs(EChangedSettingsFlag changed)
		{
			flags = changed;
		}
	}

	public delegate void ChartAppearanceEventHandler(ChartAppearanceEventArgs e);

	/// <summary>
	/// The process-wide chart display settings that the chart engines paint with: the current
	/// display theme (TheInstance.CurrentTheme) and the tooth numbering system. Setting either
	/// raises AppearanceChanged with the settings that changed.
	/// </summary>
	public class ChartAppearance
	{
		private static readonly ChartAppearance _instance = new ChartAppearance();
		// The workstation's setting General\IntlToothNum (1: international numbering).
		private static EToothNumberingSystem _numberSystem =
			RegFuncs.GetAppSettingsInt("General", "IntlToothNum", 0) != 0 ? EToothNumberingSystem.International : EToothNumberingSystem.US;
		private XMLDisplayTheme _currentTheme = new XMLDisplayTheme();

		public static event ChartAppearanceEventHandler AppearanceChanged;

		public static ChartAppearance TheInstance
		{
			get { return _instance; }
		}

		public XMLDisplayTheme CurrentTheme
		{
			get { return _currentTheme; }
			set
			{
				XMLDisplayTheme newTheme = value ?? new XMLDisplayTheme();
				EChangedSettingsFlag changed = newTheme.Differences(_currentTheme);
				_currentTheme = newTheme;
				OnAppearanceChanged(changed);
			}
		}

		private static void OnAppearanceChanged(EChangedSettingsFlag changed)
		{
			if (changed != EChangedSettingsFlag.None && AppearanceChanged != null)
				AppearanceChanged(new ChartAppearanceEventArgs(changed));
		}

		private static XMLDisplayTheme Theme
		{
			get { return _instance._currentTheme; }
		}

		public static Color TreatmentPlanColor { get { return Theme.TreatmentPlanColor; } }
		public static Color CompletedWorkColor { get { return Theme.CompletedWorkColor; } }
		public static Color ExistingWorkColor { get { return Theme.ExistingWorkColor; } }
		public static Color ExistingOtherWorkColor { get { return Theme.ExistingOtherWorkColor; } }
		public static Color ConditionColor { get { return Theme.ConditionColor; } }
		public static Color InnerColor { get { return Theme.InnerColor; } }
		public static Color GingivaColor { get { return Theme.GingivaColor; } }
		public static Color SelectionColor { get { return Theme.SelectionColor; } }
		public static Color NumberColor { get { return Theme.NumberColor; } }
		public static bool ShowGingivaLines { get { return Theme.ShowGingivaLines; } }
		public static EBackgroundStyle BackgroundStyle { get { return Theme.BackgroundStyle; } }
		public static bool LandRLegends { get { return Theme.ShowLandRLegend; } }
		public static EToothSets TeethSet { get { return Theme.TeethSet; } }

		/// <summary>The tooth numbering system that the engines number and parse teeth in.</summary>
		public static EToothNumberingSystem NumberSystem
		{
			get { return _numberSystem; }
			set
			{
				if (_numberSystem == value)
					return;
				_numberSystem = value;
				OnAppearanceChanged(EChangedSettingsFlag.NumberSystem);
			}
		}
	}
}

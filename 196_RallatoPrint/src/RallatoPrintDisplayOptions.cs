/*
 * Serializable display settings that also act as an ITheme. ThemeName reads and writes Title, so
 * ToString shows the theme name. A new instance zooms to page width at 100 percent, and its theme
 * type starts as Invalid until it is assigned.
 */
using System;
using Rallato.Common;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.ReportViewControl;

namespace RallatoPrint
{
	[Serializable]
	class RallatoPrintDisplayOptions : ITheme
	{
		public string Title;
		public EZoomOptions m_zoomOption;
		public int m_zoomPercent;
		private EThemeType m_themeType = EThemeType.Invalid;

		public RallatoPrintDisplayOptions()
		{
			m_zoomOption = EZoomOptions.ZoomPageWidth;
			m_zoomPercent = 100;
		}

		public override string ToString()
		{
			return Title;
		}

		#region ITheme Members

		public string ThemeName
		{
			get
			{
				return Title;
			}
			set
			{
				Title = value;
			}
		}

		public EThemeType ThemeType
		{
			get
			{
				return m_themeType;
			}
			set
			{
				m_themeType = value;
			}
		}

		#endregion
	}
}

using Rallato.Common;
using Rallato.Common.Interfaces.Settings;

namespace RptTreatmentCase
{
	#region TxCasePrintOptionsManager

	// TxCasePrintOptionsManager
	public class TxCasePrintOptionsManager : ISettingsManager
	{
		/// <summary>
		/// The lazy creation has no lock, so two threads reading this at the same moment could each
		/// build an instance.
		/// </summary>
		public static TxCasePrintOptionsManager TheInstance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new TxCasePrintOptionsManager();
				}
				return _instance;    
			}
		}

		#region Public Methods

		// private constructor
		private TxCasePrintOptionsManager()
		{
			// InitializeTheme has an empty body, so the current theme stays null until it is set.
			InitializeTheme(true);
		}

		// InitializeTheme
		private void InitializeTheme(bool reload)
		{
		}

		#endregion //Public Methods

		#region Public Properties

		/// <summary>
		/// The property to get and set the current theme
		/// </summary>
		public ITheme CurrentTheme
		{
			get{return _currentTheme;}
			// The cast throws InvalidCastException for any ITheme that is not
			// XMLTxCasePrintOptions; a null value is stored as null.
			set{_currentTheme = (XMLTxCasePrintOptions)value;}
		}

		/// <summary>
		/// Gets the default theme
		/// </summary>
		/// <returns>The default theme</returns>
		public ITheme GetDefaultTheme()
		{
			XMLTxCasePrintOptions options = new XMLTxCasePrintOptions();
			options._themeType = EThemeType.DefaultOption;
			return options;
		}

		/// <summary>
		/// Gets the default theme name
		/// </summary>
		/// <returns>The default theme name</returns>
		public string GetDefaultThemeName()
		{
			// Matches the title that a new XMLTxCasePrintOptions starts with.
			return "Default";
		}

		#endregion //Public Properties

		#region Private Variables

		static TxCasePrintOptionsManager _instance;

		XMLTxCasePrintOptions _currentTheme;

		#endregion //Private Variables

	}
	
	#endregion //TxCasePrintOptionsManager

}

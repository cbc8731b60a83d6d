namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// What a settings manager keeps; the theme managers of the settings engine keep themes.
	/// </summary>
	public enum EManagerType
	{
		Theme = 0
	}
}

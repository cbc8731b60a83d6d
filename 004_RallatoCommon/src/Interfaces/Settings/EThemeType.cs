namespace Rallato.Common.Interfaces.Settings
{
	/// <summary>
	/// How a theme (a saved set of options) is stored; members are added as their callers come in.
	/// </summary>
	public enum EThemeType
	{
		Invalid = 0
	}
}

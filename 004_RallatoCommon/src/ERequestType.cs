/*
 * Whether a request always, only as needed, or never shows UI.
 */
namespace Rallato.Common
{
	public enum ERequestType : int
	{
		AlwaysLaunchUI = 0,
		AsNeededLaunchUI = 1,
		NoUI = 2
	}
}

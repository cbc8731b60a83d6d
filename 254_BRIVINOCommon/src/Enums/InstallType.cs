/*
 * Kinds of installation; Offline is zero, so it is the enum's default value.
 */
namespace BRIVINO.Common.Enums
{
	public enum InstallType
	{
		Server = 1,
		Client = 2,
		Offline = 0
	}
}

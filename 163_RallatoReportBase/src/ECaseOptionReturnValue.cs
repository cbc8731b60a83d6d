/*
 * Result codes that SaveCurrentOptionsForm.Launch returns once the save-options dialog closes.
 */
namespace Rallato.ReportBase
{
	public enum ECaseOptionReturnValue : byte
	{
		Undefined = 0,
		Cancel,
		OK,
		SelectOKButton
	}
}

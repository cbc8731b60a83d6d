/*
 * Declares two enums: peek filter choices and diagnostic alignment positions.
 */
namespace Automator.Dialogs
{
	public enum PeekFilter
	{
		All,
		XraysVolumes,
		PhotographsModels
	}

	public enum DiagnosticAlignment
	{
		Center,
		CenterRight,
		CenterLeft,
		BottomRight,
		BottomLeft,
		TopRight,
		TopLeft
	}
}

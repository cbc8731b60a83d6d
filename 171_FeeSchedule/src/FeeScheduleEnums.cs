using System.Windows.Forms;
using Rallato.PersistDotNet;

namespace FeeSchedule
{
	/// <summary>
	/// Destination of an export: a file or the clipboard.
	/// </summary>
	public enum ExportType { File, Clipboard }
	public enum ExportDelimiter { Tab, Comma }
	/// <summary>
	/// Step to which scheduled fees are rounded.
	/// </summary>
	public enum ScheduleRoundToEnum { Penny, Dime, Dollar };
	public enum FeeScheduleChangeResultsFormStyles { ViewEdit, AutoChanges};
	public enum AutoFeeTransformation{IncPercentage, Add, DecPercentage, Subtract, None}
	enum CLOSE_FORM { CLOSE, OPEN };
}

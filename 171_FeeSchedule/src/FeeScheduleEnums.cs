/*
 * Declares small option enums for export target and delimiter, fee rounding, result-form style and
 * form closing.
 */
using System.Windows.Forms;

namespace FeeSchedule
{
	public enum ExportType { File, Clipboard }
	public enum ExportDelimiter { Tab, Comma }
	public enum ScheduleRoundToEnum { Penny, Dime, Dollar };
	public enum FeeScheduleChangeResultsFormStyles { ViewEdit, AutoChanges};
	enum CLOSE_FORM { CLOSE, OPEN };
}

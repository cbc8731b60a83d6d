/*
 * Opens the time pattern editor, passing the pattern and the appointment length by ref so the
 * caller gets any edits.
 */
using Rallato.Controls;
using Rallato.Shared;
using Rallato.Shared.Forms;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public class EditTimePatternFormWrap
{
    /// <summary>
    /// The bool result is marshalled as a single byte.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    public bool ShowEditTimePatternForm( IWin32Window parent, ref string timePatternString, ref int ApptLen, int timeBlockSize, int patternBufSize, bool bUseUnits )
    {
        // The buffer size becomes (size × 8) / 2, so a 32-byte buffer gives 128.
        return EditTimePatternForm.Launch( parent, ref ApptLen, timeBlockSize, (patternBufSize << 3) / 2, ref timePatternString, bUseUnits );
    }
}

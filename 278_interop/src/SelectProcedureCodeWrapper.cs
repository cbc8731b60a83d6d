/*
 * Shows the procedure code picker under a native handle and reports the user's choice back through
 * a ref string and the return value.
 */
using System;
using Rallato.Shared;
using Rallato.PORep;
using Rallato.Shared.Forms;

public class SelectProcedureCodeWrapper
{
    /// <summary>
    /// Select procedure code wrapper.
    /// </summary>
    unsafe public int SelectProcedureCode(HINSTANCE__ * hInst, ref string code, bool showDeprecatedCodes, bool showMultiCodes)
    {
        ProcedureCodeRecord pcr;

        IntPtr intPtr = new IntPtr(hInst);

        // Control.FromHandle gives null when no managed control owns the handle.
        pcr = SelectProcedureCodeDialog.Show(System.Windows.Forms.Control.FromHandle(intPtr), showDeprecatedCodes, showMultiCodes);

        // On a pick, the ADA code goes into the ref string and the code id is returned; otherwise
        // the method returns 0 and leaves code unchanged.
        if (pcr != null)
        {
            code = pcr.ADACode;
            return pcr.CodeId;
        }

        return 0;
    }
}

using Rallato.Shared;
using Rallato.Controls;
using Rallato.Shared.Forms;
using Rallato.Shared.Forms.SelectProvider;
using System.Runtime.InteropServices;

public class SelProvStaffWrapper
{
    /// <summary>
    /// The provider/staff picker over the users that the filter (EUserFilter bits) names, inactive ones
    /// too when showAll is set, with the initial id selected. Gives the picked id, or an empty string
    /// when none was picked, as a C string in memory that the caller owns (HGlobal).
    /// </summary>
    unsafe public sbyte* LaunchSelectProviderStaffForm(int filter, int showAll, sbyte* intialSelectProviderId, int AlwaysOnTop)
    {
        string initialId = intialSelectProviderId == null ? null : new string(intialSelectProviderId);
        string picked = SelectProviderStaffForm.Launch((Rallato.Common.Progress.EUserFilter)filter, showAll != 0, initialId, AlwaysOnTop != 0);
        return (sbyte*)Marshal.StringToHGlobalAnsi(picked ?? string.Empty);
    }
}

using System;

namespace Rallato.Common.Documents
{
    /// <summary>
    /// Flags on a uint, so options combine with bitwise OR. For example, both Office sets give 1 |
    /// 2 = 3, and Default 0 sets no filter.
    /// </summary>
    [Flags]
    public enum FileDialogFilterOptions : uint
    {
        //No Flag, return everything
        Default = 0,
        //Office 1997-2003 file types
        Office97_2003 = 1 << 0,
        //Office 2007 and newer file types
        Office2007 = 1 << 1
    }
}

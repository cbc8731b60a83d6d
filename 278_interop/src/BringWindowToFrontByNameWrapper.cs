/*
 * Returns whatever ProcessHelper.BringWindowToFrontByName reports for the given window name.
 */
using Rallato.Common.Helpers;

public class BringWindowToFrontByNameWrapper
{
    public static int BringWindowToFront(string name)
    {
        return ProcessHelper.BringWindowToFrontByName(name);
    }
}

/*
 * Sorts group names with the natural ordering from the base comparer, but sends blank names and
 * the special none marker to the end of the list.
 */
using System;
using Rallato.Common.Helpers;

namespace Report.NewPatientSummary.Models;

public class GroupsNameComparer : NaturalComparer
{
    private const int AreEquals = 0;

    private const int GoesBefore = -1;

    private const int GoesAfter = 1;

    public override int Compare(string x, string y)
    {
        // Blank and "none" names are all equal to one another, which
        // keeps the sort consistent.
        if ((string.IsNullOrWhiteSpace(x) || IsNone(x)) &&
            (string.IsNullOrWhiteSpace(y) || IsNone(y)))
        {
            return AreEquals;
        }

        // For example, comparing "" with "Smith" returns 1, so the blank group sorts after Smith.
        if (string.IsNullOrWhiteSpace(x) || IsNone(x))
        {
            return GoesAfter;
        }

        if (string.IsNullOrWhiteSpace(y) || IsNone(y))
        {
            return GoesBefore;
        }

        return base.Compare(x, y);
    }

    public static bool IsNone(string str)
    {
        // Matching ignores case, so differently cased forms of the marker also count as none.
        return string.Equals(str, "\nnone", StringComparison.OrdinalIgnoreCase);
    }
}

/*
 * Orders grid rows by the value at a DataGridColumn's SortMemberPath, taking the direction from
 * the column's SortDirection at construction. DateTime pairs are compared directly and other
 * values go to the base comparer. Unless the member can be read from both rows, the rows
 * themselves go to the base comparer.
 */
using System;
using System.Windows.Controls;
using Rallato.Common.Helpers;

namespace Rallato.Controls.WPF.Custom.Helpers;

public class ColumnNaturalComparer : NaturalComparer
{
    private readonly DataGridColumn _column;

    /// <summary>
    /// Sorts by the column's SortMemberPath in the column's current sort direction.
    /// </summary>
    public ColumnNaturalComparer(DataGridColumn column)
        : base(column.SortDirection == System.ComponentModel.ListSortDirection.Descending
            ? System.Windows.Forms.SortOrder.Descending
            : System.Windows.Forms.SortOrder.Ascending)
    {
        _column = column;
    }

    public override int Compare(object? x, object? y)
    {
        if (ReflectionPropertiesHelper.TryGetProperty(x, _column.SortMemberPath, out object? valueX)
            && ReflectionPropertiesHelper.TryGetProperty(y, _column.SortMemberPath, out object? valueY))
        {
            // Both values must be DateTime; the arguments swap for any order other than Ascending.
            if (valueX is DateTime dateX && valueY is DateTime dateY)
                return Order != System.Windows.Forms.SortOrder.Ascending
                    ? dateY.CompareTo(dateX)
                    : dateX.CompareTo(dateY);
            // Nulls become empty strings before they reach the base comparer.
            valueX ??= string.Empty;
            valueY ??= string.Empty;

            return base.Compare(valueX, valueY);
        }

        return base.Compare(x, y);
    }
}

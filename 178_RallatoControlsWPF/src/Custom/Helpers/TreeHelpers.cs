/*
 * Extension methods that walk the WPF visual and logical trees: depth-first searches for
 * descendants of a type, optionally filtered by Name, and upward searches for the nearest ancestor
 * of a type. The enumerating versions are lazy iterators, so callers such as FirstOrDefault stop
 * the walk early.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Rallato.Controls.WPF.Custom.Helpers;

public static class TreeHelpers
{
    /// <summary>
    ///     Gets the child of type.
    ///     See: http://stackoverflow.com/questions/974598/find-all-controls-in-wpf-window-by-type
    /// </summary>
    /// <typeparam name="T">The type.</typeparam>
    /// <param name="dependencyObject">The dependency object.</param>
    /// <returns>
    ///     The object
    /// </returns>
    public static T GetChildOfType<T>(this DependencyObject dependencyObject)
        where T : DependencyObject
    {
        // A null start returns null, which also ends the recursion.
        if (dependencyObject == null)
        {
            return null;
        }

        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
        {
            var child = VisualTreeHelper.GetChild(dependencyObject, i);
            // Pre-order depth-first search: each child is checked before its descendants, and the
            // first match in child order is returned.
            var result = (child as T) ?? GetChildOfType<T>(child);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }

    public static T GetVisualParent<T>(this DependencyObject element)
        where T : class
    {
        if (element == null)
        {
            return null;
        }

        var parent = VisualTreeHelper.GetParent(element);

        // Climbs one parent at a time; reaching the root passes null, and the check above returns
        // null.
        var result = (parent as T) ?? GetVisualParent<T>(parent);

        return result;
    }

    public static IEnumerable<T> GetVisualChildren<T>(this DependencyObject depObj)
        where T : DependencyObject
    {
        // A null name disables the Name filter.
        return depObj.GetVisualChildren<T>(null);
    }

    public static IEnumerable<T> GetVisualChildren<T>(this DependencyObject depObj, string name)
        where T : DependencyObject
    {
        if (depObj == null)
        {
            yield break;
        }

        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
        {
            var child = VisualTreeHelper.GetChild(depObj, i);
            // A match is yielded before its descendants, and its descendants are still searched,
            // so nested matches are also returned.
            if (child is T ret)
            {
                if (!string.IsNullOrWhiteSpace(name))
                {
                    var childName = ret.GetValue(FrameworkElement.NameProperty) as string;
                    // The comparison is ordinal and case-sensitive, and unnamed elements never
                    // match a requested name.
                    if (!string.IsNullOrWhiteSpace(childName) && name.Equals(childName))
                    {
                        yield return ret;
                    }
                }
                else
                {
                    yield return ret;
                }
            }

            foreach (var childOfChild in GetVisualChildren<T>(child, name))
            {
                yield return childOfChild;
            }
        }
    }

    /// <summary>
    ///     Gets the logical children.
    ///     See: http://stackoverflow.com/questions/974598/find-all-controls-in-wpf-window-by-type
    /// </summary>
    /// <param name="depObj">The dep object.</param>
    /// <returns>The enumeration</returns>
    public static IEnumerable<T> GetLogicalChildren<T>(this DependencyObject depObj)
        where T : DependencyObject
    {
        if (depObj != null)
        {
            // Logical children can include objects that are not DependencyObjects, such as
            // strings.
            var logicalChildren = LogicalTreeHelper.GetChildren(depObj);

            foreach (var child in logicalChildren)
            {
                if (child is T tChild)
                {
                    yield return tChild;
                }

                // For non-DependencyObject children the cast gives null, and the null check above
                // makes that recursion yield nothing.
                foreach (var childOfChild in (child as DependencyObject).GetLogicalChildren<T>())
                {
                    yield return childOfChild;
                }
            }
        }
    }

    public static T GetLogicalParent<T>(this DependencyObject child)
        where T : DependencyObject
    {
        var parent = LogicalTreeHelper.GetParent(child);

        // Walks up logical parents until one is a T; returns null when the root is reached without
        // a match.
        return parent == null ? default(T) : parent as T ?? parent.GetLogicalParent<T>();
    }
}

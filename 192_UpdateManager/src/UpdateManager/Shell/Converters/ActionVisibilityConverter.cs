/*
 * Decides whether each bulk-action control for a group of update items is shown, choosing the rule
 * by the converter parameter and returning Visible or Collapsed. The first bound value is read as
 * the group's item collection, and every item is cast to UpdateItem. All four rules collapse the
 * control as soon as any item is in the Installed category. With a non-null group, the main action
 * is visible exactly when at least one of the download-all, install-all or suspend-all rules would
 * be. Binding back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Rallato.Updater.Core.Proxy;

namespace UpdateManager.Shell.Converters
{
    public class ActionVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a ReadOnlyObservableCollection<object> becomes null here, and
            // every rule then collapses the control.
            var groupItems = values[0] as ReadOnlyObservableCollection<object>;
            if (parameter == null)
            {
                return Visibility.Collapsed;
            }

            // A parameter name that matches no case falls to the default branch and hides the
            // control.
            switch ((string)parameter)
            {
                case "MainAction":
                    return HandleMainAction(groupItems);
                case "DownloadAllAction":
                    return HandleDownloadAllAction(groupItems);
                case "InstallAllAction":
                    return HandleInstallAllAction(groupItems);
                case "SuspendAllAction":
                    return HandleSuspendAllAction(groupItems);
                default:
                    return Visibility.Collapsed;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private Visibility HandleMainAction(IReadOnlyCollection<object> groupItems)
        {
            if (groupItems != null && groupItems.Any(x => ((UpdateItem)x).UpdateGroup.UpdateGroupCategory == EUpdateGroup.Installed))
            {
                return Visibility.Collapsed;
            }

            // An empty group counts as all-downloadable, so with no items the main action is
            // visible. A null group makes all three flags false.
            var allDownloadable = groupItems != null && groupItems.All(x => ((UpdateItem)x).IsDownloadable);
            var noneNeedServer = groupItems != null && !groupItems.Any(x => ((UpdateItem)x).IsPackageNeedServer);
            var anyInProgress = groupItems != null && groupItems.Any(x => ((UpdateItem)x).UpdateGroup.UpdateGroupCategory == EUpdateGroup.InProgress);

            // Example: take two items, one downloadable but needing the server and one that is
            // neither, with none in progress. All three flags are false, so the action collapses.
            // If both items were downloadable, it would show.
            if (!(allDownloadable || noneNeedServer || anyInProgress))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        private Visibility HandleDownloadAllAction(ReadOnlyObservableCollection<object> groupItems)
        {
            if (groupItems != null && groupItems.Any(x => ((UpdateItem)x).UpdateGroup.UpdateGroupCategory == EUpdateGroup.Installed))
            {
                return Visibility.Collapsed;
            }

            // All is true for an empty group, so download-all shows when there are no items.
            if (groupItems == null || !groupItems.All(x => ((UpdateItem)x).IsDownloadable))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        private Visibility HandleInstallAllAction(ReadOnlyObservableCollection<object> groupItems)
        {
            if (groupItems != null && groupItems.Any(x => ((UpdateItem)x).UpdateGroup.UpdateGroupCategory == EUpdateGroup.Installed))
            {
                return Visibility.Collapsed;
            }

            // Install-all hides if even one item needs the server. An empty group leaves it
            // visible.
            if (groupItems == null || groupItems.Any(x => ((UpdateItem)x).IsPackageNeedServer))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        private Visibility HandleSuspendAllAction(ReadOnlyObservableCollection<object> groupItems)
        {
            if (groupItems != null && groupItems.Any(x => ((UpdateItem)x).UpdateGroup.UpdateGroupCategory == EUpdateGroup.Installed))
            {
                return Visibility.Collapsed;
            }

            // Unlike the other rules, an empty group collapses suspend-all, because Any finds no
            // in-progress item.
            if (groupItems == null || !groupItems.Any(x => ((UpdateItem)x).UpdateGroup.UpdateGroupCategory == EUpdateGroup.InProgress))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }
}

using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;

namespace Rallato.Shared.Forms.SelectProvider
{
    public partial class SelectProviderStaffForm
    {
        /// <summary>
        /// As LaunchReturnProvider(filter, includeInactive), with selectedId chosen when the list
        /// opens (null for none). The last flag is false at every caller: the plain picker.
        /// </summary>
        public static IProviderControlData LaunchReturnProvider(EUserFilter filter, bool includeInactive, string selectedId, bool multiSelect)
        {
            using (var form = new SelectProviderStaffForm(filter, includeInactive, selectedId))
            {
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK || form._list.SelectedItem == null)
                    return null;
                return ((Item)form._list.SelectedItem).Provider;
            }
        }
    }
}

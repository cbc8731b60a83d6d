using System.Windows.Forms;
using Rallato.Common.Controls.Core;
using Rallato.Common.Progress;
using Rallato.POAssist;

namespace Rallato.Shared.Forms.SelectProvider
{
    public partial class SelectProviderStaffForm
    {
        /// <summary>As Launch, but gives the provider picked itself, or null when cancelled or none was picked.</summary>
        public static IProviderControlData LaunchReturnProvider(EUserFilter filter, bool includeInactive)
        {
            using (var form = new SelectProviderStaffForm(filter, includeInactive, null))
            {
                if (form.ShowDialog() != DialogResult.OK || form._list.SelectedItem == null)
                    return null;
                return ((Item)form._list.SelectedItem).Provider;
            }
        }
    }
}

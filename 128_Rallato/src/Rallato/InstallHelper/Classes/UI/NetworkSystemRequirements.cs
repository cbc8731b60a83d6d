// Missing from the tree: lists the requirement checks of the server and of every workstation that stored its system info.
using Rallato.InstallHelper.Classes.BL;
using Rallato.InstallHelper.Classes.DataObjects;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.InstallHelper.Classes.UI
{
    /// <summary>
    /// Each stored SystemProperties snapshot is checked by a blank provider of its own install
    /// type. A mandatory failure on any machine answers No; otherwise Yes.
    /// </summary>
    public class NetworkSystemRequirements : Form
    {
        private readonly bool forceToShowForm;
        private readonly ListView requirementsListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };
        private bool allPassed = true;
        private bool mandatoryPassed = true;
        private string mandatoryFailure = string.Empty;

        public NetworkSystemRequirements(bool forceToShowForm)
        {
            this.forceToShowForm = forceToShowForm;

            Text = "Pelnero Network System Requirements";
            ClientSize = new Size(760, 400);
            StartPosition = FormStartPosition.CenterScreen;
            requirementsListView.Columns.Add("Computer", 150);
            requirementsListView.Columns.Add("Component Description", 180);
            requirementsListView.Columns.Add("This Computer", 200);
            requirementsListView.Columns.Add("Required", 200);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(new Button { Text = "&Yes", DialogResult = DialogResult.Yes });
            buttons.Controls.Add(new Button { Text = "&No", DialogResult = DialogResult.No });
            Controls.Add(requirementsListView);
            Controls.Add(buttons);

            Load += (sender, e) => CheckRequirements();
            Shown += NetworkSystemRequirements_Shown;
        }

        /// <summary>
        /// The silent path: checks every machine without showing the form and sets the answer.
        /// </summary>
        public void ProcessRequirementsResults()
        {
            CheckRequirements();
            DialogResult = mandatoryPassed ? DialogResult.Yes : DialogResult.No;
        }

        private void CheckRequirements()
        {
            foreach (SystemProperties properties in RequirementsComplianceHelper.GetNetworkWideSystemRequirements())
            {
                SystemRequiremetsProvider provider = properties.GeneratedAsInstallType == SystemRequirementsModes.ServerMode.ToString("G")
                    ? SystemRequiremetsProvider.CreateBlankServerSysReqProvider()
                    : SystemRequiremetsProvider.CreateBlankWorkstationSysReqProvider();
                provider.SystemProperties = properties;

                foreach (ISystemRequirementItem sri in provider.GetSystemRequirementsList())
                {
                    var lvi = new ListViewItem(new[] { properties.ComputerName, sri.DisplayName, sri.CurrentValue, sri.RequiredValue });
                    if (!sri.MeetsRequirement)
                    {
                        allPassed = false;
                        lvi.ForeColor = Color.DarkRed;
                        if (sri.IsMandatory)
                        {
                            mandatoryPassed = false;
                            mandatoryFailure = string.Format("{0}\n{1}: {2}", mandatoryFailure, properties.ComputerName, sri.MandatoryFailReason);
                        }
                    }
                    requirementsListView.Items.Add(lvi);
                }
            }
        }

        private void NetworkSystemRequirements_Shown(object sender, EventArgs e)
        {
            if (forceToShowForm)
            {
                return;
            }

            if (allPassed)
            {
                DialogResult = DialogResult.Yes;
                Close();
            }
            else if (!mandatoryPassed)
            {
                new MessageService(StaticFuncs.IsSilentMode).ShowError(
                    "The following computer(s) do not meet the mandatory system requirements:\n" + mandatoryFailure, Text);
                DialogResult = DialogResult.No;
                Close();
            }
        }
    }
}

/*
 * Handles the buttons of the preferences dialog. OK writes the chosen filter category, filter
 * connector and sample-connector flag to AutomatorSettings. Show Logs opens the user app-data
 * folder. Connector rows are turned into Guids through a map that the constructor fills.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Automator.Connector;
using Automator.Utility;
using Automator.PresenterPanel.Properties;

namespace Automator.PresenterPanel
{
    public partial class PreferencesDialog : System.Windows.Forms.Form
    {
        #region Constructor, Destructor

        #endregion

        #region Event Handlers

        private void buttonShowLogs_Click(System.Object sender, System.EventArgs e)
        {
            // Launch Windows Explorer to present the folder containing Pelnero Enterprise logs
            try
            {
                // Passing a folder path to Process.Start opens that folder through the shell.
                System.Diagnostics.Process.Start(IniSettingsUtility.UserAppDataPath);
            }
            catch
            {
                // Any exception here, such as a missing folder, is reported to the user instead of
                // being thrown.
                Automator.Utility.MessageBox.Show("An error occurred showing the path: " + IniSettingsUtility.UserAppDataPath, Resources.StringError, this);
            }
        }

        private void buttonOk_Click(System.Object sender, System.EventArgs e)
        {
            // Save the default filter category, default connector and sample connector setting
            AutomatorSettings.DefaultFilterCategory = comboBoxFilterCategory.SelectedIndex;
            // The constructor always selects a row, falling back to 0, and the list cannot be
            // cleared. So the selected index is always a key in the map.
            AutomatorSettings.DefaultFilterConnector = _filterConnectors[comboBoxFilterConnector.SelectedIndex];
            AutomatorSettings.AllowSampleConnector = checkBoxAllowSampleConnector.Checked;
            // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Methods

        #endregion

        #region Member Variables

        /// <summary>
        /// Maps each row of the connector combo box to a connector Guid. Row 0, "All Connectors",
        /// maps to an empty string.
        /// </summary>
        private readonly Dictionary<int, string> _filterConnectors = new Dictionary<int, string>();

        #endregion

        #region Accessors

        #endregion

    }
}

/*
 * Builds the preferences form, loads the stored settings into its controls, and writes them back
 * only when OK is clicked. The connector list is shown by long name, while a dictionary keyed by
 * list position keeps each connector's Guid for saving. Cancel closes with no handler, so nothing
 * is saved, but Reset clears the picker position at once.
 */
using System;
using System.Collections.Generic;
using Automator.Utility;

namespace Automator.AttachmentProvider
{
    public partial class PreferencesDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Keys are combo indices. Position 0 holds the designer's "All Connectors" entry and maps
        /// to an empty string, which is what gets saved for it.
        /// </summary>
        private readonly Dictionary<int, string> _filterConnectors = new Dictionary<int, string>();
        #region Public methods

        public PreferencesDialog(Connector.IConnector[] connectors)
        {
            InitializeComponent();

            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            labelVersion.Text = Properties.Resources.StringSmartImageVersion + Environment.NewLine +
                Properties.Resources.StringUDI + version;
            comboBoxFilterCategory.SelectedIndex = AutomatorSettings.DefaultFilterCategory;

            // All connectors
            _filterConnectors.Add(comboBoxFilterConnector.Items.Count - 1, string.Empty);
            foreach (var connector in connectors)
            {
                comboBoxFilterConnector.Items.Add(connector.LongName);
                // The key is the index of the item just added, so with two connectors the keys run
                // 0, 1, 2 in step with the list.
                _filterConnectors.Add(comboBoxFilterConnector.Items.Count - 1, connector.Guid);
                // If several connectors share the saved Guid, the last one added stays selected.
                if (connector.Guid == AutomatorSettings.DefaultFilterConnector)
                {
                    comboBoxFilterConnector.SelectedIndex = comboBoxFilterConnector.Items.Count - 1;
                }
            }
            // No connector matched the saved Guid, so the selection falls back to "All
            // Connectors".
            if (comboBoxFilterConnector.SelectedIndex == -1)
            {
                comboBoxFilterConnector.SelectedIndex = 0;
            }

            checkBoxAllowSampleConnector.Checked = AutomatorSettings.AllowSampleConnector;
            // The control only accepts 1 to 1000, so a stored value outside that range makes this
            // assignment throw.
            numericUpDownDays.Value = AutomatorSettings.AttachmentDateRange;
            checkBoxCompositeAttachments.Checked = AutomatorSettings.ComposeAttachedExams;
            checkBoxUsePreviewsInComposites.Checked = AutomatorSettings.UsePreviewsInComposedExams;
        }
        #endregion

        #region Event handlers

        private void buttonShowLogs_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(IniSettingsUtility.UserAppDataPath);
            }
            catch(Exception)
            {
                MessageBox.Show("An error occurred showing the path: " + IniSettingsUtility.UserAppDataPath,
                    Properties.Resources.StringError, this);
            }
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // This takes effect immediately and stays in place even if the dialog is then
            // cancelled.
            AutomatorSettings.AttachmentPickerBounds = System.Drawing.Rectangle.Empty;
            AttachmentProvider.StorePickerBounds = false;
            MessageBox.Show(Properties.Resources.StringBoundsCleared, Properties.Resources.StringInformation, this);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            AutomatorSettings.DefaultFilterCategory = comboBoxFilterCategory.SelectedIndex;
            // An index of 0 yields the empty string.
            AutomatorSettings.DefaultFilterConnector = _filterConnectors[comboBoxFilterConnector.SelectedIndex];

            AutomatorSettings.AllowSampleConnector = checkBoxAllowSampleConnector.Checked;
            AutomatorSettings.AttachmentDateRange = (int)numericUpDownDays.Value;
            AutomatorSettings.ComposeAttachedExams = checkBoxCompositeAttachments.Checked;
            AutomatorSettings.UsePreviewsInComposedExams = checkBoxUsePreviewsInComposites.Checked;

            // Setting DialogResult closes the modal dialog with an OK result.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion
    }
}

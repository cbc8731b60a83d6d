/*
 * Binds the Kavo port and the three view flags from ConnectorSettings to the designer's controls
 * and writes them back only when the hosting form closes with DialogResult.OK.
 */
using Automator.Connector;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Automator.DEXISConnector
{
    public partial class SettingsControl : UserControl
    {
        public SettingsControl()
        {
            this.InitializeComponent();

            int kavoPort;

            // A port that does not parse leaves the designer's initial value of 1024 in place.
            if(int.TryParse(ConnectorSettings.KavoPort, out kavoPort))
            {
                this.numericUpDownKavoPort.Value = kavoPort;
            }

            this.checkBoxUseDexView.Checked = ConnectorSettings.UseDexView;
            this.checkBoxUseFiveAnteriorPositioning.Checked = ConnectorSettings.UseFiveAnteriorPositioning;
            this.checkBoxUseFlippedView.Checked = ConnectorSettings.UseFlippedViewPositioning;
        }

        private void SettingsControl_Load(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                // Subscribed at Load rather than in the constructor because ParentForm is only set
                // once the control sits inside a form.
                this.ParentForm.FormClosing += ParentForm_FormClosing;
            }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing with any other result discards the edits, so the settings keep their
            // previous values.
            if (this.ParentForm == null || this.ParentForm.DialogResult != DialogResult.OK)
            {
                return;
            }

            ConnectorSettings.KavoPort = ((int)this.numericUpDownKavoPort.Value).ToString(CultureInfo.InvariantCulture);
            ConnectorSettings.UseDexView = this.checkBoxUseDexView.Checked;
            ConnectorSettings.UseFiveAnteriorPositioning = this.checkBoxUseFiveAnteriorPositioning.Checked;
            ConnectorSettings.UseFlippedViewPositioning = this.checkBoxUseFlippedView.Checked;
        }
    }
}

/*
 * Lets the user choose the printer used for charts and keeps the choice in the app settings under
 * CHART/Printer. The constructor reads the stored name, fills the list with the installed printers
 * after a fixed "<Default Printer>" entry, and selects the one that matches. OK writes the
 * selected name back, or an empty string when the default entry is chosen.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.Print
{
    public class PrinterSetup : Form
    {
        private Infragistics.Win.Misc.UltraButton buttonOK;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private ListBox listBoxPrinters;
        private Infragistics.Win.Misc.UltraButton buttonProperties;
        private Label label1;
        /// <summary>
        /// Printer name read from and written back to the CHART/Printer setting; an empty string
        /// stands for the default printer entry.
        /// </summary>
        private String m_chartPrinterName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PrinterSetup()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Stays 0, which is the "<Default Printer>" entry, when no installed printer matches
            // the stored name.
            int nPrinter = 0;

            m_chartPrinterName = RegFuncs.GetAppSettingsString("CHART", "Printer", "");
            // Only the text before the first comma is kept as the name, so a stored
            // "Office,driver,port" becomes "Office". A comma at position 0 leaves the value
            // unchanged.
            int nIndex = m_chartPrinterName.IndexOf(',');
            if (nIndex > 0)
            {
                m_chartPrinterName = m_chartPrinterName.Substring(0, nIndex);
            }

            //
            // Get a list of all the installed printers.
            //
            try
            {
                string sPrinter;
                for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
                {
                    sPrinter = PrinterSettings.InstalledPrinters[i];
                    listBoxPrinters.Items.Add(sPrinter);

                    if (sPrinter == m_chartPrinterName)
                    {
                        nPrinter = i + 1;       // Add one to account for the "<Default Printer>" entry...
                    }
                }
            }
            catch(Exception e)
            {
                // A failure while listing printers is shown but not rethrown, so the list keeps
                // only the entries added before the failure.
                MessageBox.Show(e.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (nPrinter < listBoxPrinters.Items.Count)
            {
                listBoxPrinters.SetSelected(nPrinter, true);
                listBoxPrinters.SelectedItem = listBoxPrinters.Items[nPrinter];
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.listBoxPrinters = new System.Windows.Forms.ListBox();
            this.buttonProperties = new Infragistics.Win.Misc.UltraButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(280, 104);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(280, 136);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // listBoxPrinters
            // 
            this.listBoxPrinters.Items.AddRange(new object[] {
            "<Default Printer>"});
            this.listBoxPrinters.Location = new System.Drawing.Point(8, 24);
            this.listBoxPrinters.Name = "listBoxPrinters";
            this.listBoxPrinters.Size = new System.Drawing.Size(264, 134);
            this.listBoxPrinters.TabIndex = 1;
            this.listBoxPrinters.DoubleClick += new System.EventHandler(this.listBoxPrinters_DoubleClick);
            // 
            // buttonProperties
            // 
            this.buttonProperties.Enabled = false;
            this.buttonProperties.Location = new System.Drawing.Point(280, 32);
            this.buttonProperties.Name = "buttonProperties";
            this.buttonProperties.TabIndex = 2;
            this.buttonProperties.Text = "P&roperties";
            this.buttonProperties.Visible = false;
            this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Printer:";
            // 
            // PrinterSetup
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 167);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonProperties);
            this.Controls.Add(this.listBoxPrinters);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Printer Setup";
            this.ResumeLayout(false);

        }
        #endregion

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Index 0 is the default entry and -1 means nothing is selected; both cases store an
            // empty string.
            if (listBoxPrinters.SelectedIndex > 0)
            {
                m_chartPrinterName = listBoxPrinters.SelectedItem.ToString();
            }
            else
            {
                m_chartPrinterName = string.Empty;
            }
            
            RegFuncs.WriteAppSettings("CHART", "Printer", m_chartPrinterName);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Shows a print dialog over a new PrinterSettings, which starts on the system default
        /// printer.
        /// </summary>
        private void buttonProperties_Click(object sender, EventArgs e)
        {
            PrinterSettings p;

            p = new PrinterSettings();
            PrintDialog pd = new PrintDialog();
            pd.PrinterSettings = p;
            pd.ShowDialog();
        }

        private void listBoxPrinters_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a printer confirms it in the same way as the OK button.
            this.buttonOK_Click(sender, e);
        }
    }
}

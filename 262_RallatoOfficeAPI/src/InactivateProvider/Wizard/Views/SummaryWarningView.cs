/*
 * Shows a wizard summary page with a warning text above a fixed backup notice. Callers set
 * WarningText. The setter stores the text in the status rich-text label and then runs FormatText,
 * which turns each line that begins with a bullet character into a real rich-text bulleted
 * paragraph. The footer notice is set once in the constructor, after the designer code, replacing
 * the designer's placeholder text.
 */
#region Resources

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.MVPCore;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Controls.Core.Text;
using Rallato.Office.API.Properties;
using Control = System.Windows.Forms.Control;

#endregion Resources

namespace Rallato.Office.API.InactivateProvider.Wizard.Views
{
    public class SummaryWarningView : WizardPageUserControl, ISummaryWarningView, IWizardPageView
    {
        #region Instance Methods

        public SummaryWarningView()
        {
            InitializeComponent();

            // This replaces the designer placeholder. Selecting all before setting the indent
            // makes the right indent of 5 apply to the whole notice.
            _footerTextControl.Text = Resources.InactivateProviderBackupDatabaseShortNotificationText;
            _footerTextControl.SelectAll();
            _footerTextControl.SelectionRightIndent = 5;
        }

        #endregion Instance Methods

        #region Instance Properties

        public string WarningText
        {
            // This returns the formatted text, with bullet characters already stripped, so it can
            // differ from the value that was set.
            get => _providerStatusLabel.Text;
            set
            {
                _providerStatusLabel.Text = value;
                FormatText();
            }
        }

        #endregion Instance Properties

        #region Instance Variables
        /// <summary>
        /// This is true only while FormatText runs, so a nested call made during formatting returns
        /// at once.
        /// </summary>
        private bool _isFormatting;
        private IContainer components;

        #endregion Instance Variables

        #region Window / Form Designer Variables / Methods

        void FormatText()
        {
            if (_isFormatting) return;
            try
            {
                _isFormatting = true;
                const string patternToSearch = "•";
                // Matching lines are captured before stripping, with the bullet still in place.
                // For example, "Intro\n•A\n•B" gives ["•A", "•B"].
                List<string> lines = _providerStatusLabel.Lines.Where(l => l.StartsWith(patternToSearch)).ToList();
                // This removes every bullet character anywhere in the text, not only at line
                // starts, so the example becomes "Intro\nA\nB".
                _providerStatusLabel.Text = _providerStatusLabel.Text.Replace(patternToSearch, "");
                foreach (string line in lines)
                {
                    string tLine = line.Replace(patternToSearch, "");
                    // This finds the first case-insensitive occurrence of the stripped line. In
                    // the example, "A" is found at index 6.
                    int index = _providerStatusLabel.Text.IndexOf(tLine, StringComparison.OrdinalIgnoreCase);

                    if (index < 0) continue;

                    _providerStatusLabel.Select(index, tLine.Length);
                    // SelectionBullet applies to every paragraph the selection touches. Collapsing
                    // the selection afterwards leaves nothing highlighted.
                    _providerStatusLabel.SelectionBullet = true;
                    _providerStatusLabel.SelectionLength = 0;
                }
            }
            finally
            {
                // The flag is reset in finally, so an exception does not leave later calls
                // skipped.
                _isFormatting = false;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _footerTextControl = new RichTextLabel();
            _mainTableLayoutPanel = new TableLayoutPanel();
            _providerStatusLabel = new RichTextLabel();
            _mainTableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _footerTextControl
            // 
            _footerTextControl.BackColor = Color.FromArgb(255, 255, 153);
            _footerTextControl.BorderColor = Color.FromArgb(255, 255, 153);
            _footerTextControl.BorderStyle = BorderStyle.None;
            _footerTextControl.Cursor = Cursors.Default;
            _footerTextControl.Dock = DockStyle.Bottom;
            _footerTextControl.DrawCustomBorder = true;
            _footerTextControl.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            _footerTextControl.HighlightColor = SystemColors.WindowText;
            _footerTextControl.HighlightStyle = FontStyle.Underline;
            _footerTextControl.LineSpacing = 200;
            _footerTextControl.Location = new Point(0, 400);
            _footerTextControl.Margin = new Padding(0);
            _footerTextControl.Name = "_footerTextControl";
            _footerTextControl.ReadOnly = true;
            _footerTextControl.ScrollBars = RichTextBoxScrollBars.None;
            _footerTextControl.Size = new Size(716, 13);
            _footerTextControl.TabIndex = 8;
            _footerTextControl.TabStop = false;
            _footerTextControl.Text = "Resources.InactivateProviderAboutPnoneNumberNoteText";
            _footerTextControl.TextMargin = new Margins(5, 0, 5, 0);
            _footerTextControl.UseParentBackground = false;
            _footerTextControl.UseTransparentBackground = false;
            // 
            // _mainTableLayoutPanel
            // 
            _mainTableLayoutPanel.ColumnCount = 1;
            _mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _mainTableLayoutPanel.Controls.Add(_footerTextControl, 0, 2);
            _mainTableLayoutPanel.Controls.Add(_providerStatusLabel, 0, 0);
            _mainTableLayoutPanel.Dock = DockStyle.Fill;
            _mainTableLayoutPanel.Location = new Point(0, 0);
            _mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
            _mainTableLayoutPanel.RowCount = 3;
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _mainTableLayoutPanel.RowStyles.Add(new RowStyle());
            _mainTableLayoutPanel.Size = new Size(716, 413);
            _mainTableLayoutPanel.TabIndex = 9;
            // 
            // _providerStatusLabel
            // 
            _providerStatusLabel.BackColor = SystemColors.Control;
            _providerStatusLabel.BorderColor = SystemColors.ActiveBorder;
            _providerStatusLabel.BorderStyle = BorderStyle.None;
            _providerStatusLabel.BulletIndent = 13;
            _providerStatusLabel.Cursor = Cursors.Default;
            _providerStatusLabel.Dock = DockStyle.Fill;
            _providerStatusLabel.HighlightColor = SystemColors.WindowText;
            _providerStatusLabel.Location = new Point(3, 3);
            _providerStatusLabel.Name = "_providerStatusLabel";
            _providerStatusLabel.ReadOnly = true;
            _providerStatusLabel.ScrollBars = RichTextBoxScrollBars.None;
            _providerStatusLabel.Size = new Size(710, 15);
            _providerStatusLabel.TabIndex = 9;
            _providerStatusLabel.TabStop = false;
            _providerStatusLabel.Text = "<Resources.InactivateProviderTheOnlyPrimaryProviderText>";
            _providerStatusLabel.TextMargin = new Margins(0, 0, 0, 0);
            _providerStatusLabel.UseTransparentBackground = false;
            // 
            // SummaryWarningView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_mainTableLayoutPanel);
            MinimumSize = new Size(350, 150);
            Name = "SummaryWarningView";
            Size = new Size(716, 413);
            _mainTableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Designer generated code
        private RichTextLabel _footerTextControl;
        private TableLayoutPanel _mainTableLayoutPanel;
        private RichTextLabel _providerStatusLabel;

        #endregion Window / Form Designer Variables / Methods

        /// <summary>
        /// These forward to the base class events so subscribers through IWizardPageView get the
        /// base class's notifications.
        /// </summary>
        event ViewEventHandler IWizardPageView.NavigatedFrom
        {
            add => base.NavigatedFrom += value;
            remove => base.NavigatedFrom -= value;
        }

        event ViewEventHandler IWizardPageView.NavigatedTo
        {
            add => base.NavigatedTo += value;
            remove => base.NavigatedTo -= value;
        }
    }
}

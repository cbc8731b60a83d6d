using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire.QForms.TabControls
{
    /// <summary>
    /// The base of the Update Patient Information tabs: a header panel (the questionnaire's side on the
    /// left, the Family File's on the right, each with a sub-header), the tab's grids laid out by the tab
    /// below it, and the Undo, Skip and Update buttons at the bottom. Undo and Update raise their events
    /// after the tab's own work (the tabs call the base last); Skip leaves the tab's answers unapplied.
    /// UnsavedChanges tells the host whether the tab holds edits not yet written.
    /// </summary>
    public class UpdatePatientInfoTabBase : UserControl, INotifyPropertyChanged
    {
        protected Panel HeaderPanel;
        protected Label label1;
        protected Label label2;
        protected Label label3;
        protected Label label4;
        protected Button undoButton;
        protected Button skipButton;
        protected Button updateButton;
        private bool _unsavedChanges;

        public event EventHandler UndoButtonEvent;
        public event EventHandler UpdateButtonEvent;
        public event EventHandler SkipButtonEvent;
        public event PropertyChangedEventHandler PropertyChanged;

        public UpdatePatientInfoTabBase()
        {
            // The tabs lay their grids out at fixed places below the header (panel1 at 3,49, 743x547),
            // so the header and the buttons are placed the same way, as direct children of the tab.
            AutoScroll = true;
            Size = new Size(750, 640);
            HeaderPanel = new Panel { Location = new Point(0, 0), Size = new Size(750, 46) };
            label1 = new Label { Text = "Questionnaire", AutoSize = true, Location = new Point(8, 2), Font = new Font(Font, FontStyle.Bold) };
            label2 = new Label { AutoSize = true, Location = new Point(8, 22) };
            label3 = new Label { Text = "Family File", AutoSize = true, Location = new Point(380, 2), Font = new Font(Font, FontStyle.Bold) };
            label4 = new Label { AutoSize = true, Location = new Point(380, 22) };
            HeaderPanel.Controls.AddRange(new Control[] { label1, label2, label3, label4 });
            undoButton = new Button { Text = "Undo", Location = new Point(470, 604), Size = new Size(86, 26) };
            skipButton = new Button { Text = "Skip", Location = new Point(562, 604), Size = new Size(86, 26) };
            updateButton = new Button { Text = "Update", Location = new Point(654, 604), Size = new Size(86, 26) };
            Controls.AddRange(new Control[] { HeaderPanel, undoButton, skipButton, updateButton });
            undoButton.Click += (s, e) => undoButton_Click(s, e);
            updateButton.Click += (s, e) => updateButton_Click(s, e);
            skipButton.Click += (s, e) => skipButton_Click(s, e);
        }

        public string LabelLeftSubHeader
        {
            get { return label2.Text; }
            set { label2.Text = value; }
        }

        public string LabelRightSubHeader
        {
            get { return label4.Text; }
            set { label4.Text = value; }
        }

        /// <summary>Whether the tab holds edits not yet written to the Family File; a change is announced through PropertyChanged.</summary>
        public bool UnsavedChanges
        {
            get { return _unsavedChanges; }
            set
            {
                if (_unsavedChanges == value)
                    return;
                _unsavedChanges = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(UnsavedChanges)));
            }
        }

        public virtual bool UpdateButtonEnabled
        {
            get { return updateButton.Enabled; }
            set { updateButton.Enabled = value; }
        }

        public bool UndoButtonEnabled
        {
            get { return undoButton.Enabled; }
            set { undoButton.Enabled = value; }
        }

        /// <summary>Skip is offered only while the tab has no unsaved edits.</summary>
        protected void skipButtonEnabledToggle(bool unsavedChanges)
        {
            skipButton.Enabled = !unsavedChanges;
        }

        /// <summary>Loads the tab's grids from the binding sources the host reads from the question (questionnaire side first).</summary>
        /// <summary>The subscriber grid of an insurance tab (null on the other tabs).</summary>
        public virtual UpdatePatientInfoControlSubscriber UpdatePatientInfoControlSubscriber
        {
            get { return null; }
            set { }
        }

        public virtual void LoadDataGridView(params BindingSource[] bindingSource)
        {
        }

        public virtual void ClearDataGridView()
        {
        }

        public virtual void RefreshDataGridViews()
        {
        }

        public virtual void MarkChangesYellow()
        {
        }

        public virtual void OnlyShowDifferences(bool onlyShowDifferences)
        {
        }

        public virtual void EnableFamFileGrid(bool shouldEnable)
        {
        }

        public virtual void undoButton_Click(object sender, EventArgs e)
        {
            UnsavedChanges = false;
            skipButtonEnabledToggle(false);
            UndoButtonEvent?.Invoke(this, e);
        }

        public virtual void updateButton_Click(object sender, EventArgs e)
        {
            UnsavedChanges = false;
            skipButtonEnabledToggle(false);
            UpdateButtonEvent?.Invoke(this, e);
        }

        public virtual void skipButton_Click(object sender, EventArgs e)
        {
            SkipButtonEvent?.Invoke(this, e);
        }
    }
}

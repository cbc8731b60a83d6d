using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.RTask.Engine.Forms
{
    /// <summary>
    /// Asks what to do with a scheduled task that was double-clicked: run it now, edit it or
    /// delete it. The caller acts on the choice once the dialog returns OK.
    /// </summary>
    public class QueueRunEditForm : Form
    {
        private RadioButton radioRunTaskNow;
        private RadioButton radioEditTask;
        private RadioButton radioDeleteTask;
        private Button btnOK;
        private Button btnCancel;

        public QueueRunEditForm()
        {
            InitializeComponent();
            radioRunTaskNow.Checked = true;
        }

        private void InitializeComponent()
        {
            radioRunTaskNow = new RadioButton { AutoSize = true, Location = new Point(13, 13), Name = "radioRunTaskNow", TabIndex = 0, TabStop = true, Text = "&Run Task Now" };
            radioEditTask = new RadioButton { AutoSize = true, Location = new Point(13, 37), Name = "radioEditTask", TabIndex = 1, Text = "&Edit Task" };
            radioDeleteTask = new RadioButton { AutoSize = true, Location = new Point(13, 61), Name = "radioDeleteTask", TabIndex = 2, Text = "&Delete Task" };
            btnOK = new Button { Location = new Point(129, 87), Name = "btnOK", Size = new Size(75, 23), TabIndex = 3, Text = "OK" };
            btnCancel = new Button { Location = new Point(210, 87), Name = "btnCancel", Size = new Size(75, 23), TabIndex = 4, Text = "Cancel" };
            btnOK.Click += OK_Clicked;
            btnCancel.Click += Cancel_Clicked;

            SuspendLayout();
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(297, 118);
            ControlBox = false;
            Controls.AddRange(new Control[] { radioRunTaskNow, radioEditTask, radioDeleteTask, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "QueueRunEditForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Task";
            ResumeLayout(false);
            PerformLayout();
        }

        private void OK_Clicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void Cancel_Clicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        public bool RunTaskNow
        {
            get { return radioRunTaskNow.Checked; }
        }

        public bool EditTask
        {
            get { return radioEditTask.Checked; }
        }

        public bool DeleteTask
        {
            get { return radioDeleteTask.Checked; }
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace FeeSchedule
{
    /// <summary>
    /// The automatic fee change options for one fee schedule: add, subtract or change by a
    /// percentage, rounded to a step, with a minimum change, for the procedure codes in a range.
    /// OK writes them to Settings.
    /// </summary>
    public class AutoFeeScheduleChangesForm : Form
    {
        private readonly Label labelSchedule = new Label { Name = "labelSchedule", AutoSize = true, Location = new Point(12, 12) };
        private readonly ComboBox comboTransformation = new ComboBox { Name = "comboTransformation", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, 40), Width = 160 };
        private readonly NumericUpDown numericValue = new NumericUpDown { Name = "numericValue", DecimalPlaces = 2, Maximum = 100000, Location = new Point(140, 70), Width = 100 };
        private readonly ComboBox comboRoundTo = new ComboBox { Name = "comboRoundTo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, 100), Width = 100 };
        private readonly NumericUpDown numericMinimum = new NumericUpDown { Name = "numericMinimum", DecimalPlaces = 2, Maximum = 100000, Location = new Point(140, 130), Width = 100 };
        private readonly TextBox textFrom = new TextBox { Name = "textFrom", Location = new Point(140, 160), Width = 80 };
        private readonly TextBox textTo = new TextBox { Name = "textTo", Location = new Point(260, 160), Width = 80 };
        private readonly Rallato.Controls.Selection.SelectFeeScheduleDropMenu dropSchedule = new Rallato.Controls.Selection.SelectFeeScheduleDropMenu { Name = "dropSchedule", Location = new Point(140, 8), Width = 200, Visible = false };
        private AutoFeeChangeSettings settings;
        private AutoFeeScheduleViewModel viewModel;

        public AutoFeeScheduleChangesForm()
        {
            Text = "Automatic Fee Changes";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 230);
            comboTransformation.Items.AddRange(new object[] { AutoFeeTransformation.None, AutoFeeTransformation.Add, AutoFeeTransformation.Subtract, AutoFeeTransformation.IncPercentage, AutoFeeTransformation.DecPercentage });
            comboRoundTo.Items.AddRange(new object[] { ScheduleRoundToEnum.Penny, ScheduleRoundToEnum.Dime, ScheduleRoundToEnum.Dollar });
            AddLabel("Change:", 43);
            AddLabel("Amount or percent:", 73);
            AddLabel("Round to:", 103);
            AddLabel("Minimum change:", 133);
            AddLabel("Codes from:", 163);
            Controls.Add(new Label { Text = "to", AutoSize = true, Location = new Point(232, 163) });
            var buttonOk = new Button { Name = "buttonOk", Text = "OK", Location = new Point(192, 196) };
            var buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", Location = new Point(274, 196), DialogResult = DialogResult.Cancel };
            buttonOk.Click += (sender, e) =>
            {
                if (dropSchedule.Visible)
                {
                    if (dropSchedule.SelectedScheduleID == 0)
                    {
                        MessageBox.Show(this, "Select one fee schedule.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    viewModel = new AutoFeeScheduleViewModel(dropSchedule.SelectedScheduleID);
                }
                ApplySettings();
                DialogResult = DialogResult.OK;
            };
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { labelSchedule, dropSchedule, comboTransformation, numericValue, comboRoundTo, numericMinimum, textFrom, textTo, buttonOk, buttonCancel });
        }

        public AutoFeeChangeSettings Settings
        {
            get { return settings; }
            set
            {
                settings = value;
                comboTransformation.SelectedItem = settings.Transformation;
                numericValue.Value = settings.TransformValue;
                comboRoundTo.SelectedItem = settings.RoundTo;
                numericMinimum.Value = settings.MinimumValue;
                textFrom.Text = settings.FromProcADA;
                textTo.Text = settings.ToProcADA;
            }
        }

        public AutoFeeScheduleViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                labelSchedule.Text = "Fee schedule: " + viewModel.ID + ". " + viewModel.Name;
            }
        }

        /// <summary>
        /// The native core's fee schedule setup (278's FeeScheduleDlgWrap): the schedule is picked in the form,
        /// and OK shows the changes to save, as the maintenance dialog's Automatic Changes does. The calling
        /// window is disabled while the form is up.
        /// </summary>
        public static void Launch(IntPtr hWnd)
        {
            Rallato.Common.WinInvoke.User32.EnableWindow(hWnd, false);
            ThreadHelper.RunInSTAThread(
                delegate
                {
                    try
                    {
                        using (var form = new AutoFeeScheduleChangesForm())
                        {
                            form.Settings = new AutoFeeChangeSettings();
                            form.labelSchedule.Text = "Fee schedule:";
                            form.dropSchedule.ViewModel = new Rallato.PORep.ViewModels.FeeScheduleListViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao());
                            form.dropSchedule.Visible = true;
                            form.StartPosition = FormStartPosition.CenterParent;
                            var window = new NativeWindow();
                            window.AssignHandle(hWnd);
                            if (form.ShowDialog(window) == DialogResult.OK)
                            {
                                FeeScheduleBL.ShowFeeScheduleChanges(form.ViewModel.ID, form.ViewModel.ID, form.Settings, FeeScheduleChangeResultsFormStyles.AutoChanges);
                            }
                        }
                    }
                    finally
                    {
                        Rallato.Common.WinInvoke.User32.EnableWindow(hWnd, true);
                    }
                });
        }

        private void AddLabel(string text, int y)
        {
            Controls.Add(new Label { Text = text, AutoSize = true, Location = new Point(12, y) });
        }

        private void ApplySettings()
        {
            settings.Transformation = (AutoFeeTransformation)comboTransformation.SelectedItem;
            settings.TransformValue = numericValue.Value;
            settings.RoundTo = (ScheduleRoundToEnum)comboRoundTo.SelectedItem;
            settings.MinimumValue = numericMinimum.Value;
            settings.FromProcADA = textFrom.Text.Trim();
            settings.ToProcADA = textTo.Text.Trim();
        }
    }
}

using System;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.PORep.QuickLabel;
using Rallato.Shared.Nondb;
using Xunit;

namespace QuickLabelsDll.Tests
{
    /// <summary>The Quick Labels form over the practice database stand-in (db/setup.sh must have run; needs a display).</summary>
    public class QuickLabelsTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, Private).GetValue(form);

        private static void Call(object form, string name, params object[] args) => form.GetType().GetMethod(name, Private).Invoke(form, args);

        private static MainForm LoadedForm(int patientId)
        {
            MainForm form = new MainForm { PatientId = patientId };
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void PatientLabelsListTheLabelsThatApplyAndPrintTheMergedFields()
        {
            using (var patient = new LabelPatient(@"{\rtf1\ansi <<FName>> <<LName>>\par <<PIns_Name>>\par <<RefTo_Title>> <<RefTo_Name>>\par}"))
            using (MainForm form = LoadedForm(patient.Id))
            {
                ListView list = Field<ListView>(form, "listView1");
                string[] names = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                Assert.Contains("* Primary Dental Insurance Label", names);
                Assert.DoesNotContain("* Secondary Dental Insurance Label", names);
                Assert.DoesNotContain("* Selected Appt Reminder Label", names);

                foreach (ListViewItem item in list.Items)
                    item.Selected = item.Text == "  " + patient.LabelName;
                Call(form, "PrintButton_Click", form, EventArgs.Empty);

                string printed = Field<RichTextBox>(form, "HiddenRTF").Text;
                Assert.Contains("Quinn Labelton", printed);
                Assert.Contains("Tooth Mutual", printed);
                Assert.Contains("Dr. Target", printed);
            }
        }

        [Fact]
        public void DoubleClickingTheCopiesCellOpensItsEditorOverThatCell()
        {
            using (var patient = new LabelPatient(@"{\rtf1\ansi <<LName>>\par}"))
            using (MainForm form = LoadedForm(patient.Id))
            {
                ListViewEditCtl list = Field<ListViewEditCtl>(form, "listView1");
                int x = list.Columns[0].Width + list.Columns[1].Width / 2;
                list.ListViewEditCtlMouseUp(list, new MouseEventArgs(MouseButtons.Left, 1, x, list.Items[0].Bounds.Y + 2, 0));
                list.ListViewEditCtlDoubleClick(list, EventArgs.Empty);

                TextBox editor = Field<TextBox>(list, "_editBox");
                Assert.Equal(list.Columns[0].Width, editor.Left);
                Assert.Equal(list.Columns[1].Width, editor.Width);
            }
        }

        [Fact]
        public void NewLabelIsSavedInTheListOrderAndItsNameCannotBeTakenAgain()
        {
            string name = "QL new " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string order = RegFuncs.GetAppSettingsString("Report", "SortOrder", "");
            try
            {
                using (var form = new NewEditQuickLabelForm { NewEditMode = NewEditQuickLabelForm.ENewEditMode.New })
                {
                    Field<TextBox>(form, "LabelNameTextBox").Text = name;
                    Field<RichTextBox>(form, "LabelTextRichTextBox").Text = "<<FName>> <<LName>>";
                    Call(form, "OKButton_Click", form, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }

                QuickLabelRecord saved = EntityCollection<QuickLabelRecord>.LoadAll().Single(r => r.LabelName == name);
                Assert.False(saved.IsDefault);
                Assert.Contains("<<FName>>", saved.LabelText);
                Assert.EndsWith(saved.Key + ",", RegFuncs.GetAppSettingsString("Report", "SortOrder", ""));

                using (var second = new NewEditQuickLabelForm())
                {
                    Assert.False(second.UniqueLabelName(name.ToUpperInvariant()));
                }
            }
            finally
            {
                LabelPatient.Sql("DELETE FROM admin.quicklabel WHERE labelname = ?", name);
                RegFuncs.WriteAppSettings("Report", "SortOrder", order);
            }
        }

        [Fact]
        public void PrinterSetupOffsetsAreTheMarginsOfThePrintedLabel()
        {
            string[] keys = { "QuickLabelPrinter", "QuickLabelTopOffset", "QuickLabelLeftOffset", "FirstPrinter" };
            string[] before = keys.Select(k => RegFuncs.GetAppSettingsString("Report", k, "")).ToArray();
            try
            {
                using (var setup = new PrinterSetupForm())
                {
                    Call(setup, "PrinterSetupForm_Load", setup, EventArgs.Empty);
                    Field<ComboBox>(setup, "PrinterComboBox").SelectedIndex = 0;
                    Field<NumericUpDown>(setup, "TopOffset").Value = 25;
                    Field<NumericUpDown>(setup, "LeftOffset").Value = 40;
                    Call(setup, "OKButton_Click", setup, EventArgs.Empty);
                }
                RegFuncs.WriteAppSettings("Report", "FirstPrinter", "1");

                using (var patient = new LabelPatient(@"{\rtf1\ansi <<LName>>\par}"))
                using (MainForm form = LoadedForm(patient.Id))
                {
                    foreach (ListViewItem item in Field<ListView>(form, "listView1").Items)
                        item.Selected = item.Text == "  " + patient.LabelName;
                    Call(form, "PrintButton_Click", form, EventArgs.Empty);

                    PrintDocument document = Field<PrintDocument>(form, "printDocument1");
                    Assert.Equal(25, document.DefaultPageSettings.Margins.Top);
                    Assert.Equal(40, document.DefaultPageSettings.Margins.Left);
                    Assert.Equal(new PrinterSettings().PrinterName, document.PrinterSettings.PrinterName);
                }
            }
            finally
            {
                for (int i = 0; i < keys.Length; i++)
                    RegFuncs.WriteAppSettings("Report", keys[i], before[i]);
            }
        }
    }
}

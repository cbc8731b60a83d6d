using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire;
using Rallato.Questionnaire.Conversions;

namespace QuestionnaireUtility
{
    /// <summary>
    /// The utility's window: lists the practice's questionnaire forms, exports the checked ones to a file (a
    /// QuestFormInfo header line, then one QuestionnaireFormData line a form, each as JSON, the form itself as its
    /// questionnaire XML) and imports such a file as new forms.
    /// </summary>
    public class QUtilityForm : Form
    {
        /// <summary>The export file format's version; an import takes only files of this version.</summary>
        public const string FileVersion = "1";

        private readonly ListView formList = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, Name = "formList" };

        public QUtilityForm()
        {
            Text = "Pelnero Questionnaire Form Utility";
            ClientSize = new System.Drawing.Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;
            formList.Columns.Add("Form", 260);
            formList.Columns.Add("Date", 100);
            formList.Columns.Add("Type", 100);
            formList.Columns.Add("Category", 100);
            formList.Columns.Add("Active", 60);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button close = new Button { Text = "Close", Name = "closeButton" };
            Button import = new Button { Text = "Import...", Name = "importButton" };
            Button export = new Button { Text = "Export...", Name = "exportButton" };
            close.Click += (s, e) => Close();
            import.Click += ImportClick;
            export.Click += ExportClick;
            buttons.Controls.AddRange(new Control[] { close, import, export });
            Controls.Add(formList);
            Controls.Add(buttons);
            LoadForms();
        }

        public void LoadForms()
        {
            formList.Items.Clear();
            using (Connection con = Manager.GetNewConnection())
            {
                foreach (QFormRecord record in EntityCollection<QFormRecord>.LoadAll(con).OrderBy(r => r.FormName))
                {
                    QuestionnaireFormData data = Describe(record);
                    ListViewItem item = new ListViewItem(new[] { data.name, data.date.ToShortDateString(), data.type, data.category, data.active });
                    item.Tag = record.FormUniqueId;
                    formList.Items.Add(item);
                }
            }
        }

        private void ExportClick(object sender, EventArgs e)
        {
            List<int> ids = formList.CheckedItems.Cast<ListViewItem>().Select(i => (int)i.Tag).ToList();
            if (ids.Count == 0)
            {
                MessageBox.Show("Check the forms to export first.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Questionnaire forms (*.qfe)|*.qfe", DefaultExt = "qfe" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Export(ids, dialog.FileName);
                    MessageBox.Show(ids.Count + " form(s) exported.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void ImportClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Questionnaire forms (*.qfe)|*.qfe" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        int count = Import(dialog.FileName);
                        MessageBox.Show(count + " form(s) imported.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        LoadForms();
                    }
                    catch (InvalidDataException ex)
                    {
                        MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>Writes the header and the given forms to the file.</summary>
        public static void Export(IEnumerable<int> formUniqueIds, string path)
        {
            JavaScriptSerializer json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine(json.Serialize(new QuestFormInfo
                {
                    version = FileVersion,
                    exportDate = DateTime.Now,
                    productName = Application.ProductName,
                    productVersion = Application.ProductVersion
                }));
                using (Connection con = Manager.GetNewConnection())
                {
                    foreach (int id in formUniqueIds)
                    {
                        Questionnaire questionnaire = new Questionnaire(id, con);
                        QuestionnaireFormData data = Describe(new QFormRecord(id, con));
                        data.formData = new QuestionnaireToXml().BuildXml(questionnaire);
                        writer.WriteLine(json.Serialize(data));
                    }
                }
            }
        }

        /// <summary>Adds every form of the file as a new form; returns how many. A file of another version is refused.</summary>
        public static int Import(string path)
        {
            JavaScriptSerializer json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            string[] lines = File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToArray();
            QuestFormInfo info = null;
            try
            {
                info = lines.Length == 0 ? null : json.Deserialize<QuestFormInfo>(lines[0]);
            }
            catch (ArgumentException)
            {
            }
            if (info == null || info.version != FileVersion)
            {
                throw new InvalidDataException("The file is not a questionnaire form export of version " + FileVersion + ".");
            }
            int count = 0;
            foreach (string line in lines.Skip(1))
            {
                QuestionnaireFormData data = json.Deserialize<QuestionnaireFormData>(line);
                Questionnaire questionnaire = XmlToQuestionnaire.GetQuestionnaire(data.formData, true);
                questionnaire.Name = data.name;
                questionnaire.isActive = data.active == "Yes";
                if (questionnaire.Save())
                {
                    count++;
                }
            }
            return count;
        }

        private static QuestionnaireFormData Describe(QFormRecord record)
        {
            return new QuestionnaireFormData
            {
                name = record.FormName,
                date = record.VersionDate,
                type = record.RespondentTypeString,
                category = record.CategoryString,
                active = record.IsActive ? "Yes" : "No",
                formID = record.FormUniqueId
            };
        }
    }
}

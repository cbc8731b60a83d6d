// Stand-in for OpenDental's image picker: lists the patient's documents; OK returns the chosen one in SelectedDocNum.
using OpenDentBusiness;
using System;
using System.Windows.Forms;

namespace OpenDental
{
    public class FormImageSelect : Form
    {
        private readonly ListBox listDocs = new ListBox { Dock = DockStyle.Fill, FormattingEnabled = true };

        public long PatNum;
        public long SelectedDocNum;

        public FormImageSelect()
        {
            Text = "Select Image";
            var buttonOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
            buttonOK.Click += (s, e) =>
            {
                if (listDocs.SelectedItem is Document doc)
                {
                    SelectedDocNum = doc.DocNum;
                    DialogResult = DialogResult.OK;
                }
            };
            listDocs.Format += (s, e) => e.Value = ((Document)e.ListItem).FileName;
            listDocs.DoubleClick += (s, e) => buttonOK.PerformClick();
            Controls.Add(listDocs);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            listDocs.Items.AddRange(Documents.GetAllWithPat(PatNum));
            if (listDocs.Items.Count > 0)
                listDocs.SelectedIndex = 0;
        }
    }
}

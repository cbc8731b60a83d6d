using System;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Common;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
    public partial class ChangeDocumentTypeForm : Form
    { 
        private readonly DCDocumentCategory _cat;

        private ChangeDocumentTypeForm(DCDocumentCategory cat)
        {
            InitializeComponent();

            _cat = cat;
        }

        /// <summary>
        /// Updates the category only on OK; on Cancel it is left untouched. The dialog result is
        /// returned even when the save fails.
        /// </summary>
        public static DialogResult Launch(DCDocumentCategory cat)
        {
            ChangeDocumentTypeForm frm = new ChangeDocumentTypeForm(cat);
            DialogResult result = frm.ShowDialog();

            //store the old values in case we need to roll back
            byte oldDefId = cat.X12DefId;
            string oldName = cat.Name;

            //Update the object if the user hit the okay button
            if (result == DialogResult.OK)
            {
				// The combo is filled even when hidden; when the stored value matches no X12Id
				// nothing is selected and the old id is kept.
				cat.X12DefId = frm._x12CategoryCombo.SelectedValue != null ? (byte)frm._x12CategoryCombo.SelectedValue : oldDefId;
                cat.Name = frm._newCategoryTextBox.Text.Trim();

                //Attempt to save.. if there is a failure... then set back to old data
                if (cat.DbUpdate().Result != EDBResult.Success)
                {
                    MessageBox.Show("Unable to update the category.");
                    cat.X12DefId = oldDefId;
                    cat.Name = oldName;
                }
            }

            return result;
        }

        private void ChangeDocumentTypeForm_Load(object sender, EventArgs e)
        {
            this.Text = "Update \"" + _cat.Name + "\" Document Type";
            _newCategoryTextBox.Text = _cat.Name;
            // Limits typed input to 40 characters for the name.
            _newCategoryTextBox.MaxLength = 40;

            //only show the default claim attachment type if they are configured for our region, else hide it
            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
            {
                _defaultClaimTypeLabel.Visible = false;

                //narrow the window
                this.Width -= _x12CategoryCombo.Width;

                _x12CategoryCombo.Enabled = _x12CategoryCombo.Visible = false;
            }

            _x12CategoryCombo.DisplayMember = "Description";
            _x12CategoryCombo.ValueMember = "X12Id";

            _x12CategoryCombo.DataSource = Rallato.PORep.Claims.ElectronicAttachmentTypeRecord.LoadAll(false);
            _x12CategoryCombo.SelectedValue = _cat.X12DefId;

        }        
    }
}

/*
 * Dialog that lists payors and reports the user's pick back through its view model. Bind fills the
 * list from the view model, keeps SelectedPayor in step with the list selection, sorts by name and
 * ties the OK button's Enabled state to the view model's Valid property. Both buttons record a
 * DialogResult on the view model before closing the view.
 */
using System;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;
using Rallato.Controls.Welvavel;
using Brivino.Gui.Mvvm.WinForms;

namespace Rallato.AttachmentAPI.UI
{
    public partial class SelectPayorForm : BaseView<ISelectPayorViewModel>
    {
        #region Constructors

        public SelectPayorForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        protected override void Bind()
        {
            welvavelControl.AddObjects(ViewModel.PayorList);
            welvavelControl.SelectedIndexChanged += WelvavelControl_SelectedIndexChanged;
            welvavelControl.Sort(olvColumnPayorName);
            buttonOK.DataBindings.Add("Enabled", ViewModel, "Valid");
        }

        private void WelvavelControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ViewModel.SelectedPayor = welvavelControl.SelectedObject as Payor;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ViewModel.DialogResult = DialogResult.OK;
            CloseView();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ViewModel.DialogResult = DialogResult.Cancel;
            CloseView();
        }

        /// <summary>
        /// The designer starts cell editing on double-click, so cancelling the edit and pressing OK
        /// turns a double-click on a selected row into choose-and-close instead of editing the
        /// cell.
        /// </summary>
        private void welvavelControl_CellEditStarting(object sender, EventArgs e)
        {
            CellEditEventArgs args = e as CellEditEventArgs;
            if (args != null)
            {
                args.Cancel = true;
                if (ViewModel.SelectedPayor != null)
                {
                    buttonOK_Click(null, null);
                }
            }
        }
    }
}

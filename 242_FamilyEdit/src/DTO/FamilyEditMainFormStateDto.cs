/*
 * Bundles one screen state of the family-edit main form: the UserControl to show, the FormState
 * value, fore and back colors for four labels, the back button's visibility and enabling, the next
 * button's enabling and text, and whether to show the adjustment-types warning. It is a plain
 * property bag behind IFamilyEditMainFormStateDto with no logic, so every property returns exactly
 * what was last assigned to it.
 */
using Rallato.Common.Controls.Dialogs;
using FamilyEdit.Business;
using FamilyEdit.Controls;
using FamilyEdit.Interfaces;
using System.Drawing;
using System.Windows.Forms;

namespace FamilyEdit.DTO
{
    public class FamilyEditMainFormStateDto : IFamilyEditMainFormStateDto
    {
        /// <summary>
        /// Null until assigned; nothing in this class disposes or otherwise manages the control it
        /// holds.
        /// </summary>
        public UserControl Control { get; set; }
        public FamilyEditMainViewStates FormState { get; set; }
        /// <summary>
        /// The backing fields add no checks; an unset color stays Color.Empty, the default value of
        /// the struct.
        /// </summary>
        private Color _EditFamilyLbl_ForeColor;
        public Color EditFamilyLbl_ForeColor
        {
            get { return _EditFamilyLbl_ForeColor; }
            set { _EditFamilyLbl_ForeColor = value; }
        }
        private Color _EditFamilyLbl_BackColor;
        public Color EditFamilyLbl_BackColor
        {
            get { return _EditFamilyLbl_BackColor; }
            set { _EditFamilyLbl_BackColor = value; }
        }

        private Color _WarningsLbl_ForeColor;
        public Color WarningsLbl_ForeColor
        {
            get { return _WarningsLbl_ForeColor; }
            set { _WarningsLbl_ForeColor = value; }
        }
        private Color _WarningsLbl_BackColor;
        public Color WarningsLbl_BackColor
        {
            get { return _WarningsLbl_BackColor; }
            set { _WarningsLbl_BackColor = value; }
        }

        private Color _CurrentTransactionsLbl_ForeColor;
        public Color CurrentTransactionsLbl_ForeColor
        {
            get { return _CurrentTransactionsLbl_ForeColor; }
            set { _CurrentTransactionsLbl_ForeColor = value; }
        }
        private Color _CurrentTransactionsLbl_BackColor;
        public Color CurrentTransactionsLbl_BackColor
        {
            get { return _CurrentTransactionsLbl_BackColor; }
            set { _CurrentTransactionsLbl_BackColor = value; }
        }

        private Color _BalancesLbl_ForeColor;
        public Color BalancesLbl_ForeColor
        {
            get { return _BalancesLbl_ForeColor; }
            set { _BalancesLbl_ForeColor = value; }
        }
        private Color _BalancesLbl_BackColor;
        public Color BalancesLbl_BackColor
        {
            get { return _BalancesLbl_BackColor; }
            set { _BalancesLbl_BackColor = value; }
        }

        /// <summary>
        /// Unset booleans stay false, so a new instance reports the back button hidden and both
        /// buttons disabled until the values are set.
        /// </summary>
        private bool _BackBtn_Visible;
        public bool BackBtn_Visible
        {
            get { return _BackBtn_Visible; }
            set { _BackBtn_Visible = value; }
        }

        private bool _BackBtn_Enabled;
        public bool BackBtn_Enabled
        {
            get { return _BackBtn_Enabled; }
            set { _BackBtn_Enabled = value; }
        }

        private bool _NextBtn_Enabled;
        public bool NextBtn_Enabled
        {
            get { return _NextBtn_Enabled; }
            set { _NextBtn_Enabled = value; }
        }
        /// <summary>
        /// Null until set, so a reader that runs before assignment gets null rather than an empty
        /// string.
        /// </summary>
        private string _NextBtn_Text;
        public string NextBtn_Text
        {
            get { return _NextBtn_Text; }
            set { _NextBtn_Text = value; }
        }
        
        public bool ShowAdjustmentTypesWarning { get; set; }

        public FamilyEditMainFormStateDto()
        {
        }
    }
}

/*
 * Holds the main form's state for one step: the hosted control, the view state, foreground and
 * background colours for four step labels, the back and next button flags and next caption, and
 * whether to show the adjustment types warning.
 */
using FamilyEdit.Business;
using System.Drawing;
using System.Windows.Forms;

namespace FamilyEdit.Interfaces
{
    public interface IFamilyEditMainFormStateDto
    {
        UserControl Control { get; set; }
        FamilyEditMainViewStates FormState { get; set; }
        Color EditFamilyLbl_ForeColor { get; set; }
        Color EditFamilyLbl_BackColor { get; set; }
        Color WarningsLbl_ForeColor { get; set; }
        Color WarningsLbl_BackColor { get; set; }
        Color CurrentTransactionsLbl_ForeColor { get; set; }
        Color CurrentTransactionsLbl_BackColor { get; set; }
        Color BalancesLbl_ForeColor { get; set; }
        Color BalancesLbl_BackColor { get; set; }
        bool BackBtn_Visible { get; set; }
        bool BackBtn_Enabled { get; set; }
        bool NextBtn_Enabled { get; set; }
        string NextBtn_Text { get; set; }
        bool ShowAdjustmentTypesWarning { get; set; }
    }
}

/*
 * Shows a modal dialog for choosing a relative date offset, with captions set by an
 * ELockFormFlavor. The constructor is private, so callers go through the static Launch methods.
 */
using Rallato.Controls.Core.DateRecurrance;
using Rallato.Office.API.Managers;
using System.Windows.Forms;

namespace Rallato.Controls.Office.Forms
{
  public partial class SimpleRelativeDateForm : Form
  {
    private ELockFormFlavor _flavor;

    #region Constructor
    private SimpleRelativeDateForm(ELockFormFlavor flavor)
    {
      _flavor = flavor;
      InitializeComponent();
      CustomizeForFlavor();
    }

    private void CustomizeForFlavor()
    {
      switch(_flavor)
      {
        // Only ClinicalNote changes the captions; every other flavor gets the perio-record
        // wording.
        case ELockFormFlavor.ClinicalNote:
        {
           this.Text = "Lock Clinical Notes";
          _rallatoGroupBox.Text = "Lock Clinical Notes  Older Than";
          break;
        }
        default:
        {
          this.Text = "Lock Perio Records";
          _rallatoGroupBox.Text = "Lock Exams Older Than";
          break;
        }
      }
    }
    #endregion

    #region Public interface

    public static IRelativeDateOffsetData Launch(ELockFormFlavor flavor)
    {
      return Launch(flavor, null);
    }

    public static IRelativeDateOffsetData Launch(ELockFormFlavor flavor, IRelativeDateOffsetData initialData)
    {
      SimpleRelativeDateForm lockForm = new SimpleRelativeDateForm(flavor);
      // Without initial data the picker keeps its designer defaults: a Days offset with a maximum
      // of 100 units.
      if (initialData != null)
      {
        lockForm._relativeDateRangePicker.UnitValue = initialData.IntervalValue;
        lockForm._relativeDateRangePicker.RelativeDateOffset = initialData.InternvalOffset;
      }
      // Returns the picker's value only when OK closed the dialog. Cancel or Escape returns null.
      if (lockForm.ShowDialog() == DialogResult.OK)
      {
        return lockForm._relativeDateRangePicker.Value;
      }
      return null;
    }
    #endregion



    #region Component Events
    private void OkayButton_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }
    #endregion

  }
}

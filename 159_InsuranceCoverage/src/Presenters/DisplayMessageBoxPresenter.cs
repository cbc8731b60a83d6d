/*
 * Wraps the Windows Forms MessageBox.Show overloads behind an interface. Each Display overload
 * forwards its arguments unchanged and returns the DialogResult of the button the user chose.
 */
using System.Windows.Forms;
using Brivino.Core;
using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage.Presenters
{
  public class DisplayMessageBoxPresenter : IDisplayMessageBoxPresenter
  {
    /// <summary>
    /// Settable static factory that other presenters use to get an instance. Calling Make through
    /// it requires it to have been assigned first.
    /// </summary>
    public static IFactory<IDisplayMessageBoxPresenter> Factory { get; set; }

    public DialogResult Display(string message)
    {
      return MessageBox.Show(message);
    }
    public DialogResult Display(string message, string caption)
    {
      return MessageBox.Show(message, caption);
    }
    public DialogResult Display(string message, string caption, MessageBoxButtons buttons)
    {
      return MessageBox.Show(message, caption, buttons);
    }
    public DialogResult Display(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
      return MessageBox.Show(message, caption, buttons, icon);
    }
    public DialogResult Display(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
    {
      return MessageBox.Show(message, caption, buttons, icon, defaultButton);
    }
  }
}

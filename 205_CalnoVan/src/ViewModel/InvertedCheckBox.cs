/*
 * Check box whose click cycle runs backwards: checked goes to unchecked, unchecked goes to
 * indeterminate when three-state (otherwise to checked), and indeterminate goes to checked.
 */
using System.Windows.Controls;

namespace CalnoVan.ViewModel
{
    /// <summary>
    /// Перевернутый CheckBox
    /// </summary>
    public class InvertedCheckBox: CheckBox
    {
        protected override void OnToggle()
        {
            if (IsChecked == true)
                IsChecked = false;
            else if (IsChecked == false)
                IsChecked = IsThreeState ? (bool?)null : true;
            else
                IsChecked = true;
        }
    }
}

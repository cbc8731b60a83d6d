/*
 * Exposes the UserControl hosted in the main form.
 */
using System.Windows.Forms;

namespace FamilyEdit.Interfaces
{
    public interface IFamilyEditMainViewControl
    {
        UserControl FamilyEditMainFormControl { get; set; }
    }
}

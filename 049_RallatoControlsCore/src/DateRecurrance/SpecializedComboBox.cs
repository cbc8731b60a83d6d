/*
 * A ComboBox base whose SelectedItem, Items and SelectedIndex are hidden with new and given
 * protected getters. Code outside subclasses can set the selection but not read it, and the
 * designer neither shows nor serializes these members. Hiding applies only through a
 * SpecializedComboBox-typed reference; through a ComboBox reference, the base members stay
 * readable. Subclasses read them to offer typed properties instead.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Controls.Core.DateRecurrance
{
    public class SpecializedComboBox : ComboBox
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public object SelectedItem
        {
            protected get
            {
                return base.SelectedItem;
            }
            set
            {
                base.SelectedItem = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public ObjectCollection Items { 
            protected get
            {
                return base.Items;
            }
            // Assignments are ignored; the list is filled through the protected getter.
            set
            {
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public int SelectedIndex
        {
            protected get
            {
                return base.SelectedIndex;
            }
            set
            {
                base.SelectedIndex = value;
            }
        }
    }
}

/*
 * A Windows Forms control that hosts a WPF TextBox with spell checking turned on, so a Forms
 * designer can place a spell-checked text box. Text, Multiline, WordWrap and MaxLength pass
 * through to the inner box, and its text changes are raised as the Forms TextChanged event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Forms.Design;

[Designer(typeof(ControlDesigner))]
class SpellBoxCtrl : ElementHost
{
    TextBox box;
    public SpellBoxCtrl()
    {
        box = new TextBox();
        base.Child = box;

        // The WPF event is forwarded so that Forms code subscribed to TextChanged is told about
        // edits made in the hosted box.
        box.TextChanged += (s, e) => { OnTextChanged(EventArgs.Empty); };
        box.SpellCheck.IsEnabled = true;
        box.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        this.Size = new Size(100, 20);
    }

    public override string Text
    {
        get { return box.Text; }
        set { box.Text = value; }
    }

    [DefaultValue(false)]
    public bool Multiline
    {
        get { return box.AcceptsReturn; }
        set { box.AcceptsReturn = value; }
    }

    [DefaultValue(false)]
    public bool WordWrap
    {
        // Any wrapping mode other than NoWrap reads back as true.
        get { return box.TextWrapping != System.Windows.TextWrapping.NoWrap; }
        set { box.TextWrapping = (value ? System.Windows.TextWrapping.Wrap : System.Windows.TextWrapping.NoWrap); }
    }

    public int MaxLength
    {
        get { return box.MaxLength; }
        set { box.MaxLength = value; }
    }

    /// <summary>
    /// The setter does nothing and the property is hidden from designer serialization, so the
    /// hosted TextBox cannot be replaced from the designer or from code through this property.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new System.Windows.UIElement Child
    {
        get { return base.Child; }
        set { }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire.QForms.TabControls
{
    /// <summary>A table layout that never scrolls itself to a focused control (the tab's panel scrolls instead).</summary>
    public class TableLayoutPanelNoAutoScroll : TableLayoutPanel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            return DisplayRectangle.Location;
        }
    }
}

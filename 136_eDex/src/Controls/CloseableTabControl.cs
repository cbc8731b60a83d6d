using System;
using System.Drawing;
using System.Windows.Forms;

namespace eDex.Controls
{
    /// <summary>
    /// The preview tabs of the eDex window with a close button: Controls[0] is the button,
    /// Controls[1] the tab control that holds the pages.
    /// </summary>
    public class CloseableTabControl : UserControl
    {
        public delegate void CloseTabRequest(int index);

        /// <summary>The close button asks that the selected tab be closed.</summary>
        public event CloseTabRequest NewCloseTabRequest;

        /// <summary>A double-click on the tabs (the form closes the tab under a right double-click).</summary>
        public event MouseEventHandler DblClickRequest;

        private readonly Button _close = new Button { Text = "x", Size = new Size(20, 20), FlatStyle = FlatStyle.Flat, Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public CloseableTabControl()
        {
            Controls.Add(_close);
            Controls.Add(_tabs);
            _close.Location = new Point(Width - _close.Width - 2, 1);
            _close.BringToFront();
            _close.Click += (s, e) =>
            {
                if (_tabs.SelectedIndex >= 0)
                    NewCloseTabRequest?.Invoke(_tabs.SelectedIndex);
            };
            _tabs.MouseDoubleClick += (s, e) => DblClickRequest?.Invoke(_tabs, e);
        }
    }
}
